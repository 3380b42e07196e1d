/*
 * Kinds of story field change: the bug and task kinds plus Category.
 */
namespace Peak.Core
{
    public enum StoryChangeType
    {
        Name,
        RemainingEffort,
        Status,
        EstimatedEffort,
        AssignedTo,
        Priority,
        Category
    }
}
