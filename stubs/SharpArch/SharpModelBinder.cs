// Stand-in for S#arp Architecture (SharpArch.Web.ModelBinder): model binder that reports IValidatable results.
using System.Web.Mvc;
using SharpArch.Core.CommonValidator;

namespace SharpArch.Web.ModelBinder
{
    /// <summary>After binding, copies an IValidatable model's validation messages into ModelState.</summary>
    public class SharpModelBinder : DefaultModelBinder
    {
        /// <summary>
        /// This binder only adds validation messages, while S#arp Architecture's SharpModelBinder
        /// also binds entity-typed properties by loading them through their Id.
        /// </summary>
        protected override void OnModelUpdated(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            base.OnModelUpdated(controllerContext, bindingContext);
            var validatable = bindingContext.Model as IValidatable;
            if (validatable == null)
            {
                return;
            }
            foreach (IValidationResult result in validatable.ValidationResults())
            {
                string key = string.IsNullOrEmpty(bindingContext.ModelName)
                    ? result.PropertyName
                    : bindingContext.ModelName + "." + result.PropertyName;
                ModelState state;
                if (bindingContext.ModelState.TryGetValue(key, out state) && state.Errors.Count > 0)
                {
                    continue;
                }
                bindingContext.ModelState.AddModelError(key, result.Message);
            }
        }
    }
}
