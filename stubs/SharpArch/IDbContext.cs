// Stand-in for S#arp Architecture (SharpArch.Core.PersistenceSupport): transaction control of a repository.
namespace SharpArch.Core.PersistenceSupport
{
    /// <summary>Begins, commits and rolls back the current unit of work's transaction.</summary>
    public interface IDbContext
    {
        void BeginTransaction();
        void CommitTransaction();
        void RollbackTransaction();
    }
}
