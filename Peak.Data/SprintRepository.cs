/*
 * Sprint persistence uses only the operations inherited from the generic int-keyed repository.
 */
using Peak.Core;
using Peak.Core.DataInterfaces;
using SharpArch.Data.NHibernate;

namespace Peak.Data{
    public class SprintRepository : NHibernateRepositoryWithTypedId<Sprint, int>, ISprintRepository
    {
    }
}
