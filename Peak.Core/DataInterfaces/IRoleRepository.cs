/*
 * Role storage keyed by int, with lookups by role name and by user name, and a role membership
 * check.
 */
using SharpArch.Core.PersistenceSupport.NHibernate;

namespace Peak.Core.DataInterfaces
{
    public interface IRoleRepository : INHibernateRepositoryWithTypedId<Role, int>
    {
        Role GetByName(string name);
        Role[] GetByUserName(string userName);
        bool IsUserInRole(string userName, string name);
    }
}
