// Stand-in for NHibernate.Validator (NHibernate.Validator.Constraints): the value must be neither null nor empty.
using System;

namespace NHibernate.Validator.Constraints
{
    /// <summary>Fails on null and on an empty string or collection.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public class NotNullNotEmptyAttribute : ConstraintAttribute
    {
        public override bool IsValid(object value)
        {
            return value != null && !IsEmpty(value);
        }
    }
}
