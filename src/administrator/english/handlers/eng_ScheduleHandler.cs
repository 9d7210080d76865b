/*
 * Backs the admin opening-schedule screen. ProcessRequest tests each request flag in turn, and
 * every action opens its own BusinessLayer on EnglishModelDataContext and disposes it. Add answers
 * with Success. View writes one schedule, while delete and lock/unlock finish by writing the
 * refreshed list, so the client redraws from the same reply. The flags are not exclusive, so
 * several in one request all run and their outputs follow one another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Routing;
using VQData;
using VQModel;

namespace BRARALOR.administrator.english.handlers
{
    /// <summary>
    /// Opening schedule (eng_schedule): add, view, list, delete, lock/unlock.
    /// </summary>
    public class eng_ScheduleHandler : IHttpHandler, IRouteHandler
    {
        #region Request
        public void ProcessRequest(HttpContext context)
        {
            var add_schedule = context.Request["add_schedule"];
            if (!String.IsNullOrEmpty(add_schedule))
            {
                var layer = new BusinessLayer<EnglishModelDataContext>();
                // The posted payload goes to InsertOrUpdate unparsed; that call decides between
                // insert and update.
                layer.InsertOrUpdate<eng_schedule>(add_schedule);
                layer.Dispose();

                context.Response.Write("Success");
            }

            var view_schedule = context.Request["view_schedule"];
            if (!String.IsNullOrEmpty(view_schedule))
            {
                var Id = context.Request["Id"];
                RenderSchedule(Id);
            }

            var list_schedule = context.Request["list_schedule"];
            if (!String.IsNullOrEmpty(list_schedule))
            {
                RenderListSchedule();
            }

            var delete_schedule = context.Request["delete_schedule"];
            if (!String.IsNullOrEmpty(delete_schedule))
            {
                var layer = new BusinessLayer<EnglishModelDataContext>();
                // delete_schedule holds the key of the row to remove; the list that follows
                // reflects the deletion.
                layer.Delete<eng_schedule>(delete_schedule);
                layer.Dispose();
                RenderListSchedule();
            }

            var lockunlock_schedule = context.Request["lockunlock_schedule"];
            if (!String.IsNullOrEmpty(lockunlock_schedule))
            {
                var layer = new BusinessLayer<EnglishModelDataContext>();
                // The column is named by the string active, so renaming it in the model is not
                // caught at compile time.
                layer.LockUnLock<eng_schedule>(lockunlock_schedule, "active");
                layer.Dispose();
                RenderListSchedule();
            }
        }
        #endregion

        #region SCHEDULE
        private void RenderSchedule(object Id)
        {
            var dic = new Dictionary<string, object>();
            var layer = new BusinessLayer<EnglishModelDataContext>();
            // Id is the raw request string matched against schedule_id. The view and the list send
            // the same seven fields.
            var schedule = layer.Get<eng_schedule>(s => s.schedule_id.Equals(Id),
                    s => new
                    {
                        s.schedule_id,
                        s.title,
                        s.contents,
                        s.createdate,
                        s.endate,
                        s.orderby,
                        s.active
                    });
            // An unknown id leaves schedule out of the dictionary instead of adding a null entry.
            if (schedule != null) dic.Add("schedule", schedule);
            layer.Dispose();
            layer.RenderWrite(dic);
        }

        private void RenderListSchedule()
        {
            var dic = new Dictionary<string, object>();
            var layer = new BusinessLayer<EnglishModelDataContext>();
            // Highest orderby first, so a larger orderby puts a schedule nearer the top of the
            // list.
            var list = layer.List<eng_schedule>().OrderByDescending(s => s.orderby).Select(s => new
            {
                s.schedule_id,
                s.title,
                s.contents,
                s.createdate,
                s.endate,
                s.orderby,
                s.active
            }).ToList<object>();
            dic.Add("list", list);
            // ToList has already read the rows, so Dispose before RenderWrite does not change the
            // output.
            layer.Dispose();
            layer.RenderWrite(dic);
        }
        #endregion

        #region URL Rewrite
        public bool IsReusable { get { return false; } }
        public IHttpHandler GetHttpHandler(RequestContext requestContext) { return this; }
        #endregion
    }
}
