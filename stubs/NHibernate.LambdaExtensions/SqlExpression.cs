// Stand-in for NHibernate.LambdaExtensions (NHibernate.LambdaExtensions): Like restrictions from lambda properties.
using System;
using System.Linq.Expressions;
using NHibernate.Criterion;
using NHibernate.Impl;

namespace NHibernate.LambdaExtensions
{
    /// <summary>Builds Like criteria naming the property through a lambda.</summary>
    public static class SqlExpression
    {
        public static ICriterion Like<T>(Expression<Func<T, object>> property, string value)
        {
            return Restrictions.Like(ExpressionProcessor.FindMemberExpression(property.Body), value);
        }

        public static ICriterion InsensitiveLike<T>(Expression<Func<T, object>> property, string value, MatchMode matchMode)
        {
            return Restrictions.InsensitiveLike(ExpressionProcessor.FindMemberExpression(property.Body), value, matchMode);
        }
    }
}
