/*
 * Handles tag administration requests: the keys add_tag, view_tag, list_tag, delete_tag and
 * lockunlock_tag each run one action on core_tag records through a BusinessLayer over
 * CoreModelDataContext. Each action opens its own BusinessLayer and disposes it when done. The
 * keys are checked independently, so one request can run several actions, and delete and
 * lock/unlock end by rendering the whole tag list so the client can refresh.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Routing;
using VQModel;
using VQData;
using System.Web.Script.Serialization;
namespace BRARALOR.administrator.core.handlers
{
    public class core_TagHandler : IHttpHandler, IRouteHandler 
    {
        JavaScriptSerializer serializer = new JavaScriptSerializer();
        public void ProcessRequest(HttpContext context)
        {
            string add_tag = context.Request["add_tag"];
            if (!string.IsNullOrEmpty(add_tag))
            {
                var bc = new BusinessLayer<CoreModelDataContext>();
                // The add_tag value is the serialized record itself; options is trimmed when
                // present and left null otherwise, and InsertOrUpdate receives the whole object.
                var data = bc.Deserialize<core_tag>(add_tag);
                if (data.options != null) data.options = data.options.Trim();
                bc.InsertOrUpdate(data);
                bc.Dispose();
                context.Response.Write("Thực thi thành công !");
            }
            
            string view_tag = context.Request["view_tag"];
            if (!string.IsNullOrEmpty(view_tag))
            {
                // view_tag only selects the action; the record is chosen by the separate Id
                // parameter, passed on as a string.
                var Id = context.Request["Id"];
                RenderTag(Id);
            }
            string list_tag = context.Request["list_tag"];
            if (!string.IsNullOrEmpty(list_tag))
            {
                RenderListTag();
            }
            string delete_tag = context.Request["delete_tag"];
            if (!string.IsNullOrEmpty(delete_tag))
            {
                var bc = new BusinessLayer<CoreModelDataContext>();
                // The delete_tag value itself is the key handed to Delete.
                bc.Delete<core_tag>(delete_tag);
                bc.Dispose();
                RenderListTag();
            }
            string lockunlock_tag = context.Request["lockunlock_tag"];
            if (!string.IsNullOrEmpty(lockunlock_tag))
            {
                var bc = new BusinessLayer<CoreModelDataContext>();
                // The column to toggle is named as the string "active", which must match the
                // core_tag field.
                bc.LockUnLock<core_tag>(lockunlock_tag,"active");
                bc.Dispose();
                RenderListTag();
            }
        }
        void RenderTag(object Id)
        {
            var results = new Dictionary<string, object>();
            var bc = new BusinessLayer<CoreModelDataContext>();
            // The projection limits the reply to five fields; when no tag matches, the dictionary
            // stays empty and the reply has no "tag" key.
            var data = bc.Get<core_tag>(a => a.tag_id.Equals(Id),
                                        a => new
                                        {
                                            a.tag_id,
                                            a.keyword,
                                            a.options,
                                            a.hit,
                                            a.active
                                        });
            if (data != null)
                results.Add("tag", data);
            bc.Dispose();
            bc.RenderWrite(results);
        }
        void RenderListTag()
        {
            var results = new Dictionary<string, object>();
            var bc = new BusinessLayer<CoreModelDataContext>();

            // Every tag is listed with the same five fields as RenderTag, under the "list" key.
            var data = bc.List<core_tag>(a => new
                                        {
                                            a.tag_id,
                                            a.keyword,
                                            a.options,
                                            a.hit,
                                            a.active
                                        });
            results.Add("list", data);
            bc.Dispose();
            bc.RenderWrite(results);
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
