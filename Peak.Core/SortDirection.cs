/*
 * Sort direction; Asc is 0 and so the default value.
 */
namespace Peak.Core
{
    public enum SortDirection
    {
        Asc,
        Desc
    }
}
