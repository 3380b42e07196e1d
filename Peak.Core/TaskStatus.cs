namespace Peak.Core
{
    /// <summary>
    /// Task workflow states, numbered 0 to 2 in declaration order.
    /// </summary>
    public enum TaskStatus
    {
        ToDo,
        InProgress,
        Done
    }
}
