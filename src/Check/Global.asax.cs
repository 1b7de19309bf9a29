/*
 * At application start, makes sure the DBMSEntities database exists before registering Web API
 * configuration, global filters and routes, so the first request finds it in place.
 */
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;
using Check.Models;

namespace Check
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            new DBMSEntities().Database.EnsureCreated();
            WebApiConfig.Register(GlobalConfiguration.Configuration);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
        }
    }
}
