/*
 * Keeps one TaskFilterModel per session under the taskFilterModel key, creating it when the key is
 * missing.
 */
using System.Web.Mvc;
using Peak.Web.Controllers.Models;
using SharpArch.Web.ModelBinder;

namespace Peak.Web.Controllers.Binders
{
    public class TaskFilterModelBinder : SharpModelBinder
    {
        public const string TaskFilterModelConst = "taskFilterModel";

        public override object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            TaskFilterModel taskFilterModel = controllerContext.HttpContext.Session[TaskFilterModelConst] as TaskFilterModel;
            if (taskFilterModel == null)
                controllerContext.HttpContext.Session[TaskFilterModelConst] = taskFilterModel = new TaskFilterModel();

            // Setting ModelMetadata.Model makes the base binder update this stored instance in
            // place, so filter values persist between requests.
            bindingContext.ModelMetadata.Model = taskFilterModel;
            
            return base.BindModel(controllerContext, bindingContext);
        }

    }
}
