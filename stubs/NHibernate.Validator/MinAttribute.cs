// Stand-in for NHibernate.Validator (NHibernate.Validator.Constraints): a number must not be below a minimum.
using System;
using System.Globalization;

namespace NHibernate.Validator.Constraints
{
    /// <summary>Fails on a number below Value; null passes.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public class MinAttribute : ConstraintAttribute
    {
        public MinAttribute(long value)
        {
            Value = value;
        }

        public long Value { get; }

        public override bool IsValid(object value)
        {
            if (value == null)
            {
                return true;
            }
            if (value is decimal)
            {
                return (decimal)value >= Value;
            }
            try
            {
                return Convert.ToDouble(value, CultureInfo.InvariantCulture) >= Value;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (InvalidCastException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
        }
    }
}
