// Stand-in for S#arp Architecture (SharpArch.Core.DomainModel): entity with an int Id and attribute validation.
using System;
using System.Reflection;
using NHibernate.Validator.Constraints;

namespace SharpArch.Core.DomainModel
{
    /// <summary>Entity with an int Id whose IsValid checks the NHibernate.Validator attributes on its properties.</summary>
    public abstract class Entity : EntityWithTypedId<int>
    {
        public virtual bool IsValid()
        {
            foreach (PropertyInfo property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                Attribute[] constraints = Attribute.GetCustomAttributes(property, typeof(ConstraintAttribute), true);
                if (constraints.Length == 0)
                {
                    continue;
                }
                object value = property.GetValue(this, null);
                foreach (ConstraintAttribute constraint in constraints)
                {
                    if (!constraint.IsValid(value))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
