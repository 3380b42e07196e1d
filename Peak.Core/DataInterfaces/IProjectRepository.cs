/*
 * Project storage keyed by int, plus a lookup of projects by assigned user name.
 */
using System.Collections.Generic;
using SharpArch.Core.PersistenceSupport.NHibernate;

namespace Peak.Core.DataInterfaces
{
    public interface IProjectRepository : INHibernateRepositoryWithTypedId<Project, int>
    {
        IList<Project> GetAllByAssignedTo(string userName);
    }
}
