/*
 * Paging criteria for users, with an optional page size and an application name.
 */
namespace Peak.Core
{
    public class UserFilter
    {
        public string ApplicationName;

        public int Page { get; set; }
        public int? PageSize { get; set; }
    }
}
