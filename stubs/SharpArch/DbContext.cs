// Stand-in for S#arp Architecture (SharpArch.Data.NHibernate): transaction control on the current session.
using NHibernate;
using SharpArch.Core.PersistenceSupport;

namespace SharpArch.Data.NHibernate
{
    /// <summary>Begins, commits and rolls back the transaction of NHibernateSession.Current.</summary>
    public class DbContext : IDbContext
    {
        public void BeginTransaction()
        {
            ISession session = NHibernateSession.Current;
            ITransaction transaction = session.GetCurrentTransaction();
            if (transaction == null || !transaction.IsActive)
            {
                session.BeginTransaction();
            }
        }

        /// <summary>
        /// This stub commits only an active transaction and otherwise does nothing, unlike S#arp
        /// Architecture's DbContext, which commits Session.Transaction unconditionally.
        /// </summary>
        public void CommitTransaction()
        {
            ITransaction transaction = NHibernateSession.Current.GetCurrentTransaction();
            if (transaction != null && transaction.IsActive)
            {
                transaction.Commit();
            }
        }

        public void RollbackTransaction()
        {
            ITransaction transaction = NHibernateSession.Current.GetCurrentTransaction();
            if (transaction != null && transaction.IsActive)
            {
                transaction.Rollback();
            }
        }
    }
}
