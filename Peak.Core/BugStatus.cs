namespace Peak.Core
{
    /// <summary>
    /// Bug workflow states, numbered 0 to 3 in declaration order.
    /// </summary>
    public enum BugStatus
    {
        ToDo,
        InProgress,
        ReadyForTest,
        Done
    }
}
