// Stand-in for S#arp Architecture (SharpArch.Web.NHibernate): wraps an MVC action in an NHibernate transaction.
using System.Web.Mvc;
using NHibernate;
using SharpArch.Data.NHibernate;

namespace SharpArch.Web.NHibernate
{
    /// <summary>Begins a transaction before the action; commits it after, or rolls it back on an exception.</summary>
    public class TransactionAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            ISession session = NHibernateSession.Current;
            ITransaction transaction = session.GetCurrentTransaction();
            if (transaction == null || !transaction.IsActive)
            {
                session.BeginTransaction();
            }
        }

        public override void OnActionExecuted(ActionExecutedContext filterContext)
        {
            ITransaction transaction = NHibernateSession.Current.GetCurrentTransaction();
            if (transaction == null || !transaction.IsActive)
            {
                return;
            }
            if (filterContext.Exception != null)
            {
                transaction.Rollback();
            }
            else
            {
                transaction.Commit();
            }
        }
    }
}
