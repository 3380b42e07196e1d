// Stand-in for NHibernate.Validator (NHibernate.Validator.Constraints): a string or collection must not be empty.
using System;

namespace NHibernate.Validator.Constraints
{
    /// <summary>Fails on an empty string or collection; null passes.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public class NotEmptyAttribute : ConstraintAttribute
    {
        public override bool IsValid(object value)
        {
            return !IsEmpty(value);
        }
    }
}
