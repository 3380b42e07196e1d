// Stand-in for NHibernate.Validator (NHibernate.Validator.Constraints): shared base of the constraint attributes.
using System;

namespace NHibernate.Validator.Constraints
{
    /// <summary>A constraint on a property or field value.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public abstract class ConstraintAttribute : Attribute
    {
        public abstract bool IsValid(object value);

        internal static bool IsEmpty(object value)
        {
            var text = value as string;
            if (text != null)
            {
                return text.Length == 0;
            }
            var collection = value as System.Collections.ICollection;
            return collection != null && collection.Count == 0;
        }
    }
}
