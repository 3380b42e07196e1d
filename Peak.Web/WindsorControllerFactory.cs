/*
 * Lets the container create and release every MVC controller, so the constructor dependencies
 * registered in Global.asax are supplied.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Castle.Windsor;

namespace Peak.Web
{
    /// <summary>
    /// Builds controllers through the container, so their repositories and services are handed in.
    /// </summary>
    public class WindsorControllerFactory : DefaultControllerFactory
    {
        private readonly IWindsorContainer _container;

        public WindsorControllerFactory(IWindsorContainer container)
        {
            _container = container;
        }

        protected override IController GetControllerInstance(RequestContext requestContext, Type controllerType)
        {
            if (controllerType == null)
            {
                // A null type means routing named no existing controller, as in /Nothing/Index,
                // and the request becomes a 404 that carries the path.
                throw new HttpException(404, "Not found: " + requestContext.HttpContext.Request.Path);
            }
            return (IController)_container.Resolve(controllerType);
        }

        public override void ReleaseController(IController controller)
        {
            // Windsor tracks the transient components it must decommission, and releasing here
            // lets it dispose of the controller and its dependencies.
            _container.Release(controller);
        }
    }
}
