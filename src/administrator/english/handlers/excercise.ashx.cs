/*
 * Serves admin requests for English exercise records by checking a set of request parameters, each
 * in its own independent branch: add or update from serialized data, keyword search, paged
 * listing, single view, delete, and active-flag toggle. Several branches can run in one request if
 * several parameters are present. Each branch builds its own BusinessLayer, uses it, calls Dispose
 * on it, and hands a dictionary to RenderWrite. Delete and toggle then re-render the requested
 * list page, so the client gets back the refreshed page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Routing;
using VQData;
using VQModel;
using System.Data.SqlClient;
using System.Data;

namespace BRARALOR.administrator.english.handlers
{
    public class eng_ExcerciseHandler : IHttpHandler, IRouteHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            string add_excercise = context.Request["add_excercise"];
            if (!String.IsNullOrEmpty(add_excercise))
            {
                // The posted value is deserialized into an eng_excercise and passed to
                // InsertOrUpdate, so one parameter covers both create and edit.
                BusinessLayer<EnglishModelDataContext> b = new BusinessLayer<EnglishModelDataContext>();
                eng_excercise data = b.Deserialize<eng_excercise>(add_excercise);
                b.InsertOrUpdate(data);
                b.Dispose();
                context.Response.Write("Success");
            }

            string search_excercise = context.Request["search_excercise"];
            if (!String.IsNullOrEmpty(search_excercise))
            {
                string keyword = context.Request["keyword"];
                RenderSearchExcercise(keyword);
            }

            string list_excercise = context.Request["list_excercise"];
            if (!String.IsNullOrEmpty(list_excercise))
            {
                string page = context.Request["page"];
                // A missing page converts to 0, and a non-numeric page throws FormatException; the
                // page size is fixed at 8.
                RenderListExcercise(Convert.ToInt32(page), 8);
            }

            string view_excercise = context.Request["view_excercise"];
            if (!String.IsNullOrEmpty(view_excercise))
            {
                string Id = context.Request["Id"];
                RenderExcercise(Id);
            }

            string delete_excercise = context.Request["delete_excercise"];
            if (!String.IsNullOrEmpty(delete_excercise))
            {
                BusinessLayer<EnglishModelDataContext> b = new BusinessLayer<EnglishModelDataContext>();
                b.Delete<eng_excercise>(delete_excercise);
                b.Dispose();
                string page = context.Request["page"];
                RenderListExcercise(Convert.ToInt32(page), 8);
            }

            string lockunlock_excercise = context.Request["lockunlock_excercise"];
            if (!String.IsNullOrEmpty(lockunlock_excercise))
            {
                BusinessLayer<EnglishModelDataContext> b = new BusinessLayer<EnglishModelDataContext>();
                // The "active" column name is passed along with the key so LockUnLock toggles that
                // field on the record.
                b.LockUnLock<eng_excercise>(lockunlock_excercise, "active");
                b.Dispose();
                string page = context.Request["page"];
                RenderListExcercise(Convert.ToInt32(page), 8);
            }

        }
        private void RenderExcercise(Object Id)
        {
            
            var exceciseList = new Dictionary<string, object>();
            object lectureId = null;
           
            BusinessLayer<EnglishModelDataContext> b = new BusinessLayer<EnglishModelDataContext>();
            List<object> values = new List<object>();
            object Excercise = b.Get<eng_excercise>(ecs => ecs.excercise_id.Equals(Id), ecs => new
            {
                ecs.excercise_id,
                ecs.lecture_id,
                ecs.title,
                ecs.description,
                ecs.question,
                ecs.answer,
                ecs.explain,
                ecs.images,
                ecs.files,
                ecs.orderby,
                ecs.active
            });

            if (Excercise != null)
            {
                exceciseList.Add("excercise", Excercise);
                 // lectureId stays null when no exercise matches, yet the lecture array below is
                 // still built and returned.
                 lectureId = b.GetValue(Excercise, "lecture_id");
            }
            // The current exercise's lecture_id, or null, is passed inside a list as RenderArray's
            // fourth argument.
            IList<object> types = b.RenderArray<eng_lecture>("lecture_id", "title", null, new List<object>{lectureId});
            exceciseList.Add("lecture", types);
            b.Dispose();
            b.RenderWrite(exceciseList);

        }
        private void RenderListExcercise(Nullable<int> curentPage, Nullable<int> pageSize)
        {
            var list = new Dictionary<string, object>();
            BusinessLayer<EnglishModelDataContext> b = new BusinessLayer<EnglishModelDataContext>();
            // AsEnumerable makes the counting, paging and projection below run in memory as LINQ
            // to Objects rather than in the query.
            var listExcercise = b.List<eng_excercise>().AsEnumerable();

            Nullable<int> Total = listExcercise.Count();
           
            // Newest first by id; for page 2 with size 8 this skips 8 rows and takes 8. Page 0
            // gives Skip(-8), which LINQ treats as skipping nothing.
            IList<object> Exercise = listExcercise.OrderByDescending(e => e.excercise_id).Skip((curentPage.Value - 1) * pageSize.Value).Take(pageSize.Value).Select(c => new
            {
                c.excercise_id,
                c.lecture_id,
                lecture = c.eng_lecture.title,
                c.title,
                c.answer,
                c.orderby,
                c.active
            }).ToList<object>();

            // Ceiling division: 17 rows at size 8 gives 17 % 8 = 1, so 17 / 8 + 1 = 3 pages; 16
            // rows gives exactly 2, and 0 rows gives 0.
            Nullable<int> totalPage = ((Total % pageSize) == 0) ? (Total / pageSize) : +(Total / pageSize) + 1;
            list.Add("list", Exercise);
            list.Add("totalPage", totalPage);
            b.Dispose();
            b.RenderWrite(list);
        }


        private void RenderSearchExcercise(string keyword)
        {
            // keyword must be non-null because Trim is called on it directly; lowercasing both
            // sides makes the match case-insensitive.
            keyword = keyword.Trim().ToLower();
            var list = new Dictionary<string, object>();
            BusinessLayer<EnglishModelDataContext> b = new BusinessLayer<EnglishModelDataContext>();
            var exercise = b.List<eng_excercise>().AsEnumerable();
            // Matches any exercise whose title contains the keyword; unlike the listing, results
            // are unpaged and unordered.
            IList<object> search = exercise.Where(c => c.title.ToLower().Contains(keyword)).Select(c => new
            {
                c.excercise_id,
                c.lecture_id,
                lecture = c.eng_lecture.title,
                c.title,
                c.answer,
                c.orderby,
                c.active
            }).ToList<object>();
            list.Add("list", search);
            b.Dispose();
            b.RenderWrite(list);
        }

        public System.Web.IHttpHandler GetHttpHandler(System.Web.Routing.RequestContext requestContext)
        {
            // The handler acts as its own route handler, returning this same instance for the
            // routed request.
            return this;
        }
        public bool IsReusable
        {
            get
            {
                // False tells ASP.NET not to reuse this instance for later requests.
                return false;
            }
        }
    }
}
