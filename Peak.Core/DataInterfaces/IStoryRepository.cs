/*
 * Story storage keyed by int, adding a paged query driven by a StoryFilter.
 */
using SharpArch.Core.PersistenceSupport.NHibernate;

namespace Peak.Core.DataInterfaces
{
    public interface IStoryRepository : INHibernateRepositoryWithTypedId<Story, int>
    {
        Page<Story> GetPage(StoryFilter filter);
    }
}
