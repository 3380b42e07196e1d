using System;
using Peak.Web;
using SharpArch.Data.NHibernate;

namespace Peak.Tests.Data
{
    /// <summary>
    /// The test database (PEAK_DATABASE, default peak_test) through the site's own NHibernate setup;
    /// the site has made its schema.
    /// </summary>
    public static class Database
    {
        private static readonly Lazy<bool> Ready = new Lazy<bool>(() =>
        {
            var name = Environment.GetEnvironmentVariable("PEAK_DATABASE") ?? "peak_test";
            var connectionString = "Server=127.0.0.1;Port=5432;Database=" + name + ";User Id=peak;Password=peak";
            NHibernateSession.Init(MvcApplication.Configure(connectionString).BuildSessionFactory());
            return true;
        });

        /// <summary>Saves the entities in one transaction; the next query gets a new session.</summary>
        public static void Save(params object[] entities)
        {
            if (!Ready.Value) return;
            using (var transaction = NHibernateSession.Current.BeginTransaction())
            {
                foreach (var entity in entities)
                {
                    NHibernateSession.Current.Save(entity);
                }
                transaction.Commit();
            }
            NHibernateSession.CloseCurrent();
        }
    }
}
