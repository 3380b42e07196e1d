/*
 * Kinds of change that can be recorded against a bug's fields.
 */
namespace Peak.Core
{
    public enum BugChangeType
    {
        Name,
        RemainingEffort,
        Status,
        EstimatedEffort,
        AssignedTo,
        Priority
    }
}
