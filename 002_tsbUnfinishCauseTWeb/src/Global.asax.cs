/*
 * Sets up the object mapping and a Unity container once when the application starts, then fills
 * each page's dependencies before it handles a request. The container binds the repository
 * interface to the repository class, built from the connection string and provider name of the
 * tsbUnfinishCauseT entry, and binds the service interface to its class.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.UI;

using AutoMapper;
using Unity;
using Unity.Injection;

using tsbUnfinishCauseT.Interface.AutoMapperProfile;
using tsbUnfinishCauseT.Interface.Repository;
using tsbUnfinishCauseT.Interface.Service;
using tsbUnfinishCauseT.Repository;
using tsbUnfinishCauseT.Service;

namespace tsbUnfinishCauseT.Web
{
    public class Global : HttpApplication
    {
        /// <summary>
        /// One container is shared by all requests. It is set in Application_Start, which runs
        /// before any request handler uses it.
        /// </summary>
        private static IUnityContainer _container;

        protected void Application_Start(object sender, EventArgs e)
        {
            Mapper.Initialize(cfg => cfg.AddProfile<tsbUnfinishCauseProfile>());

            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["tsbUnfinishCauseT"];
            _container = new UnityContainer()
                .RegisterType<ItsbUnfinishCauseRepository, tsbUnfinishCauseRepository>(new InjectionConstructor(setting.ConnectionString, setting.ProviderName))
                .RegisterType<ItsbUnfinishCauseService, tsbUnfinishCauseService>();
        }

        /// <summary>
        /// Fills the [Dependency] properties of the page before it runs.
        /// </summary>
        protected void Application_PreRequestHandlerExecute(object sender, EventArgs e)
        {
            Page page = Context.CurrentHandler as Page;
            // Handlers that are not pages are passed over.
            if (page != null) _container.BuildUp(page.GetType(), page);
        }
    }
}
