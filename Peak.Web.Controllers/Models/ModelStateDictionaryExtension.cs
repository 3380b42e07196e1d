/*
 * Adds a model-state error keyed by the property name taken from a lambda, so for f => f.Name the
 * key is "Name" and no string literal is needed.
 */
using System.Linq.Expressions;
using System.Web.Mvc;
using FluentValidation.Results;
using MvcContrib.UI.InputBuilder.Helpers;

namespace Peak.Web.Controllers.Models
{
    public static class ModelStateDictionaryExtension
    {
        public static void AddModelError<T>(this ModelStateDictionary modelState, Expression<System.Func<T, object>> action, string error)
        {
            string property = ReflectionHelper.FindProperty(action).Name;
            modelState.AddModelError(property, error);
        }
    }
}
