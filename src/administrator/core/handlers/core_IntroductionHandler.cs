/*
 * Serves admin requests for introduction records and picks its actions by which request fields are
 * non-empty: add, view, list, search, delete and lock/unlock. Each action opens its own
 * BusinessLayer over CoreModelDataContext and queries or changes core_introduction rows. Results
 * are gathered in a dictionary and handed to RenderWrite. The list, delete and lock actions share
 * RenderListIntroduction with a fixed page size of 8, so the two changing actions answer with the
 * page the caller was on. The class also serves as its own route handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.Linq.SqlClient;
using System.Web.Security;
using System.Web.Routing;
using VQData;
using VQModel;
using System.Web.Script.Serialization;
using BRARALOR.administrator;

namespace BRARALOR.administrator.core.handlers
{
    public class core_IntroductionHandler : IHttpHandler, IRouteHandler
    {
        private JavaScriptSerializer serializer = new JavaScriptSerializer();

        /// <summary>
        /// The checks are separate ifs, not else-ifs, so a request that carries several action
        /// fields runs every matching action in the order written.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            #region add_introduction
            string add_introduction = context.Request["add_introduction"];
            if (!string.IsNullOrEmpty(add_introduction))
            {
                var bl = new BusinessLayer<CoreModelDataContext>();
                // The add_introduction value itself is passed as the record data, and the returned
                // entity is not used afterwards.
                core_introduction introduction = bl.InsertOrUpdate<core_introduction>(add_introduction);
                bl.Dispose();
                // A fixed confirmation text is written once InsertOrUpdate returns.
                context.Response.Write("Thực thi thành công !");
            }
            #endregion

            #region view_introduction
            string view_introduction = context.Request["view_introduction"];
            if (!string.IsNullOrEmpty(view_introduction))
            {
                // Id stays a string here and is compared against introduction_id inside
                // RenderIntroduction.
                string Id = context.Request["Id"];
                RenderIntroduction(Id);
            }
            #endregion

            #region list_introduction
            string list_introduction = context.Request["list_introduction"];
            if (!string.IsNullOrEmpty(list_introduction))
            {
                string page = context.Request["page"];
                // Convert.ToInt32 turns a missing page into 0 and throws on non-numeric text.
                // RenderListIntroduction counts pages from 1.
                RenderListIntroduction(Convert.ToInt32(page), 8);
            }
            #endregion

            #region search_introduction
            string search_introduction = context.Request["search_introduction"];
            if (!string.IsNullOrEmpty(search_introduction))
            {
                string keyword = context.Request["keyword"];
                RenderSearchIntroduction(keyword);
            }
            #endregion

            #region delete_introduction
            string delete_introduction = context.Request["delete_introduction"];
            if (!string.IsNullOrEmpty(delete_introduction))
            {
                BusinessLayer<CoreModelDataContext> blDelete = new BusinessLayer<CoreModelDataContext>();
                // Delete runs before the list is rendered, so the page is built after the removal.
                // The list is built through its own BusinessLayer, not blDelete.
                blDelete.Delete<core_introduction>(delete_introduction);
                string page = context.Request["page"];
                RenderListIntroduction(Convert.ToInt32(page), 8);
                blDelete.Dispose();
            }
            #endregion

            #region lockunlock_introduction
            string lockunlock_introduction = context.Request["lockunlock_introduction"];
            if (!string.IsNullOrEmpty(lockunlock_introduction))
            {
                BusinessLayer<CoreModelDataContext> blLock = new BusinessLayer<CoreModelDataContext>();
                // "active" is the field name given to LockUnLock for this record key. The caller's
                // page is then rendered again.
                blLock.LockUnLock<core_introduction>(lockunlock_introduction, "active");
                string page = context.Request["page"];
                RenderListIntroduction(Convert.ToInt32(page), 8);
                blLock.Dispose();
            }
            #endregion
        }

        /// <summary>
        /// RenderIntroduction
        /// </summary>
        private void RenderIntroduction(object Id)
        {
            // category_id stays null when no introduction matches or the match has no category. It
            // is then passed as the only entry of the list given to RenderArray.
            object category_id = null;
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            BusinessLayer<CoreModelDataContext> blView = new BusinessLayer<CoreModelDataContext>();

            object introduction = blView.Get<core_introduction>(a => a.introduction_id.Equals(Id),
                    a => new
                    {
                        a.introduction_id,
                        a.category_id,
                        a.title,
                        a.contents,
                        a.date,
                        a.metakeyword,
                        a.metadescription,
                        a.hit,
                        a.orderby,
                        a.ishome,
                        a.active
                    });
            if (introduction != null)
            {
                dictionary.Add("introduction", introduction);
                // GetValue reads the category_id member from the anonymous projection that Get
                // returned.
                if (blView.GetValue(introduction, "category_id") != null)
                    category_id = blView.GetValue(introduction, "category_id");
            }

            //render category
            IList<object> category = blView.RenderArray<core_category>("category_id", "title", "parent", new List<object> { category_id });
            // The category array is added in every case, whether or not an introduction was found.
            dictionary.Add("category", category);

            blView.RenderWrite(dictionary);
            blView.Dispose();
        }

        /// <summary>
        /// RenderListIntroduction
        /// </summary>
        private void RenderListIntroduction(int? curentPage, int? pageSize)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();

            var blList = new BusinessLayer<CoreModelDataContext>();
            var query = blList.List<core_introduction>();
            //Tổng số bản ghi
            int? totalResult = query.Count();
            // Count runs on the unpaged query first. Pages start at 1: page 3 with size 8 skips 16
            // rows and takes rows 17 to 24.
            var pagingQuery = query.Skip((curentPage.Value - 1) * pageSize.Value).Take(pageSize.Value);

            //Danh sách
            IList<object> list = pagingQuery.Select(a =>
                new
                {
                    a.introduction_id,
                    a.category_id,
                    a.title,
                    a.contents,
                    a.date,
                    a.metakeyword,
                    a.metadescription,
                    a.hit,
                    a.orderby,
                    a.ishome,
                    a.active
                }).ToList<object>();

            //Tổng số trang
            int? totalPage = (totalResult % pageSize == 0 || !totalResult.HasValue) ? totalResult / pageSize : totalResult / pageSize + 1;

            // totalPage rounds up. With 17 records at 8 per page, 17 % 8 = 1, so the result is 17
            // / 8 + 1 = 3. 16 records give exactly 2, and 0 records give 0.
            dictionary.Add("list", list);
            dictionary.Add("totalPage", totalPage);
            blList.RenderWrite(dictionary);
            blList.Dispose();
        }

        /// <summary>
        /// RenderSearchIntroduction
        /// </summary>
        private void RenderSearchIntroduction(string keyword)
        {
            // The keyword and each title are both lower-cased, so the match is a case-insensitive
            // substring test on the title only.
            keyword = keyword.Trim().ToLower();

            Dictionary<string, object> dictionary = new Dictionary<string, object>();

            var blSearch = new BusinessLayer<CoreModelDataContext>();
            var query = blSearch.List<core_introduction>();

            // No Skip or Take is applied, so every match is returned, and no totalPage entry is
            // added.
            var pagingQuery = query.Where(a => a.title.ToLower().Contains(keyword));

            //Danh sách
            IList<object> list = pagingQuery.Select(a =>
                new
                {
                    a.introduction_id,
                    a.category_id,
                    a.title,
                    a.contents,
                    a.date,
                    a.metakeyword,
                    a.metadescription,
                    a.hit,
                    a.orderby,
                    a.ishome,
                    a.active
                }).ToList<object>();

            dictionary.Add("list", list);
            blSearch.RenderWrite(dictionary);
            blSearch.Dispose();
        }

        /// <summary>
        /// Routing gets back this same instance, not a new handler for each request.
        /// </summary>
        public IHttpHandler GetHttpHandler(RequestContext RequestContext)
        {
            return this;
        }

        /// <summary>
        /// Returning false tells ASP.NET not to reuse this instance for another request.
        /// </summary>
        public bool IsReusable { get { return false; } }
    }
}
