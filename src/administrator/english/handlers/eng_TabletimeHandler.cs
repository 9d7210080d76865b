using System;
using System.Web;
using System.Web.Routing;

namespace BRARALOR.administrator.english.handlers
{
    /// <summary>
    /// Route handler for admin/english/tabletime/handler. No table or request is named for it, so it writes nothing.
    /// </summary>
    public class eng_TabletimeHandler : IHttpHandler, IRouteHandler
    {
        public void ProcessRequest(HttpContext context)
        {
        }

        #region URL Rewrite
        public bool IsReusable { get { return false; } }
        public IHttpHandler GetHttpHandler(RequestContext requestContext) { return this; }
        #endregion
    }
}
