// Stand-in for NHibernate.Validator (NHibernate.Validator.Constraints): the value must not be null.
using System;

namespace NHibernate.Validator.Constraints
{
    /// <summary>Fails on null.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public class NotNullAttribute : ConstraintAttribute
    {
        public override bool IsValid(object value)
        {
            return value != null;
        }
    }
}
