/*
 * Answers the admin dashboard request. When list_index is present, it counts the rows in five
 * tables and writes a list of five entries in the order category, news, product, introduction,
 * user. Each entry has a linked title, the count, and active and disable fields. With no
 * list_index field, nothing is written.
 */
using System;
using System.Dynamic;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using VQData;
using VQModel;
using System.Web.Routing;

namespace BRARALOR.administrator.core.handlers
{
    public class core_IndexHandler : IHttpHandler, IRouteHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            #region List Menu

            string list_index = context.Request["list_index"];
            if (!string.IsNullOrEmpty(list_index))
            {
                List<object> listObj = new List<object>();
                BusinessLayer<CoreModelDataContext> db = new BusinessLayer<CoreModelDataContext>();

                // Each entry is a dictionary with the same four keys, so the client can treat all
                // five alike.
                Dictionary<string, object> cat = new Dictionary<string, object>();
                int cCat = db.List<core_category>().Count();
                cat.Add("title", "<a href=\"/admin/category\">Danh muc</a>");
                cat.Add("count", cCat);
                // active and disable are set to 0 for every entry; no per-table figures are
                // computed for them.
                cat.Add("active", 0);
                cat.Add("disable", 0);
                listObj.Add(cat);

                Dictionary<string, object> news = new Dictionary<string, object>();
                int cNews = db.List<core_new>().Count();
                news.Add("title", "<a href=\"/admin/news\">Tin tuc</a>");
                news.Add("count", cNews);
                news.Add("active", 0);
                news.Add("disable", 0);
                listObj.Add(news);

                Dictionary<string, object> product = new Dictionary<string, object>();
                int cProduct = db.List<core_product>().Count();
                product.Add("title", "<a href=\"/admin/product\">San pham</a>");
                product.Add("count", cProduct);
                product.Add("active", 0);
                product.Add("disable", 0);
                listObj.Add(product);

                Dictionary<string, object> it = new Dictionary<string, object>();
                int cIT = db.List<core_introduction>().Count();
                it.Add("title", "<a href=\"/admin/introduction\">Gioi thieu</a>");
                it.Add("count", cIT);
                it.Add("active", 0);
                it.Add("disable", 0);
                listObj.Add(it);

                Dictionary<string, object> user = new Dictionary<string, object>();
                int cUser = db.List<core_user>().Count();
                user.Add("title", "<a href=\"/admin/membership/user\">Thanh vien</a>");
                user.Add("count", cUser);
                user.Add("active", 0);
                user.Add("disable", 0);
                listObj.Add(user);

                db.Dispose();
                // The whole list goes out in a single RenderWrite call, after Dispose is called on
                // the same object.
                db.RenderWrite(listObj);
            }

            #endregion
        }

        /// <summary>
        /// False tells ASP.NET not to pool this handler instance for other requests.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns itself, so the object registered as route handler is also the HTTP handler.
        /// </summary>
        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            return this;
        }
    }
}
