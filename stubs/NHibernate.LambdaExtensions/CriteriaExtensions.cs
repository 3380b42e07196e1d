// Stand-in for NHibernate.LambdaExtensions (NHibernate.LambdaExtensions): ICriteria methods taking lambdas.
using System;
using System.Linq.Expressions;
using NHibernate.Criterion;
using NHibernate.Impl;

namespace NHibernate.LambdaExtensions
{
    /// <summary>Adds restrictions, orders and aliases to an ICriteria, naming properties through lambdas.</summary>
    public static class CriteriaExtensions
    {
        public static ICriteria Add<T>(this ICriteria criteria, Expression<Func<T, bool>> expression)
        {
            return criteria.Add(Restrictions.Where<T>(expression));
        }

        public static ICriteria AddOrder<T>(this ICriteria criteria, Expression<Func<T, object>> property, Func<string, Order> orderDelegate)
        {
            return criteria.AddOrder(orderDelegate(ExpressionProcessor.FindMemberExpression(property.Body)));
        }

        public static ICriteria AddOrder(this ICriteria criteria, Expression<Func<object>> aliasProperty, Func<string, Order> orderDelegate)
        {
            return criteria.AddOrder(orderDelegate(ExpressionProcessor.FindMemberExpression(aliasProperty.Body)));
        }

        public static ICriteria CreateAlias<T>(this ICriteria criteria, Expression<Func<T, object>> association, Expression<Func<object>> alias)
        {
            return criteria.CreateAlias(
                ExpressionProcessor.FindMemberExpression(association.Body),
                ExpressionProcessor.FindMemberExpression(alias.Body));
        }
    }
}
