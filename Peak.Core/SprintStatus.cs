/*
 * Three sprint states; Planning is 0 and so the default value.
 */
namespace Peak.Core
{
    public enum SprintStatus
    {
        Planning,
        InProgress,
        Finished
    }
}
