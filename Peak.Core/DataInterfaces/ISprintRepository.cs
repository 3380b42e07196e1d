using SharpArch.Core.PersistenceSupport.NHibernate;

namespace Peak.Core.DataInterfaces
{
    /// <summary>
    /// Sprint data access keyed by int id.
    /// </summary>
    public interface ISprintRepository : INHibernateRepositoryWithTypedId<Sprint, int>
    {
    }
}
