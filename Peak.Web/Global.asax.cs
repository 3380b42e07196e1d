/*
 * Starts the web application. A Windsor container is filled with controllers, repositories and
 * services, and then serves as both the controller factory and the service locator. Model binders
 * and routes are set next, and NHibernate on PostgreSQL comes last. InitNHibernate has to run
 * after registration, because it resolves InitDb from the container to seed an empty database.
 * Each request's session is closed again in Application_EndRequest.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using CommonServiceLocator;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using NHibernate.Criterion;
using NHibernate.Event;
using NHibernate.Tool.hbm2ddl;
using Peak.Core;
using Peak.Data;
using Peak.Data.NHibernateMaps;
using Peak.Web.Controllers;
using Peak.Web.Controllers.Binders;
using Peak.Web.Controllers.FormsAuthentication;
using Peak.Web.Controllers.Models;
using Peak.Web.Controllers.Providers;
using Peak.Web.Controllers.Services;
using SharpArch.Core.PersistenceSupport;
using SharpArch.Data.NHibernate;
using SharpArch.Web.ModelBinder;

namespace Peak.Web
{
    /// <summary>
    /// The start: container, model binders, routes and NHibernate on PostgreSQL.
    /// </summary>
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            var container = new WindsorContainer();
            // A transient lifestyle gives a new instance on each resolve. Repositories are picked
            // up only by a type name ending in Repository and are exposed under every interface
            // they implement. IRepository<T> for any T is served by NHibernateRepository<T>.
            container.Register(
                Classes.FromAssemblyContaining<BaseController>().BasedOn<IController>().LifestyleTransient(),
                Classes.FromAssemblyContaining<InitDb>().Where(t => t.Name.EndsWith("Repository"))
                    .WithServiceAllInterfaces().LifestyleTransient(),
                Component.For(typeof(IRepository<>)).ImplementedBy(typeof(NHibernateRepository<>)).LifestyleTransient(),
                Component.For<ISessionService>().ImplementedBy<SessionService>().LifestyleTransient(),
                Component.For<IMembershipService>().ImplementedBy<MembershipService>().LifestyleTransient(),
                Component.For<IFormsAuthenticationService>().ImplementedBy<FormsAuthenticationService>().LifestyleTransient(),
                Component.For<InitDb>().LifestyleTransient());
            // Code that asks ServiceLocator.Current resolves from this same container.
            ServiceLocator.SetLocatorProvider(() => new WindsorServiceLocator(container));
            ControllerBuilder.Current.SetControllerFactory(new WindsorControllerFactory(container));

            ModelBinders.Binders.DefaultBinder = new SharpModelBinder();
            // These four filter models use their own binders; every other type goes through the
            // SharpModelBinder set as the default just above.
            ModelBinders.Binders.Add(typeof(TaskFilterModel), new TaskFilterModelBinder());
            ModelBinders.Binders.Add(typeof(BugFilterModel), new BugFilterModelBinder());
            ModelBinders.Binders.Add(typeof(DashboardFilterModel), new DashboardFilterModelBinder());
            ModelBinders.Binders.Add(typeof(StoryFilterModel), new StoryFilterModelBinder());

            // Routes match in order, so .axd handler requests are excluded here before the default
            // route can claim them.
            RouteTable.Routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            // An empty path goes to Projects/CheckDefault, and /Tasks/Edit/5 gives controller
            // Tasks, action Edit and id 5.
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Projects", action = "CheckDefault", id = UrlParameter.Optional });

            InitNHibernate(container);
        }

        /// <summary>
        /// Makes what the schema misses, and seeds a database that has no user yet.
        /// PEAK_DATABASE, when set, names another database than Web.config's.
        /// </summary>
        private static void InitNHibernate(IWindsorContainer container)
        {
            var connectionString = ConfigurationManager.ConnectionStrings["Peak"].ConnectionString;
            var database = Environment.GetEnvironmentVariable("PEAK_DATABASE");
            if (!string.IsNullOrEmpty(database))
            {
                // For example, PEAK_DATABASE=peak_test appends ;Database=peak_test to the
                // configured string.
                connectionString += ";Database=" + database;
            }
            var configuration = Configure(connectionString);
            NHibernateSession.Init(configuration.BuildSessionFactory());
            // With doUpdate true, SchemaUpdate alters the database directly and writes no script
            // to the console; it adds missing tables and columns but drops nothing.
            new SchemaUpdate(configuration).Execute(false, true);

            // Counts User rows; seeding runs only when the count is zero, so a database with any
            // user is not seeded again.
            var users = NHibernateSession.Current.CreateCriteria(typeof(User))
                .SetProjection(Projections.RowCount()).UniqueResult<int>();
            if (users == 0)
            {
                container.Resolve<InitDb>().Initialize();
            }
            // Closes the session opened through NHibernateSession.Current above, so startup leaves
            // no session open.
            NHibernateSession.CloseCurrent();
        }

        /// <summary>
        /// NHibernate on PostgreSQL with Peak's mappings and the two load listeners.
        /// </summary>
        public static NHibernate.Cfg.Configuration Configure(string connectionString)
        {
            return Fluently.Configure()
                .Database(PostgreSQLConfiguration.Standard.ConnectionString(connectionString))
                .Mappings(m => m.AutoMappings.Add(new AutoPersistenceModelGenerator().Generate()))
                .ExposeConfiguration(c =>
                {
                    // auto-quote makes NHibernate quote mapped names that are keywords in the
                    // PostgreSQL dialect, such as a table named user.
                    c.SetProperty(NHibernate.Cfg.Environment.Hbm2ddlKeyWords, "auto-quote");
                    // Assigning arrays replaces the listener lists for these two events, so these
                    // two listeners are the only ones that run on them.
                    c.EventListeners.PreLoadEventListeners = new IPreLoadEventListener[] { new PreLoadEventListener() };
                    c.EventListeners.PostLoadEventListeners = new IPostLoadEventListener[] { new PostLoadEventListener() };
                })
                .BuildConfiguration();
        }

        protected void Application_EndRequest()
        {
            // Closes the session the request used through NHibernateSession.Current.
            NHibernateSession.CloseCurrent();
        }
    }
}
