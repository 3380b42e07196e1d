// Stand-in for S#arp Architecture (SharpArch.Data.NHibernate): repository of entities with int Ids.
using SharpArch.Core.PersistenceSupport;

namespace SharpArch.Data.NHibernate
{
    /// <summary>NHibernate repository for entities identified by an int.</summary>
    public class NHibernateRepository<T> : NHibernateRepositoryWithTypedId<T, int>, IRepository<T>
    {
    }
}
