/*
 * Story states with values 0, 1, 2 and 4, since Done is set to 4 rather than 3.
 */
namespace Peak.Core
{
    public enum StoryStatus
    {
        ToDo,
        InProgress,
        Verify = 2,
        Done = 4
    }
}
