// Stand-in for S#arp Architecture (SharpArch.Data.NHibernate): holds the session factory and the current session.
using System;
using System.Web;
using NHibernate;

namespace SharpArch.Data.NHibernate
{
    /// <summary>One NHibernate session per web request (or per thread outside a request).</summary>
    public static class NHibernateSession
    {
        private const string ItemsKey = "SharpArch.Data.NHibernate.NHibernateSession.Current";

        [ThreadStatic]
        private static ISession threadSession;

        public static ISessionFactory SessionFactory { get; private set; }

        /// <summary>
        /// Init here only stores a factory built elsewhere, while S#arp Architecture's own Init
        /// takes a session storage and mapping settings and builds the factory itself.
        /// </summary>
        public static void Init(ISessionFactory factory)
        {
            SessionFactory = factory;
        }

        public static ISession Current
        {
            get
            {
                ISession session = Stored;
                if (session == null)
                {
                    if (SessionFactory == null)
                    {
                        throw new InvalidOperationException("NHibernateSession.Init has not been called.");
                    }
                    session = SessionFactory.OpenSession();
                    Stored = session;
                }
                return session;
            }
        }

        public static void CloseCurrent()
        {
            ISession session = Stored;
            if (session == null)
            {
                return;
            }
            Stored = null;
            if (session.IsOpen)
            {
                session.Close();
            }
        }

        private static ISession Stored
        {
            get
            {
                HttpContext context = HttpContext.Current;
                return context != null ? context.Items[ItemsKey] as ISession : threadSession;
            }
            set
            {
                HttpContext context = HttpContext.Current;
                if (context == null)
                {
                    threadSession = value;
                }
                else if (value == null)
                {
                    context.Items.Remove(ItemsKey);
                }
                else
                {
                    context.Items[ItemsKey] = value;
                }
            }
        }
    }
}
