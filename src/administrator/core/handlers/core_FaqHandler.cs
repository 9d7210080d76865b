/*
 * Serves the FAQ admin requests over one route. Each request is dispatched by which action fields
 * are non-empty, and it saves, shows one entry, lists, deletes or changes the active flag of FAQ
 * rows. Each branch opens its own BusinessLayer and disposes it. Delete and lock answer with the
 * refreshed list.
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
    public class core_FaqHandler : IHttpHandler, IRouteHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            #region Save faq

            // The add_faq value itself is passed to InsertOrUpdate as the data to save; the reply
            // is a fixed text message, not the saved row.
            string action_add = context.Request["add_faq"];
            if (!string.IsNullOrEmpty(action_add))
            {
                BusinessLayer<CoreModelDataContext> db = new BusinessLayer<CoreModelDataContext>();
                core_faq vFAQ = db.InsertOrUpdate<core_faq>(action_add);
                db.Dispose();
                context.Response.Write("Thực thi thành công !");
            }

            #endregion

            #region View faq

            // The actions are separate ifs, not else-ifs, so a request carrying several action
            // fields runs every matching branch in this order, and their outputs follow one
            // another.
            string action_view = context.Request["view_faq"];
            if (!string.IsNullOrEmpty(action_view))
            {
                string Id = context.Request["Id"];
                RenderFAQ(Id);
            }

            #endregion

            #region List faq

            string action_list = context.Request["list_faq"];
            if (!string.IsNullOrEmpty(action_list))
            {
                RenderListFAQ();
            }

            #endregion

            #region Delete faq

            string action_delete = context.Request["delete_faq"];
            if (!string.IsNullOrEmpty(action_delete))
            {
                BusinessLayer<CoreModelDataContext> db = new BusinessLayer<CoreModelDataContext>();
                // The delete_faq value identifies the row; the list is rendered afterwards so the
                // caller gets the updated table.
                db.Delete<core_faq>(action_delete);
                db.Dispose();
                RenderListFAQ();
            }

            #endregion

            #region Lock/Unlock faq

            string action_lockunlock = context.Request["lockunlock_faq"];
            if (!string.IsNullOrEmpty(action_lockunlock))
            {
                BusinessLayer<CoreModelDataContext> db = new BusinessLayer<CoreModelDataContext>();
                // Passes the row key and the column name active to LockUnLock, then returns the
                // refreshed list.
                db.LockUnLock<core_faq>(action_lockunlock, "active");
                db.Dispose();
                RenderListFAQ();
            }

            #endregion
        }

        /// <summary>
        /// Projects the row whose faq_id equals Id to eleven fields under the key faq; when no row
        /// matches, an empty dictionary is written.
        /// </summary>
        private void RenderFAQ(object Id)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            BusinessLayer<CoreModelDataContext> db = new BusinessLayer<CoreModelDataContext>();
            var vFAQ = db.Get<core_faq>(a => a.faq_id.Equals(Id), a => new
            {
                faq_id = a.faq_id,
                fullname = a.fullname,
                email = a.email,
                phone = a.phone,
                address = a.address,
                question = a.question,
                answer = a.answer,
                createdate = a.createdate,
                orderby = a.orderby,
                reply = a.reply,
                active = a.active
            });
            if (vFAQ != null) dic.Add("faq", vFAQ);
            db.RenderWrite(dic);
            db.Dispose();
        }

        /// <summary>
        /// Writes every FAQ row, highest orderby first, with the same eleven fields as RenderFAQ;
        /// the list key is added even when there are no rows.
        /// </summary>
        private void RenderListFAQ()
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            BusinessLayer<CoreModelDataContext> db = new BusinessLayer<CoreModelDataContext>();
            var list = db.List<core_faq>().OrderByDescending(f => f.orderby).Select(a => new
            {
                faq_id = a.faq_id,
                fullname = a.fullname,
                email = a.email,
                phone = a.phone,
                address = a.address,
                question = a.question,
                answer = a.answer,
                createdate = a.createdate,
                orderby = a.orderby,
                reply = a.reply,
                active = a.active
            });
            dic.Add("list", list);
            db.RenderWrite(dic);
            db.Dispose();
        }

        /// <summary>
        /// False tells ASP.NET not to pool this instance for later requests.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The route handler returns itself, so the registered object also processes the request.
        /// </summary>
        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            return this;
        }
    }
}
