/*
 * Serves admin requests for core_config key/value rows through a route, with two actions. Save
 * passes the raw request value to InsertOrUpdate and writes Success, and list writes every row
 * sorted by key. Both run if both keys are present, save first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Routing;
using VQData;
using VQModel;

namespace BRARALOR.administrator.core.handlers
{
    /// <summary>
    /// Site settings: the core_config rows (key, value) that ConfigData reads.
    /// </summary>
    public class core_ConfigHandler : IHttpHandler, IRouteHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            #region Save config

            string action_add = context.Request["add_config"];
            if (!string.IsNullOrEmpty(action_add))
            {
                BusinessLayer<CoreModelDataContext> db = new BusinessLayer<CoreModelDataContext>();
                db.InsertOrUpdate<core_config>(action_add);
                db.Dispose();
                context.Response.Write("Success");
            }

            #endregion

            #region List config

            string action_list = context.Request["list_config"];
            if (!string.IsNullOrEmpty(action_list))
            {
                RenderListConfig();
            }

            #endregion
        }

        private void RenderListConfig()
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            BusinessLayer<CoreModelDataContext> db = new BusinessLayer<CoreModelDataContext>();
            // Ascending by config_key, so settings appear in key order; only key and value are
            // sent.
            var list = db.List<core_config>().OrderBy(c => c.config_key).Select(c => new
            {
                config_key = c.config_key,
                config_value = c.config_value
            }).ToList();
            dic.Add("list", list);
            db.Dispose();
            db.RenderWrite(dic);
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Routing calls this to get the handler, and the same instance is returned; the class
        /// keeps no fields, so nothing carries between requests.
        /// </summary>
        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            return this;
        }
    }
}
