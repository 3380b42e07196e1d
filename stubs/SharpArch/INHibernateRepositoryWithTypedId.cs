// Stand-in for S#arp Architecture (SharpArch.Core.PersistenceSupport.NHibernate): NHibernate repository contract.
using System.Collections.Generic;

namespace SharpArch.Core.PersistenceSupport.NHibernate
{
    /// <summary>Loads, lists, saves and deletes entities of type T identified by TId.</summary>
    public interface INHibernateRepositoryWithTypedId<T, TId>
    {
        T Get(TId id);
        IList<T> GetAll();
        T Save(T entity);
        T SaveOrUpdate(T entity);
        void Delete(T entity);
        IDbContext DbContext { get; }
    }
}
