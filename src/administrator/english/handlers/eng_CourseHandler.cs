/*
 * Backs the admin course and practice screens. ProcessRequest tests a fixed series of request
 * flags, and each action opens its own BusinessLayer on EnglishModelDataContext, does one
 * operation and disposes it. The flags are not exclusive, so several in one request all run in
 * order and their outputs follow one another. Saves answer with the word Success. Course delete
 * and lock/unlock, and practice delete, answer with the refreshed list for that table, so the
 * client redraws from the same reply. Views and lists are written as a dictionary through
 * RenderWrite.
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
    /// Courses (eng_course) and their practices (eng_practice). eng_practice has no active column, so no lock/unlock.
    /// </summary>
    public class eng_CourseHandler : IHttpHandler, IRouteHandler
    {
        #region Request
        public void ProcessRequest(HttpContext context)
        {
            #region COURSE
            var add_course = context.Request["add_course"];
            if (!String.IsNullOrEmpty(add_course))
            {
                var layer = new BusinessLayer<EnglishModelDataContext>();
                // The whole posted payload goes to InsertOrUpdate as is; nothing is validated or
                // parsed here.
                layer.InsertOrUpdate<eng_course>(add_course);
                layer.Dispose();

                context.Response.Write("Success");
            }

            var view_course = context.Request["view_course"];
            if (!String.IsNullOrEmpty(view_course))
            {
                var Id = context.Request["Id"];
                RenderCourse(Id);
            }

            var list_course = context.Request["list_course"];
            if (!String.IsNullOrEmpty(list_course))
            {
                RenderListCourse();
            }

            var delete_course = context.Request["delete_course"];
            if (!String.IsNullOrEmpty(delete_course))
            {
                var layer = new BusinessLayer<EnglishModelDataContext>();
                // A course delete returns the course list rather than a status word.
                layer.Delete<eng_course>(delete_course);
                layer.Dispose();
                RenderListCourse();
            }

            var lockunlock_course = context.Request["lockunlock_course"];
            if (!String.IsNullOrEmpty(lockunlock_course))
            {
                var layer = new BusinessLayer<EnglishModelDataContext>();
                // The column is named by the string active, so renaming it in the model is not
                // caught at compile time.
                layer.LockUnLock<eng_course>(lockunlock_course, "active");
                layer.Dispose();
                RenderListCourse();
            }
            #endregion

            #region PRACTICE
            var add_practice = context.Request["add_practice"];
            if (!String.IsNullOrEmpty(add_practice))
            {
                var layer = new BusinessLayer<EnglishModelDataContext>();
                // Practices are saved the same way. Any link to a course has to travel inside the
                // payload, because no separate course id is read here.
                layer.InsertOrUpdate<eng_practice>(add_practice);
                layer.Dispose();

                context.Response.Write("Success");
            }

            var view_practice = context.Request["view_practice"];
            if (!String.IsNullOrEmpty(view_practice))
            {
                var Id = context.Request["Id"];
                RenderPractice(Id);
            }

            var list_practice = context.Request["list_practice"];
            if (!String.IsNullOrEmpty(list_practice))
            {
                RenderListPractice();
            }

            var delete_practice = context.Request["delete_practice"];
            if (!String.IsNullOrEmpty(delete_practice))
            {
                var layer = new BusinessLayer<EnglishModelDataContext>();
                layer.Delete<eng_practice>(delete_practice);
                layer.Dispose();
                // A practice delete returns the refreshed practice list.
                RenderListPractice();
            }
            #endregion
        }
        #endregion

        #region COURSE
        private void RenderCourse(object Id)
        {
            var dic = new Dictionary<string, object>();
            var layer = new BusinessLayer<EnglishModelDataContext>();
            var course = layer.Get<eng_course>(c => c.course_id.Equals(Id),
                    c => new
                    {
                        c.course_id,
                        c.title,
                        c.description,
                        c.images,
                        c.orderby,
                        c.active,
                        c.ismenu,
                        c.ishome
                    });
            // An unknown id leaves course out of the dictionary instead of adding a null entry.
            if (course != null) dic.Add("course", course);
            layer.Dispose();
            layer.RenderWrite(dic);
        }

        private void RenderListCourse()
        {
            var dic = new Dictionary<string, object>();
            var layer = new BusinessLayer<EnglishModelDataContext>();
            // Highest orderby first, so a larger orderby puts a course nearer the top.
            var list = layer.List<eng_course>().OrderByDescending(c => c.orderby).Select(c => new
            {
                c.course_id,
                c.title,
                c.description,
                c.images,
                c.orderby,
                c.active,
                c.ismenu,
                c.ishome
            }).ToList<object>();
            // The list was read by ToList before Dispose, so disposing first does not change the
            // output.
            dic.Add("list", list);
            layer.Dispose();
            layer.RenderWrite(dic);
        }
        #endregion

        #region PRACTICE
        private void RenderPractice(object Id)
        {
            // Stays null when no practice matches. The course options are still built and written,
            // so the form receives them even with no practice row.
            object course_id = null;
            var dic = new Dictionary<string, object>();
            var layer = new BusinessLayer<EnglishModelDataContext>();
            var practice = layer.Get<eng_practice>(p => p.practice_id.Equals(Id),
                    p => new
                    {
                        p.practice_id,
                        p.course_id,
                        p.title,
                        p.description
                    });
            if (practice != null)
            {
                dic.Add("practice", practice);
                // GetValue reads course_id by name out of the projected anonymous object, whose
                // type cannot be named in code.
                course_id = layer.GetValue(practice, "course_id");
            }
            // Builds the eng_course options from course_id and title and passes the practice's
            // course_id in a one-item list; for an unknown Id that item is null.
            var course = layer.RenderArray<eng_course>("course_id", "title", null, new List<object>() { course_id });
            dic.Add("course", course);
            layer.Dispose();
            layer.RenderWrite(dic);
        }

        private void RenderListPractice()
        {
            var dic = new Dictionary<string, object>();
            var layer = new BusinessLayer<EnglishModelDataContext>();
            // Newest practice first by practice_id. The course field is the linked eng_course
            // title, read through the navigation property.
            var list = layer.List<eng_practice>().OrderByDescending(p => p.practice_id).Select(p => new
            {
                p.practice_id,
                p.course_id,
                course = p.eng_course.title,
                p.title,
                p.description
            }).ToList<object>();
            dic.Add("list", list);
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
