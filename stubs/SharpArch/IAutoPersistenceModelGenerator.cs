// Stand-in for S#arp Architecture (SharpArch.Data.NHibernate.FluentNHibernate): builds the automapping model.
using FluentNHibernate.Automapping;

namespace SharpArch.Data.NHibernate.FluentNHibernate
{
    /// <summary>Generates the Fluent NHibernate automapping model.</summary>
    public interface IAutoPersistenceModelGenerator
    {
        AutoPersistenceModel Generate();
    }
}
