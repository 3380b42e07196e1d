/*
 * Bug storage keyed by int, adding a paged query driven by a BugFilter.
 */
using SharpArch.Core.PersistenceSupport;
using SharpArch.Core.PersistenceSupport.NHibernate;

namespace Peak.Core.DataInterfaces
{
    public interface IBugRepository : INHibernateRepositoryWithTypedId<Bug, int>
    {
        Page<Bug> GetPage(BugFilter filter);
    }
}
