/*
 * Binds the backlog filter onto one StoryFilterModel kept in the HTTP session, so the filter
 * survives between requests. The stored object is created on first use.
 */
using System.Web.Mvc;
using Peak.Web.Controllers.Models;
using SharpArch.Web.ModelBinder;

namespace Peak.Web.Controllers.Binders
{
    public class StoryFilterModelBinder : SharpModelBinder
    {
        public const string StoryFilterModelConst = "storyFilterModel";

        public override object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            StoryFilterModel storyFilterModel = controllerContext.HttpContext.Session[StoryFilterModelConst] as StoryFilterModel;
            if (storyFilterModel == null)
                controllerContext.HttpContext.Session[StoryFilterModelConst] = storyFilterModel = new StoryFilterModel();

            // With the model set, the base binder fills this stored object in place rather than
            // building a new one.
            bindingContext.ModelMetadata.Model = storyFilterModel;

            return base.BindModel(controllerContext, bindingContext);
        }

    }
}
