/*
 * Looks up roles with NHibernate criteria queries on the repository's session. Lookups by name
 * expect at most one match; lookups by user name join through each role's members. IsUserInRole
 * builds on the by-user lookup.
 */
using System.Linq;
using NHibernate.Criterion;
using Peak.Core;
using Peak.Core.DataInterfaces;
using SharpArch.Data.NHibernate;

namespace Peak.Data
{
    /// <summary>
    /// Repository for roles, with lookups by role name and by member user name.
    /// </summary>
    public class RoleRepository : NHibernateRepositoryWithTypedId<Role, int>, IRoleRepository
    {
        public Role GetByName(string name)
        {
            // UniqueResult gives null when no role has the name and throws when more than one
            // does.
            return Session.CreateCriteria(typeof(Role))
                .Add(Restrictions.Eq("Name", name))
                .UniqueResult<Role>();
        }

        public Role[] GetByUserName(string userName)
        {
            return Session.CreateCriteria(typeof(Role))
                .CreateAlias("UsersInRole", "u")
                .Add(Restrictions.Eq("u.UserName", userName))
                .List<Role>().ToArray();
        }

        public bool IsUserInRole(string userName, string name)
        {
            // Every role of the user is loaded, then names are compared in memory with
            // case-sensitive ==.
            return GetByUserName(userName).Any(f => f.Name == name);
        }
    }
}
