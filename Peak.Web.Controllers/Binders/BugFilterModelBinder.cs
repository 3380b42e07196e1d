/*
 * Keeps one BugFilterModel per session. The binder loads it, or creates it, under the
 * bugFilterModel key and hands it to the base binder as the existing model. Posted values update
 * the stored object, and fields not posted keep their previous values.
 */
using System.Web.Mvc;
using Peak.Web.Controllers.Models;
using SharpArch.Web.ModelBinder;

namespace Peak.Web.Controllers.Binders
{
    public class BugFilterModelBinder : SharpModelBinder
    {
        public const string BugFilterModelConst = "bugFilterModel";

        public override object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            BugFilterModel bugFilterModel = controllerContext.HttpContext.Session[BugFilterModelConst] as BugFilterModel;
            if (bugFilterModel == null)
                controllerContext.HttpContext.Session[BugFilterModelConst] = bugFilterModel = new BugFilterModel();

            bindingContext.ModelMetadata.Model = bugFilterModel;

            return base.BindModel(controllerContext, bindingContext);
        }

    }
}
