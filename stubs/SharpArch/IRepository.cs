// Stand-in for S#arp Architecture (SharpArch.Core.PersistenceSupport): repository of entities with int Ids.
namespace SharpArch.Core.PersistenceSupport
{
    /// <summary>Loads an entity by its int Id.</summary>
    public interface IRepository<T>
    {
        T Get(int id);
    }
}
