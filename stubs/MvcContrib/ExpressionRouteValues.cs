// Stand-in for MvcContrib / ASP.NET MVC Futures (shared helper): route values from a controller action expression.
using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Web.Mvc;
using System.Web.Routing;

namespace MvcContrib
{
    /// <summary>Turns <c>c =&gt; c.Action(args)</c> into controller, action and argument route values.</summary>
    internal static class ExpressionRouteValues
    {
        private const string ControllerSuffix = "Controller";

        public static RouteValueDictionary From<T>(Expression<Action<T>> action)
        {
            var call = action.Body as MethodCallExpression;
            if (call == null)
            {
                throw new ArgumentException("The expression must call a controller method.", nameof(action));
            }
            string controller = typeof(T).Name;
            if (!controller.EndsWith(ControllerSuffix, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("The controller type name must end in 'Controller'.", nameof(action));
            }
            controller = controller.Substring(0, controller.Length - ControllerSuffix.Length);

            var actionName = call.Method.GetCustomAttribute<ActionNameAttribute>(true);
            var values = new RouteValueDictionary();
            values["controller"] = controller;
            values["action"] = actionName != null ? actionName.Name : call.Method.Name;

            ParameterInfo[] parameters = call.Method.GetParameters();
            for (int i = 0; i < parameters.Length; i++)
            {
                object value = Evaluate(call.Arguments[i]);
                if (value != null)
                {
                    values[parameters[i].Name] = value;
                }
            }
            return values;
        }

        private static object Evaluate(Expression argument)
        {
            var constant = argument as ConstantExpression;
            if (constant != null)
            {
                return constant.Value;
            }
            return Expression.Lambda<Func<object>>(Expression.Convert(argument, typeof(object))).Compile()();
        }
    }
}
