/*
 * Task storage keyed by int, with a paged filtered query and the category strings for a given
 * story id.
 */
using System.Collections.Generic;
using SharpArch.Core.PersistenceSupport.NHibernate;

namespace Peak.Core.DataInterfaces
{
    public interface ITaskRepository : INHibernateRepositoryWithTypedId<Task, int>
    {
        Page<Task> GetPage(TaskFilter filter);
        IList<string> GetCategories(int storyId);
    }
}
