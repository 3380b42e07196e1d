/*
 * Keeps one DashboardFilterModel per session under the DashboardFilterModel key, creating it on
 * first use with the current thread principal's user name.
 */
using System.Web.Mvc;
using System.Web.Security;
using Peak.Web.Controllers.Models;
using SharpArch.Web.ModelBinder;
using System.Threading;

namespace Peak.Web.Controllers.Binders
{
    public class DashboardFilterModelBinder : SharpModelBinder
    {
        public const string DashboardFilterModelConst = "DashboardFilterModel";

        public override object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            DashboardFilterModel dashboardFilterModel = controllerContext.HttpContext.Session[DashboardFilterModelConst] as DashboardFilterModel;

            // The model is created only when the key is missing, so it keeps the first user's name
            // until the session is abandoned, as Logout does.
            if (dashboardFilterModel == null)
                controllerContext.HttpContext.Session[DashboardFilterModelConst] = dashboardFilterModel = new DashboardFilterModel(Thread.CurrentPrincipal.Identity.Name);
            
            // Setting ModelMetadata.Model makes the base binder update the stored instance instead
            // of building a new one.
            bindingContext.ModelMetadata.Model = dashboardFilterModel;
            
            return base.BindModel(controllerContext, bindingContext);
        }

    }
}
