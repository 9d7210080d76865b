/*
 * Backs the admin question screen. ProcessRequest tests each request flag in turn, and every
 * action opens and disposes its own BusinessLayer on EnglishModelDataContext. Add answers with
 * Success. View writes the full question together with the eng_format options. List, delete and
 * lock/unlock all end by writing one 15-row page chosen by the page parameter, so after a change
 * the client gets back the page it was on. The flags are not exclusive, so several in one request
 * all run.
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
    /// Questions (eng_question): add, view, list by page, delete, lock/unlock.
    /// </summary>
    public class eng_QuestionHandler : IHttpHandler, IRouteHandler
    {
        #region Request
        public void ProcessRequest(HttpContext context)
        {
            var add_question = context.Request["add_question"];
            if (!String.IsNullOrEmpty(add_question))
            {
                var layer = new BusinessLayer<EnglishModelDataContext>();
                // The posted payload goes to InsertOrUpdate unparsed; that call decides between
                // insert and update.
                layer.InsertOrUpdate<eng_question>(add_question);
                layer.Dispose();

                context.Response.Write("Success");
            }

            var view_question = context.Request["view_question"];
            if (!String.IsNullOrEmpty(view_question))
            {
                var Id = context.Request["Id"];
                RenderQuestion(Id);
            }

            var list_question = context.Request["list_question"];
            if (!String.IsNullOrEmpty(list_question))
            {
                var page = context.Request["page"];
                // page goes through Convert.ToInt32: a missing page becomes 0, and non-numeric
                // text throws FormatException. Page 1 skips no rows and page 3 skips 30.
                RenderListQuestion(Convert.ToInt32(page), 15);
            }

            var delete_question = context.Request["delete_question"];
            if (!String.IsNullOrEmpty(delete_question))
            {
                var layer = new BusinessLayer<EnglishModelDataContext>();
                layer.Delete<eng_question>(delete_question);
                layer.Dispose();

                var page = context.Request["page"];
                RenderListQuestion(Convert.ToInt32(page), 15);
            }

            var lockunlock_question = context.Request["lockunlock_question"];
            if (!String.IsNullOrEmpty(lockunlock_question))
            {
                var layer = new BusinessLayer<EnglishModelDataContext>();
                // The column is named by the string active, so renaming it in the model is not
                // caught at compile time.
                layer.LockUnLock<eng_question>(lockunlock_question, "active");
                layer.Dispose();

                var page = context.Request["page"];
                RenderListQuestion(Convert.ToInt32(page), 15);
            }
        }
        #endregion

        #region QUESTION
        private void RenderQuestion(object Id)
        {
            object format_value = null;
            var dic = new Dictionary<string, object>();
            var layer = new BusinessLayer<EnglishModelDataContext>();
            // The view sends every part from question to question5 and answer to answer5, plus
            // explain and description. The list sends only question and answer.
            var question = layer.Get<eng_question>(q => q.question_id.Equals(Id),
                    q => new
                    {
                        q.question_id,
                        q.title,
                        q.format,
                        q.question,
                        q.question2,
                        q.question3,
                        q.question4,
                        q.question5,
                        q.answer,
                        q.answer2,
                        q.answer3,
                        q.answer4,
                        q.answer5,
                        q.description,
                        q.images,
                        q.files,
                        q.media,
                        q.explain,
                        q.options,
                        q.error,
                        q.active
                    });
            if (question != null)
            {
                dic.Add("question", question);
                // GetValue reads format by name from the anonymous projection so it can be passed
                // to the format options below.
                format_value = layer.GetValue(question, "format");
            }
            // The eng_format options are built from format and title and written even for an
            // unknown Id, with a null value in the one-item list.
            var format = layer.RenderArray<eng_format>("format", "title", null, new List<object>() { format_value });
            dic.Add("format", format);
            layer.Dispose();
            layer.RenderWrite(dic);
        }

        private void RenderListQuestion(int curentPage, int pageSize)
        {
            var dic = new Dictionary<string, object>();
            var layer = new BusinessLayer<EnglishModelDataContext>();
            var query = layer.List<eng_question>();
            // count covers all questions before Skip and Take, so totalPage describes the whole
            // table, not the current page.
            var count = query.Count();
            // Newest first by question_id. The page offset is (curentPage - 1) * pageSize.
            var list = query.OrderByDescending(q => q.question_id).Skip((curentPage - 1) * pageSize).Take(pageSize).Select(q => new
            {
                q.question_id,
                q.title,
                q.format,
                q.question,
                q.answer,
                q.images,
                q.files,
                q.media,
                q.options,
                q.error,
                q.active
            }).ToList<object>();

            // Ceiling division: count 31 with pageSize 15 gives 31 % 15 = 1, so 2 + 1 = 3 pages.
            // Count 30 gives exactly 2, and count 0 gives 0.
            int? totalPage = (count % pageSize == 0) ? (count / pageSize) : (count / pageSize) + 1;
            dic.Add("list", list);
            dic.Add("totalPage", totalPage);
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
