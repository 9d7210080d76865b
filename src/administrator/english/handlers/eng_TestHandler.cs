/*
 * Serves the English-course admin screen's test and part requests, choosing actions by which
 * request parameters are non-empty. Each action opens its own BusinessLayer, works under the
 * current ticket's user name, and either writes "Success"/"Error" or passes a dictionary of
 * results to RenderWrite. Writes, deletes and active toggles on tests go through IsOwnTest, and
 * those on parts go through IsOwnPart. The delete and lock actions re-render the matching list
 * afterwards, so the caller gets the refreshed list back.
 */
using System;
using System.Linq;
using System.Data.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.Routing;

using VQData;
using VQModel;

namespace BRARALOR.administrator.english.handlers
{
    public class eng_TestHandler : IHttpHandler, IRouteHandler
    {
        /// <summary>
        /// The parameter checks are separate ifs, not else-ifs, so one request carrying several
        /// keys runs every matching action in the order written, and each writes to the same
        /// response.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            #region Test
            //add
            string add_test = context.Request["add_test"];
            if (!string.IsNullOrEmpty(add_test))
            {
                // The owner is always overwritten from the ticket, so a username in the posted
                // JSON is never saved.
                var ticket = Extension.GetTicket();
                var bl = new BusinessLayer<EnglishModelDataContext>();
                var test = bl.Deserialize<eng_test>(add_test);
                test.username = ticket.Name;
                // A test_id of 0 is treated as new and skips the ownership check; any other id
                // must belong to the current user or nothing is saved.
                if (test.test_id == 0 || this.IsOwnTest(bl, test.test_id, ticket.Name))
                {
                    bl.InsertOrUpdate(test);
                    context.Response.Write("Success");
                }
                else
                    context.Response.Write("Error");
                bl.Dispose();
            }
            //view
            string view_test = context.Request["view_test"];
            if (!string.IsNullOrEmpty(view_test))
            {
                string Id = context.Request["Id"];
                this.RenderTest(Id);
            }
            //list
            string list_test = context.Request["list_test"];
            if (!string.IsNullOrEmpty(list_test))
            {
                this.RenderListTest();
            }
            //delete
            string delete_test = context.Request["delete_test"];
            if (!string.IsNullOrEmpty(delete_test))
            {
                var bl = new BusinessLayer<EnglishModelDataContext>();
                // The ownership check runs before the delete, so ids of other users' tests are
                // ignored, yet the caller's list is still returned.
                if (this.IsOwnTest(bl, delete_test, Extension.GetTicket().Name))
                    bl.Delete<eng_test>(delete_test);
                bl.Dispose();
                this.RenderListTest();
            }
            //lockunlock
            string lockunlock_test = context.Request["lockunlock_test"];
            if (!string.IsNullOrEmpty(lockunlock_test))
            {
                var bl = new BusinessLayer<EnglishModelDataContext>();
                if (this.IsOwnTest(bl, lockunlock_test, Extension.GetTicket().Name))
                    bl.LockUnLock<eng_test>(lockunlock_test, "active");
                bl.Dispose();
                this.RenderListTest();
            }
            #endregion

            #region Part
            //add part
            string add_part = context.Request["add_part"];
            if (!string.IsNullOrEmpty(add_part))
            {
                var bl = new BusinessLayer<EnglishModelDataContext>();
                var part = bl.Deserialize<eng_part>(add_part);
                // The posted array of question ids is flattened into the comma-joined column, e.g.
                // [3, 7] becomes "3,7"; a missing array stores an empty string.
                if (part.question_array_id != null)
                    part.question_id = string.Join(",", part.question_array_id);
                else
                    part.question_id = string.Empty;
                string username = Extension.GetTicket().Name;
                // Both checks are needed: an existing part must be the user's, and the test it is
                // attached to (possibly a new one from the post) must also be the user's, so a
                // part can't be moved into someone else's test.
                if ((part.part_id == 0 || this.IsOwnPart(bl, part.part_id, username)) && this.IsOwnTest(bl, part.test_id, username))
                {
                    bl.InsertOrUpdate(part);
                    context.Response.Write("Success");
                }
                else
                    context.Response.Write("Error");
                bl.Dispose();
            }
            //question
            string cmd = context.Request["cmd"];
            if (!string.IsNullOrEmpty(cmd))
            {
                var bl = new BusinessLayer<EnglishModelDataContext>();
                // Lists only questions whose format equals the cmd value, as id/title pairs for a
                // picker.
                var question = bl.RenderArray<eng_question>("question_id", "title", null, null, q => q.format.Equals(cmd));
                bl.Dispose();
                bl.RenderWrite(question);
            }
            //view part
            string view_part = context.Request["view_part"];
            if (!string.IsNullOrEmpty(view_part))
            {
                string Id = context.Request["Id"];
                this.RenderPart(Id);
            }
            //search
            string search_part = context.Request["search_part"];
            if (!string.IsNullOrEmpty(search_part))
            {
                string keyword = context.Request["keyword"];
                this.RenderSearchPart(keyword);
            }
            //list
            string list_part = context.Request["list_part"];
            if (!string.IsNullOrEmpty(list_part))
            {
                string page = context.Request["page"];
                // A missing page converts to 0, giving a skip of (0 - 1) * 8 = -8, which LINQ
                // treats as skipping nothing, so the first page comes back.
                this.RenderListPart(Convert.ToInt32(page), 8);
            }
            //delete
            string delete_part = context.Request["delete_part"];
            if (!string.IsNullOrEmpty(delete_part))
            {
                var bl = new BusinessLayer<EnglishModelDataContext>();
                if (this.IsOwnPart(bl, delete_part, Extension.GetTicket().Name))
                    bl.Delete<eng_part>(delete_part);
                bl.Dispose();
                string page = context.Request["page"];
                this.RenderListPart(Convert.ToInt32(page), 8);
            }
            //lockunlock
            string lockunlock_part = context.Request["lockunlock_part"];
            if (!string.IsNullOrEmpty(lockunlock_part))
            {
                var bl = new BusinessLayer<EnglishModelDataContext>();
                if (this.IsOwnPart(bl, lockunlock_part, Extension.GetTicket().Name))
                    bl.LockUnLock<eng_part>(lockunlock_part, "active");
                bl.Dispose();
                string page = context.Request["page"];
                this.RenderListPart(Convert.ToInt32(page), 8);
            }
            #endregion
        }
        #region Test
        /// <summary>
        /// Returns true only when a test with this id exists and belongs to username; Get projects
        /// just test_id, and the result is compared against null.
        /// </summary>
        private bool IsOwnTest(BusinessLayer<EnglishModelDataContext> bl, object Id, string username)
        {
            return bl.Get<eng_test>(c => c.test_id.Equals(Id) && c.username.Equals(username), c => new { c.test_id }) != null;
        }
        private void RenderTest(object Id)
        {
            var dataTable = new Dictionary<string, object>();
            object info = null;
            var bl = new BusinessLayer<EnglishModelDataContext>();
            string username = Extension.GetTicket().Name;
            // Filtering on username as well as id means another user's test id returns null and
            // the response carries no "test" entry.
            var info_test = bl.Get<eng_test>(c => c.test_id.Equals(Id) && c.username.Equals(username), c => new { c.test_id, c.course_id, c.code, c.title, c.description, c.images, c.files, c.time, c.isrequest, c.orderby, c.active });
            if (info_test != null)
            {
                dataTable.Add("test", info_test);
                // info stays null when there is no matching test or its course_id is null; it is
                // passed in the list argument of the course RenderArray call either way.
                if (bl.GetValue(info_test, "course_id") != null)
                    info = bl.GetValue(info_test, "course_id");
            }
            var course = bl.RenderArray<eng_course>("course_id", "title", null, new List<object>() { info });
            dataTable.Add("course", course);
            bl.Dispose();
            bl.RenderWrite(dataTable);
        }
        /// <summary>
        /// Returns all of the current user's tests, highest orderby value first, without paging.
        /// </summary>
        private void RenderListTest()
        {
            var ticket = Extension.GetTicket();
            var dataTable = new Dictionary<string, object>();
            var bl = new BusinessLayer<EnglishModelDataContext>();
            var test = from c in bl.List<eng_test>()
                       where c.username.Equals(ticket.Name)
                       orderby c.@orderby descending
                       select new { c.test_id, c.course_id, c.code, c.title, c.description, c.images, c.files, c.time, c.isrequest, c.@orderby, c.active };
            dataTable.Add("list", test);
            bl.RenderWrite(dataTable);
            bl.Dispose();
        }
        #endregion

        #region Part
        /// <summary>
        /// Ownership of a part follows its parent test's username, since parts carry no owner
        /// column of their own.
        /// </summary>
        private bool IsOwnPart(BusinessLayer<EnglishModelDataContext> bl, object Id, string username)
        {
            return bl.Get<eng_part>(c => c.part_id.Equals(Id) && c.eng_test.username == username, c => new { c.part_id }) != null;
        }
        private void RenderPart(object Id)
        {
            var dataTable = new Dictionary<string, object>();
            object info = null;
            object format_value = null;
            var array_question = new List<object>();
            var bl = new BusinessLayer<EnglishModelDataContext>();
            string username = Extension.GetTicket().Name;
            var info_part = bl.Get<eng_part>(c => c.part_id.Equals(Id) && c.eng_test.username == username, c => new { c.part_id, c.test_id, c.format, c.question_id, c.title, c.description, c.images, c.files, c.orderby, c.ishome, c.active });
            if (info_part != null)
            {
                dataTable.Add("part", info_part);
                // test_id and format of the found part are kept to build the test, format and
                // question lists below; when no part matches they stay null.
                info = bl.GetValue(info_part, "test_id");
                format_value = bl.GetValue(info_part, "format");
                // Empty entries are dropped before conversion, so "3,,7" yields [3, 7] and an
                // empty column yields no ids.
                string[] array = bl.GetValue(info_part, "question_id").ToString().Split(',');
                string[] list_Id = array.Where(s => !string.IsNullOrEmpty(s)).ToArray();
                Array.ForEach(list_Id, a => array_question.Add(Convert.ToInt32(a)));
            }
            // The test choices are limited to the current user's tests, so the editor only offers
            // tests the part can be saved into.
            var test = bl.RenderArray<eng_test>("test_id", "title", null, new List<object>() { info }, p => p.username.Equals(username));
            // Questions are limited to active ones of the part's own format, with the stored ids
            // passed in the list argument.
            var question = bl.RenderArray<eng_question>("question_id", "title", null, array_question, p => p.format.Equals(format_value) && p.active == true);
            var format = bl.RenderArray<eng_format>("format", "title", null, new List<object>() { format_value });
            dataTable.Add("test", test);
            dataTable.Add("format", format);
            // The cast shows each RenderArray item is a Dictionary<string, object>; the questions
            // are sorted by their "title" entry.
            dataTable.Add("question", question.OrderBy(q => ((Dictionary<string, object>)q)["title"]));
            bl.Dispose();
            bl.RenderWrite(dataTable);
        }
        private void RenderListPart(int? curentPage, int? pageSize)
        {
            var dataTable = new Dictionary<string, object>();
            var bl = new BusinessLayer<EnglishModelDataContext>();
            // AsEnumerable switches to in-memory LINQ, so every part is loaded and the username
            // filter and Split below run in memory.
            IEnumerable<eng_part> parts = bl.List<eng_part>().AsEnumerable();
            // The total uses the same filter as the query so the page count matches the listed
            // rows.
            int? totalRecord = parts.Where(c => c.eng_test.username != null && c.eng_test.username == Extension.GetTicket().Name).Count();

            var query = from c in parts
                        where c.eng_test.username != null && c.eng_test.username == Extension.GetTicket().Name
                        orderby c.@orderby
                        select new { c.part_id, c.test_id, test = c.eng_test.title, c.format, question_id = c.question_id.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Count(), c.title, c.description, c.images, c.files, c.@orderby, c.ishome, c.active };
            // Pages are 1-based: page 2 with size 8 skips 8 rows and takes the next 8.
            query = query.Skip((int)((curentPage - 1) * pageSize)).Take((int)pageSize);

            IList<object> list = query.ToList<object>();
            // Rounds up: 17 records at size 8 gives 17 / 8 + 1 = 3 pages, 16 gives exactly 2, and
            // 0 records gives 0.
            int? totalPage = (totalRecord % pageSize != 0) ? totalRecord / pageSize + 1 : totalRecord / pageSize;

            dataTable.Add("list", list);
            dataTable.Add("totalPage", totalPage);
            bl.Dispose();
            bl.RenderWrite(dataTable);
        }
        private void RenderSearchPart(string keyword)
        {
            // Both the keyword and each title are lowercased, so the match ignores case;
            // surrounding spaces in the keyword are removed.
            keyword = keyword.Trim().ToLower();
            var dataTable = new Dictionary<string, object>();
            var bl = new BusinessLayer<EnglishModelDataContext>();
            IEnumerable<eng_part> parts = bl.List<eng_part>().AsEnumerable();
            // The second orderby after the continuation sets the final order by test title
            // descending; because in-memory OrderBy is stable, parts under the same test title
            // keep their ascending orderby order from the first sort.
            var query = from c in parts
                        where c.title.ToLower().Contains(keyword) && c.eng_test.username != null && c.eng_test.username == Extension.GetTicket().Name
                        orderby c.@orderby
                        select c into part
                        orderby part.eng_test.title descending
                        select new { part.part_id, part.test_id, test = part.eng_test.title, part.format, question_id = part.question_id.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Count(), part.title, part.description, part.images, part.files, part.@orderby, part.ishome, part.active };
            IList<object> list = query.ToList<object>();
            dataTable.Add("list", list);
            bl.Dispose();
            bl.RenderWrite(dataTable);
        }
        #endregion

        public bool IsReusable
        {
            // Reports that this instance is not to be reused across requests.
            get { return false; }
        }

        /// <summary>
        /// The route handler hands back its own instance as the HTTP handler, so routing and
        /// processing share one object.
        /// </summary>
        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            return this;
        }
    }
}
