/*
 * Adds to the generic project repository a query for the projects whose user list contains a given
 * user name, compared ignoring case.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using NHibernate.Criterion;
using Peak.Core;
using Peak.Core.DataInterfaces;
using SharpArch.Data.NHibernate;

namespace Peak.Data{
    public class ProjectRepository : NHibernateRepositoryWithTypedId<Project, int>, IProjectRepository
    {
        public IList<Project> GetAllByAssignedTo(string userName)
        {
            ICriteria criteria = Session.CreateCriteria(typeof (Project));
            // The alias is an inner join on Users, so projects with no users never appear.
            criteria.CreateAlias("Users", "u");
            IList r = criteria.Add(Restrictions.InsensitiveLike("u.UserName", userName)).List();
            return r.Count != 0 ? r.OfType<Project>().ToList() : new List<Project>();
        }
    }
}
