/*
 * User storage keyed by int, with single-user lookups by user name, token or email.
 */
using SharpArch.Core.PersistenceSupport.NHibernate;

namespace Peak.Core.DataInterfaces
{
    public interface IUserRepository : INHibernateRepositoryWithTypedId<User, int>
    {
        User GetByUserName(string username);
        User GetByToken(string token);
        User GetByEmail(string email);
    }
}
