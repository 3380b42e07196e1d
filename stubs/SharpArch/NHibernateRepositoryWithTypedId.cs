// Stand-in for S#arp Architecture (SharpArch.Data.NHibernate): generic repository over the current session.
using System.Collections.Generic;
using NHibernate;
using SharpArch.Core.PersistenceSupport;
using SharpArch.Core.PersistenceSupport.NHibernate;

namespace SharpArch.Data.NHibernate
{
    /// <summary>Loads, lists, saves and deletes entities through NHibernateSession.Current.</summary>
    public class NHibernateRepositoryWithTypedId<T, TId> : INHibernateRepositoryWithTypedId<T, TId>
    {
        private readonly IDbContext dbContext = new DbContext();

        protected virtual ISession Session => NHibernateSession.Current;

        public IDbContext DbContext => dbContext;

        public T Get(TId id)
        {
            return Session.Get<T>(id);
        }

        public IList<T> GetAll()
        {
            return Session.CreateCriteria(typeof(T)).List<T>();
        }

        public T Save(T entity)
        {
            Session.Save(entity);
            return entity;
        }

        public T SaveOrUpdate(T entity)
        {
            Session.SaveOrUpdate(entity);
            return entity;
        }

        public void Delete(T entity)
        {
            Session.Delete(entity);
        }
    }
}
