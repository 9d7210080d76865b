/*
 * An admin endpoint that reads named request parameters and, for each one present and non-empty,
 * runs a lecture or table operation through a BusinessLayer over EnglishModelDataContext, then
 * writes the result to the response. ProcessRequest checks every block on its own, so a request
 * that carries several parameters runs several operations in source order. Add, delete and
 * lock/unlock open a layer, change data and dispose it; delete and lock/unlock then re-render the
 * requested list page. Each Render method gathers its results into a dictionary, disposes the
 * layer and passes the dictionary to RenderWrite. The class is also its own route handler, so
 * routing and request handling share one object.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Routing;
using VQData;
using VQModel;
using System.IO;
namespace BRARALOR.administrator.english.handlers
{
    public partial class eng_LectureHandler : IHttpHandler, IRouteHandler
    {
        #region Request
        public void ProcessRequest(HttpContext context)
        {
            #region LECTURE
            // add_lecture carries a serialized eng_lecture that Deserialize turns back into an
            // entity before it is saved.
            var add_lecture = context.Request["add_lecture"];
            if (!String.IsNullOrEmpty(add_lecture))
            {
                var layer = new BusinessLayer<EnglishModelDataContext>();
                var item = layer.Deserialize<eng_lecture>(add_lecture);

                // The id arrays are flattened into comma-separated strings, e.g. [3,7,9] becomes
                // "3,7,9", and a null array stores an empty string; RenderLecture and the list
                // counts split these same strings on commas.
                if (item.question_array_id != null) item.question_id = string.Join(",", item.question_array_id);
                else item.question_id = string.Empty;

                if (item.code_array_id != null) item.code = string.Join(",", item.code_array_id);
                else item.code = string.Empty;

                layer.InsertOrUpdate(item);
                layer.Dispose();

                // The fixed text "Success Full" is the whole reply for a saved lecture; nothing is
                // echoed back.
                context.Response.Write("Success Full");
            }

            // cmd is a format value; the reply is the question_id/title pairs of active questions
            // whose format equals it.
            var cmd = context.Request["cmd"];
            if (!String.IsNullOrEmpty(cmd))
            {
                var layer = new BusinessLayer<EnglishModelDataContext>();
                var list_question = layer.RenderArray<eng_question>("question_id", "title",null,null, q => q.active.Equals(true) && q.format.Equals(cmd));
                layer.Dispose();
                layer.RenderWrite(list_question);
            }

            // view_lecture only acts as a trigger; the separate Id parameter picks the lecture.
            var view_lecture = context.Request["view_lecture"];
            if (!String.IsNullOrEmpty(view_lecture))
            {
                var Id = context.Request["Id"];
                RenderLecture(Id);
            }

            var search_lecture = context.Request["search_lecture"];
            if (!String.IsNullOrEmpty(search_lecture))
            {
                var keyword = context.Request["keyword"];
                RenderSearchLecture(keyword);

            }

            var list_lecture = context.Request["list_lecture"];
            if (!String.IsNullOrEmpty(list_lecture))
            {
                var page = context.Request["page"];
                // Lecture lists use pages of 15; a non-numeric page makes Convert.ToInt32 throw
                // before anything is rendered.
                RenderListLecture(Convert.ToInt32(page), 15);

            }

            var delete_lecture = context.Request["delete_lecture"];
            if (!String.IsNullOrEmpty(delete_lecture))
            {
                var layer = new BusinessLayer<EnglishModelDataContext>();
                // After the delete the same page is rendered again, so the client receives the
                // refreshed list.
                layer.Delete<eng_lecture>(delete_lecture);
                layer.Dispose();

                var page = context.Request["page"];
                RenderListLecture(Convert.ToInt32(page), 15);
            }

            var lockunlock_lecture = context.Request["lockunlock_lecture"];
            if (!String.IsNullOrEmpty(lockunlock_lecture))
            {

                var layer = new BusinessLayer<EnglishModelDataContext>();
                // LockUnLock works on the "active" column named here, then the current page is
                // re-rendered to show the new state.
                layer.LockUnLock<eng_lecture>(lockunlock_lecture, "active");
                layer.Dispose();

                var page = context.Request["page"];
                RenderListLecture(Convert.ToInt32(page), 15);
            }
            #endregion

            #region TABLE
            var add_table = context.Request["add_table"];
            if (!String.IsNullOrEmpty(add_table))
            {
                var layer = new BusinessLayer<EnglishModelDataContext>();
                var item = layer.Deserialize<eng_table>(add_table);
                // Tables form a tree through their "parent" column, so the save is done with the
                // recursive variant keyed on that column.
                layer.InsertOrUpdateRecursive(item, "parent");
                layer.Dispose();

                context.Response.Write("Success Full");
            }

            var view_table = context.Request["view_table"];
            if (!String.IsNullOrEmpty(view_table))
            {
                var Id = context.Request["Id"];
                RenderTable(Id);
            }

            var search_table = context.Request["search_table"];
            if (!String.IsNullOrEmpty(search_table))
            {
                var keyword = context.Request["keyword"];
                RenderSearchTable(keyword);

            }

            var list_table = context.Request["list_table"];
            if (!String.IsNullOrEmpty(list_table))
            {
                var page = context.Request["page"];
                // Table lists use pages of 8, unlike the 15 used for lectures.
                RenderListTable(Convert.ToInt32(page), 8);

            }

            var delete_table = context.Request["delete_table"];
            if (!String.IsNullOrEmpty(delete_table))
            {
                var layer = new BusinessLayer<EnglishModelDataContext>();
                // The delete is keyed on "parent" as well, the same tree link the save uses.
                layer.DeleteRecursive<eng_table>(delete_table, "parent");
                layer.Dispose();
                var page = context.Request["page"];
                RenderListTable(Convert.ToInt32(page), 8);
            }

            var lockunlock_table = context.Request["lockunlock_table"];
            if (!String.IsNullOrEmpty(lockunlock_table))
            {
                var layer = new BusinessLayer<EnglishModelDataContext>();
                layer.LockUnLock<eng_table>(lockunlock_table, "active");
                layer.Dispose();

                var page = context.Request["page"];
                RenderListTable(Convert.ToInt32(page), 8);
            }
            #endregion


        }
        #endregion

        #region LECTURE
        /// <summary>
        /// Builds the edit-form data for one lecture: the lecture itself plus lookup arrays for
        /// tables, questions, formats and codes. The lookups are built even when no lecture
        /// matches, and then every selection value is null or empty.
        /// </summary>
        private void RenderLecture(object Id)
        {
            object table_id = null;
            object format_value = null;
            var dic = new Dictionary<string, object>();
            var layer = new BusinessLayer<EnglishModelDataContext>();
            // The lecture is projected into an anonymous type, which is why its fields are read
            // back further down by name through GetValue.
            var lecture = layer.Get<eng_lecture>(c => c.lecture_id.Equals(Id),
                    c => new
                    {
                        c.lecture_id,
                        c.table_id,
                        c.question_id,
                        c.format,
                        c.code,
                        c.title,
                        c.description,
                        c.english,
                        c.vietnam,
                        c.note,
                        c.images,
                        c.files,
                        c.createdate,
                        c.orderby,
                        c.hit,
                        c.ishot,
                        c.isspecial,
                        c.ishome,
                        c.active,
                    });

            var array_question = new List<Object>();
            var array_code = new List<object>();

            if (lecture != null)
            {
                dic.Add("lecture", lecture);
                table_id = layer.GetValue(lecture, "table_id");
                format_value = layer.GetValue(lecture, "format");

                // Question ids are split on commas, empty pieces are dropped and the rest parsed
                // to int, e.g. "3,,7" gives [3,7].
                string[] arr_questionId = layer.GetValue(lecture, "question_id").ToString().Split(',').Where(s => !string.IsNullOrEmpty(s)).ToArray();
                Array.ForEach(arr_questionId, a => array_question.Add(Convert.ToInt32(a)));

                // A null code column gives an empty array; codes stay strings, unlike question
                // ids.
                string[] arr_code = (layer.GetValue(lecture, "code") == null) ? new string[] { } : layer.GetValue(lecture, "code").ToString().Split(',').Where(s => !string.IsNullOrEmpty(s)).ToArray();
                Array.ForEach(arr_code, d => array_code.Add(d)); 
            }

            var table = layer.RenderArray<eng_table>("table_id", "title", "parent",new List<object>() { table_id});
            // Only active questions of the lecture's own format are offered, with the lecture's
            // stored ids passed in as the selection list.
            var question = layer.RenderArray<eng_question>("question_id", "title",null,array_question, q => q.active.Equals(true) && q.format.Equals(format_value));
            var format = layer.RenderArray<eng_format>("format", "title",null,new List<object>() { format_value} );
            var code = layer.RenderArray<eng_code>("code", "title",null, array_code);

            dic.Add("format", format);
            dic.Add("table", table);
            // The cast shows that each RenderArray item is a dictionary with a "title" key;
            // questions are sorted by that title before output.
            dic.Add("question", question.OrderBy(q => ((Dictionary<string, object>)q)["title"]));
            dic.Add("code", code);
            layer.Dispose();
            layer.RenderWrite(dic);
        }

        /// <summary>
        /// Loads every lecture into memory with AsEnumerable, counts them, orders by lecture_id
        /// descending and cuts out one page.
        /// </summary>
        private void RenderListLecture(int curentPage, int pageSize)
        {
            var dic = new Dictionary<string, object>();
            var layer = new BusinessLayer<EnglishModelDataContext>();
            var query = layer.List<eng_lecture>().AsEnumerable();
            var count = query.Count();
            // Page 3 with size 15 skips 30 rows and takes the next 15.
            var list = query.OrderByDescending(l => l.lecture_id).Skip((curentPage - 1) * pageSize).Take(pageSize).Select(l => new
            {
                l.lecture_id,
                l.table_id,
                l.question_id,
                l.code,
                title = l.title,
                format = l.format,
              
                table_name = layer.TreeReverse<eng_table>(l.table_id, "parent", "title", "/admin/english/table/edit/", " &#10137; "),
                countquestion = l.question_id.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Count(),
                file_type= l.files != null ? Path.GetExtension(l.files).Replace(".", ""): string.Empty,
                l.createdate,
                l.orderby,
                l.hit,
                l.ishot,
                l.isspecial,
                l.ishome,
                l.active,
            }).ToList<object>();

            // Rounds the page count up: 31 rows at 15 a page gives 2 remainder 1, so 3 pages,
            // while 30 rows gives exactly 2.
            int? totalPage = (count % pageSize == 0) ? (count / pageSize) : (count / pageSize) + 1;
            dic.Add("list", list);
            dic.Add("totalPage", totalPage);
            layer.Dispose();
            layer.RenderWrite(dic);
        }
        /// <summary>
        /// Matches the trimmed, lower-cased keyword as a substring of the lower-cased title;
        /// results are not paged and no totalPage is sent.
        /// </summary>
        private void RenderSearchLecture(string keyword)
        {
            var dic = new Dictionary<string, object>();
            keyword = keyword.Trim().ToLower();
            var layer = new BusinessLayer<EnglishModelDataContext>();
            var query = layer.List<eng_lecture>().AsEnumerable();
            // Each row carries the same computed fields as in RenderListLecture: the tree path,
            // question count and file type.
            var list = query.Where(c => c.title.ToLower().Contains(keyword)).OrderByDescending(l => l.lecture_id).Select(l => new
            {
                l.lecture_id,
                l.table_id,
                l.question_id,
                l.code,
                title = l.title,
                format = l.format,
                table_name = layer.TreeReverse<eng_table>(l.table_id, "parent", "title", "/admin/english/table/edit/", " &#10137; "),
                countquestion = l.question_id.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Count(),
                file_type = l.files != null ? Path.GetExtension(l.files).Replace(".", "") : string.Empty,
                l.createdate,
                l.orderby,
                l.hit,
                l.ishot,
                l.isspecial,
                l.ishome,
                l.active,
            }).ToList<object>();
            dic.Add("list", list);
            layer.Dispose();
            layer.RenderWrite(dic);
        }
        #endregion

        #region TABLE

        /// <summary>
        /// Builds the edit-form data for one table node with lookups for parent tables, courses and
        /// levels, using the node's current values as selections.
        /// </summary>
        private void RenderTable(object Id)
        {
            object parent = null;
            object course_id = null;
            object level = null;

            var dic = new Dictionary<string, object>();
            var layer = new BusinessLayer<EnglishModelDataContext>();
            var table = layer.Get<eng_table>(c => c.table_id.Equals(Id),
                    c => new
                    {
                        c.table_id,
                        c.course_id,
                        c.parent,
                        c.level,
                        c.code,
                        c.title,
                        c.description,
                        c.images,
                        c.files,
                        c.orderby,
                        c.hit,
                        c.isspecial,
                        c.ishome,
                        c.active
                    });

            if (table != null)
            {
                dic.Add("table", table);
                // parent and course_id are only taken when present, so a root or course-less node
                // keeps a null selection; level is copied as is.
                if (layer.GetValue(table, "parent") != null) parent = layer.GetValue(table, "parent");
                if (layer.GetValue(table, "course_id") != null) course_id = layer.GetValue(table, "course_id");
                level = layer.GetValue(table, "level");
            }


            var recursive = layer.RenderArray<eng_table>("table_id", "title", "parent", new List<object>() { parent});
            var course = layer.RenderArray<eng_course>("course_id", "title", null, new List<object>() { course_id });
            var _level = layer.RenderArray<eng_level>("level", "title", null, new List<object>() { level });

            dic.Add("recursive", recursive);
            dic.Add("course", course);
            dic.Add("level", _level);
            layer.Dispose();
            layer.RenderWrite(dic);
        }
        /// <summary>
        /// Flattens the table tree depth-first: the roots in descending orderby, each one followed
        /// straight away by its descendants, then pages over that order. Roots A (orderby 5) and B
        /// (orderby 3) give A, A's subtree, B, B's subtree.
        /// </summary>
        private void RenderListTable(int curentPage, int pageSize)
        {
            var dic = new Dictionary<string, object>();
            var layer = new BusinessLayer<EnglishModelDataContext>();
            // The rows whose parent equals null are the roots of the tree.
            var query0 = layer.List<eng_table>().AsEnumerable().OrderByDescending(t => t.orderby).Where(t => t.parent.Equals(null));
            List<eng_table> list_table = new List<eng_table>();
            Action<IEnumerable<eng_table>> recursiveList = null;
            recursiveList = collection =>
            {
                if (collection.Count() > 0)
                {
                    foreach (var item in collection)
                    {
                        // The Contains check keeps any node that is reached more than once from
                        // appearing twice in the flattened list.
                        if(!list_table.Contains(item)) list_table.Add(item);
                        // For each node the children are found by scanning the whole table list
                        // again.
                        var query = layer.List<eng_table>().AsEnumerable().OrderByDescending(t => t.orderby).Where(t => t.parent.Equals(item.table_id));
                        recursiveList(query);
                    }
                }
            };

            recursiveList(query0);

            var count = list_table.Count();

            // Paging runs over the flattened tree, so a page can start or end in the middle of a
            // subtree.
            var list = list_table.AsEnumerable().Skip((curentPage - 1) * pageSize).Take(pageSize).Select(c => new
            {
                c.table_id,
                c.course_id,
                c.parent,
                c.level,
                c.code,
                title = layer.TreeReverse<eng_table>(c.table_id, "parent", "title", "/admin/english/table/edit/", " &#10137; "),
                course = c.eng_course.title,
                countlecture = c.eng_lectures.Count(),
                c.description,
                c.images,
                c.files,
                c.orderby,
                c.hit,
                c.isspecial,
                c.ishome,
                c.active
            }).ToList<object>();
            int? totalPage = (count % pageSize == 0) ? (count / pageSize) : (count / pageSize) + 1;

            dic.Add("list", list);
            dic.Add("totalPage", totalPage);

            layer.Dispose();
            layer.RenderWrite(dic);
        }
        #endregion

        #region URL Rewrite
        /// <summary>
        /// Returning false tells ASP.NET not to reuse this instance for later requests.
        /// </summary>
        public bool IsReusable { get { return false; } }
        /// <summary>
        /// Routing asks for an IHttpHandler, and returning this makes the route handler and the
        /// request handler the same object.
        /// </summary>
        public IHttpHandler GetHttpHandler(RequestContext requestContext) { return this; }
        #endregion
    }
}
