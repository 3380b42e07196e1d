// Stand-in for S#arp Architecture (SharpArch.Core.DomainModel): an entity with an identifier of type TId.
namespace SharpArch.Core.DomainModel
{
    /// <summary>An entity identified by an Id of type TId.</summary>
    public interface IEntityWithTypedId<TId>
    {
        TId Id { get; }
    }
}
