/*
 * Builds the service container once at application start, sets each new session's default year,
 * and fills the [Dependency] properties of each page from that container before the page runs.
 */
using System;
using System.Web;
using System.Web.UI;
using Unity;

namespace UI
{
    /// <summary>
    /// 應用程式啟動: the default year of a session, and the services injected into the pages
    /// </summary>
    public class Global : HttpApplication
    {
        /// <summary>
        /// Set once in Application_Start, then read on each later request.
        /// </summary>
        private static IUnityContainer container;

        protected void Application_Start(object sender, EventArgs e)
        {
            container = new UnityContainer()
                .RegisterType<codPlanCodeT.Interface.Service.IcodPlanCodeService, codPlanCodeT.Service.codPlanCodeService>()
                .RegisterType<codOutlayCodeT.Interface.Service.IcodOutlayCodeService, codOutlayCodeT.Service.codOutlayCodeService>()
                .RegisterType<codDepartNameT.Interface.Service.IcodDepartNameService, codDepartNameT.Service.codDepartNameService>()
                .RegisterType<tsbCityT.Interface.Service.ItsbCityService, tsbCityT.Service.tsbCityService>();
        }

        protected void Session_Start(object sender, EventArgs e)
        {
            // ROC year, the same reckoning as basePage.DefYear: 2026 gives 115.
            Session["default_Year"] = DateTime.Now.Year - 1911;
        }

        /// <summary>
        /// Fills every [Dependency] property of the page about to run.
        /// </summary>
        protected void Application_PreRequestHandlerExecute(object sender, EventArgs e)
        {
            // Handlers that are not pages are left alone.
            Page page = Context.Handler as Page;
            if (page == null)
                return;
            foreach (var property in page.GetType().GetProperties())
            {
                // Attributes inherited from a base page count too; the property is set to whatever
                // the container resolves for its declared type.
                if (property.IsDefined(typeof(Microsoft.Practices.Unity.DependencyAttribute), true))
                    property.SetValue(page, container.Resolve(property.PropertyType));
            }
        }
    }
}
