/*
 * Enables attribute routing, then adds two conventional routes, apiintgration/{controller}/{id}
 * and jawdahapi/{controller}/{id}. Both send requests to the same controllers with id optional,
 * and the first route that matches a URL is used.
 */
using System.Web.Http;

namespace apiSmartLanvetia
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Web API configuration and services
            config.MapHttpAttributeRoutes();
            
            // Web API routes
        
            config.Routes.MapHttpRoute(
                name: "apiintegration",
                routeTemplate: "apiintgration/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional });
            
            config.Routes.MapHttpRoute(
               name: "DefaultApi",
               routeTemplate: "jawdahapi/{controller}/{id}",
               defaults: new { id = RouteParameter.Optional }
           );
        }
    }
}
