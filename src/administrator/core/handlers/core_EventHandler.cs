using System;
using System.Web;
using System.Web.Routing;

namespace BRARALOR.administrator.core.handlers
{
    /// <summary>
    /// Route handler for admin/event/handler. No table or request is named for events, so it writes nothing.
    /// </summary>
    public class core_EventHandler : IHttpHandler, IRouteHandler
    {
        public void ProcessRequest(HttpContext context)
        {
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            return this;
        }
    }
}
