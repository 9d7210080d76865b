/*
 * Backs the admin teacher screen. ProcessRequest tests each request flag in turn, and every action
 * opens its own BusinessLayer on EnglishModelDataContext and disposes it. Add answers with
 * Success. View writes one teacher keyed by the id column, while delete and lock/unlock finish by
 * writing the refreshed list. The flags are not exclusive, so several in one request all run and
 * their outputs follow one another.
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
    /// Teachers (eng_teacher): add, view, list, delete, lock/unlock.
    /// </summary>
    public class eng_TeacherHandler : IHttpHandler, IRouteHandler
    {
        #region Request
        public void ProcessRequest(HttpContext context)
        {
            var add_teacher = context.Request["add_teacher"];
            if (!String.IsNullOrEmpty(add_teacher))
            {
                var layer = new BusinessLayer<EnglishModelDataContext>();
                // The posted payload goes to InsertOrUpdate unparsed; that call decides between
                // insert and update.
                layer.InsertOrUpdate<eng_teacher>(add_teacher);
                layer.Dispose();

                context.Response.Write("Success");
            }

            var view_teacher = context.Request["view_teacher"];
            if (!String.IsNullOrEmpty(view_teacher))
            {
                var Id = context.Request["Id"];
                RenderTeacher(Id);
            }

            var list_teacher = context.Request["list_teacher"];
            if (!String.IsNullOrEmpty(list_teacher))
            {
                RenderListTeacher();
            }

            var delete_teacher = context.Request["delete_teacher"];
            if (!String.IsNullOrEmpty(delete_teacher))
            {
                var layer = new BusinessLayer<EnglishModelDataContext>();
                // delete_teacher holds the id of the row to remove; the list that follows reflects
                // the deletion.
                layer.Delete<eng_teacher>(delete_teacher);
                layer.Dispose();
                RenderListTeacher();
            }

            var lockunlock_teacher = context.Request["lockunlock_teacher"];
            if (!String.IsNullOrEmpty(lockunlock_teacher))
            {
                var layer = new BusinessLayer<EnglishModelDataContext>();
                // The column is named by the string active, so renaming it in the model is not
                // caught at compile time.
                layer.LockUnLock<eng_teacher>(lockunlock_teacher, "active");
                layer.Dispose();
                RenderListTeacher();
            }
        }
        #endregion

        #region TEACHER
        private void RenderTeacher(object Id)
        {
            var dic = new Dictionary<string, object>();
            var layer = new BusinessLayer<EnglishModelDataContext>();
            // Id is the raw request string matched against the id column, not a named teacher key.
            var teacher = layer.Get<eng_teacher>(t => t.id.Equals(Id),
                    t => new
                    {
                        t.id,
                        t.fullname,
                        t.technique,
                        t.avatar,
                        t.description,
                        t.orderby,
                        t.active
                    });
            // An unknown id leaves teacher out of the dictionary instead of adding a null entry.
            if (teacher != null) dic.Add("teacher", teacher);
            layer.Dispose();
            layer.RenderWrite(dic);
        }

        private void RenderListTeacher()
        {
            var dic = new Dictionary<string, object>();
            var layer = new BusinessLayer<EnglishModelDataContext>();
            // Highest orderby first. The view and the list send the same seven fields.
            var list = layer.List<eng_teacher>().OrderByDescending(t => t.orderby).Select(t => new
            {
                t.id,
                t.fullname,
                t.technique,
                t.avatar,
                t.description,
                t.orderby,
                t.active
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
