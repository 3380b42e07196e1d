/*
 * Looks up a single User by user name, by token id or by email through criteria queries. Each
 * lookup returns the first matching row, or null when nothing matches.
 */
using NHibernate;
using NHibernate.LambdaExtensions;
using Peak.Core;
using Peak.Core.DataInterfaces;
using SharpArch.Data.NHibernate;
using NHibernate.Criterion;
namespace Peak.Data
{
    public class UserRepository : NHibernateRepositoryWithTypedId<User, int>, IUserRepository
    {
        public User GetByUserName(string userName)
        {
            var c = Session.CreateCriteria(typeof(User));
            // This uses SQL LIKE with no MatchMode, so the name is matched as given, and any % or
            // _ it contains acts as a wildcard.
            var res = c.Add(SqlExpression.Like<User>(f => f.UserName, userName)).List();
            if (res.Count == 0) return null;
            return (res[0] as User);
        }
        /// <summary>
        /// Get user by token
        /// </summary>
        /// <param name="token">token</param>
        /// <returns>user</returns>
        public User GetByToken(string token)
        {
            var c = Session.CreateCriteria(typeof(User));
            // The alias joins the user's Token association as "t" so that the restriction can test
            // that token's TokenId.
            c.CreateAlias("Token", "t"); 
            var res = c.Add(Restrictions.Eq("t.TokenId",token)).List();
            if (res.Count == 0) return null;

            return (res[0] as User); 
        }


        /// <summary>
        /// Get user by email
        /// </summary>
        /// <param name="email">email</param>
        /// <returns>user</returns>
        public User GetByEmail(string email)
        {
            var c = Session.CreateCriteria(typeof (User));
            // This is an exact equality match on Email.
            var res =c.Add<User>(f => f.Email == email).List();
            if (res.Count == 0) return null;
            return (res[0] as User);
  
        }
    }
}
