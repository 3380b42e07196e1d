// Stand-in for S#arp Architecture (SharpArch.Core.DomainModel): base entity with identity-based equality.
using System.Collections.Generic;

namespace SharpArch.Core.DomainModel
{
    /// <summary>Persisted entities are equal when their real types and Ids match; transient ones by reference.</summary>
    public abstract class EntityWithTypedId<TId> : IEntityWithTypedId<TId>
    {
        public virtual TId Id { get; protected set; }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            var other = obj as EntityWithTypedId<TId>;
            if (other == null || IsTransient() || other.IsTransient())
            {
                return false;
            }
            return EqualityComparer<TId>.Default.Equals(Id, other.Id)
                && global::NHibernate.NHibernateUtil.GetClass(this) == global::NHibernate.NHibernateUtil.GetClass(other);
        }

        public override int GetHashCode()
        {
            return IsTransient() ? base.GetHashCode() : EqualityComparer<TId>.Default.GetHashCode(Id);
        }

        private bool IsTransient()
        {
            return EqualityComparer<TId>.Default.Equals(Id, default(TId));
        }
    }
}
