/*
 * Kinds of task field change, matching the bug change kinds member for member.
 */
namespace Peak.Core
{
    public enum TaskChangeType
    {
        Name,
        RemainingEffort,
        Status,
        EstimatedEffort,
        AssignedTo,
        Priority
    }
}
