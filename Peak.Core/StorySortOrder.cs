/*
 * Story sort keys with plain values 0 to 6, not flags, unlike the bug and task sort enums.
 */
namespace Peak.Core
{
    public enum StorySortOrder
    {
        Id,
        Name,
        Priority,
        Status,
        Category,
        StoryPoints,
        Sprint
    }
}
