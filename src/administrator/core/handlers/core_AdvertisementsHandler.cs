/*
 * Serves admin requests for core_advertisement rows through a route. ProcessRequest reads one
 * request value per action and runs each one that is present, in the order save, view, list,
 * delete, lock/unlock. Every action opens its own BusinessLayer over CoreModelDataContext and
 * disposes it. Delete and lock/unlock answer with the refreshed list, the same output as the list
 * action, while save writes Success.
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
    /// Advertisements (core_advertisement): add, view, list, delete, lock/unlock.
    /// </summary>
    public class core_AdvertisementsHandler : IHttpHandler, IRouteHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            #region Save advertisement

            // The Request indexer looks in the query string, form, cookies and server variables;
            // the value is handed to InsertOrUpdate unchanged.
            string action_add = context.Request["add_advertisement"];
            // Actions are not exclusive: a request carrying several of these keys runs each
            // matching block, so its response holds their outputs one after another.
            if (!string.IsNullOrEmpty(action_add))
            {
                BusinessLayer<CoreModelDataContext> db = new BusinessLayer<CoreModelDataContext>();
                db.InsertOrUpdate<core_advertisement>(action_add);
                db.Dispose();
                context.Response.Write("Success");
            }

            #endregion

            #region View advertisement

            string action_view = context.Request["view_advertisement"];
            if (!string.IsNullOrEmpty(action_view))
            {
                // Only the presence of view_advertisement matters; the row is chosen by the
                // separate Id value.
                string Id = context.Request["Id"];
                RenderAdvertisement(Id);
            }

            #endregion

            #region List advertisement

            string action_list = context.Request["list_advertisement"];
            if (!string.IsNullOrEmpty(action_list))
            {
                RenderListAdvertisement();
            }

            #endregion

            #region Delete advertisement

            string action_delete = context.Request["delete_advertisement"];
            if (!string.IsNullOrEmpty(action_delete))
            {
                BusinessLayer<CoreModelDataContext> db = new BusinessLayer<CoreModelDataContext>();
                db.Delete<core_advertisement>(action_delete);
                db.Dispose();
                RenderListAdvertisement();
            }

            #endregion

            #region Lock/Unlock advertisement

            string action_lockunlock = context.Request["lockunlock_advertisement"];
            if (!string.IsNullOrEmpty(action_lockunlock))
            {
                BusinessLayer<CoreModelDataContext> db = new BusinessLayer<CoreModelDataContext>();
                db.LockUnLock<core_advertisement>(action_lockunlock, "active");
                db.Dispose();
                RenderListAdvertisement();
            }

            #endregion
        }

        /// <summary>
        /// Writes a dictionary holding the key advertisement only when a row matches Id; when none
        /// does, the dictionary is written empty.
        /// </summary>
        private void RenderAdvertisement(object Id)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            BusinessLayer<CoreModelDataContext> db = new BusinessLayer<CoreModelDataContext>();
            var vAdvertisement = db.Get<core_advertisement>(a => a.advertisement_id.Equals(Id), a => new
            {
                advertisement_id = a.advertisement_id,
                url = a.url,
                images = a.images,
                width = a.width,
                height = a.height,
                orderby = a.orderby,
                active = a.active
            });
            if (vAdvertisement != null) dic.Add("advertisement", vAdvertisement);
            db.RenderWrite(dic);
            db.Dispose();
        }

        private void RenderListAdvertisement()
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            BusinessLayer<CoreModelDataContext> db = new BusinessLayer<CoreModelDataContext>();
            // Sorted by orderby descending, so higher numbers come first; the projection copies
            // the same fields as the single view.
            var list = db.List<core_advertisement>().OrderByDescending(a => a.orderby).Select(a => new
            {
                advertisement_id = a.advertisement_id,
                url = a.url,
                images = a.images,
                width = a.width,
                height = a.height,
                orderby = a.orderby,
                active = a.active
            }).ToList();
            dic.Add("list", list);
            db.Dispose();
            db.RenderWrite(dic);
        }

        public bool IsReusable
        {
            get
            {
                // False tells ASP.NET not to pool this instance for later requests; GetHttpHandler
                // still hands back this same object.
                return false;
            }
        }

        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            return this;
        }
    }
}
