// Stand-in for MvcContrib (MvcContrib.UI.InputBuilder.Helpers): member names and properties from lambdas.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace MvcContrib.UI.InputBuilder.Helpers
{
    /// <summary>Reads the member path and property of a lambda such as <c>f =&gt; f.Story.Name</c>.</summary>
    public static class ReflectionHelper
    {
        public static string BuildNameFrom(Expression expression)
        {
            var names = new List<string>();
            var member = LastMember(expression);
            while (member != null)
            {
                names.Insert(0, member.Member.Name);
                member = StripConvert(member.Expression) as MemberExpression;
            }
            return string.Join(".", names);
        }

        public static PropertyInfo FindProperty(LambdaExpression lambdaExpression)
        {
            var member = LastMember(lambdaExpression);
            var property = member == null ? null : member.Member as PropertyInfo;
            if (property == null)
            {
                throw new ArgumentException("The expression does not name a property.", nameof(lambdaExpression));
            }
            return property;
        }

        private static MemberExpression LastMember(Expression expression)
        {
            var lambda = expression as LambdaExpression;
            return StripConvert(lambda != null ? lambda.Body : expression) as MemberExpression;
        }

        private static Expression StripConvert(Expression expression)
        {
            while (expression != null
                && (expression.NodeType == ExpressionType.Convert || expression.NodeType == ExpressionType.ConvertChecked))
            {
                expression = ((UnaryExpression)expression).Operand;
            }
            return expression;
        }
    }
}
