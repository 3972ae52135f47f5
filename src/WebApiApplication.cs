/*
 * Registers the Web API configuration through WebApiConfig.Register once, when the application
 * starts.
 */
using System.Web;
using System.Web.Routing;
using System.Web.Http;

namespace apiSmartLanvetia
{
    public class WebApiApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {

            GlobalConfiguration.Configure(WebApiConfig.Register);
        }
    }
}
