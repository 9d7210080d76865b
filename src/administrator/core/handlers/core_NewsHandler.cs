/*
 * Handles admin news requests by checking several request keys in turn: add_news saves a JSON news
 * item, view_news returns one item with its category and tag options, search_news returns title
 * matches, list_news returns one page, and delete_news and lockunlock_news act on an item and then
 * return a page. Each action opens its own BusinessLayer over CoreModelDataContext and disposes it
 * when done. Rendering goes through the business layer's RenderWrite, which gets a dictionary of
 * named results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using VQData;
using VQModel;
using System.Web.Routing;
namespace BRARALOR.administrator.core.handlers
{
    /// <summary>
    /// Serves both as the route handler and as the HTTP handler that GetHttpHandler returns.
    /// </summary>
    public class core_NewsHandler : IHttpHandler, IRouteHandler
    {
        private JavaScriptSerializer serializer = new JavaScriptSerializer();
        public void ProcessRequest(HttpContext context)
        {
            // The add_news value is the whole item as JSON, deserialized into core_new.
            var add_news = context.Request["add_news"];
            if(string.IsNullOrEmpty(add_news)==false)
            {
                var business= new BusinessLayer<CoreModelDataContext>();
                var model = business.Deserialize<core_new>(add_news);
                // The array fields are flattened into comma-separated strings for storage; for
                // example, a category_array of [3,7] becomes "3,7". A missing array becomes an
                // empty string rather than null.
                if(model.category_array!=null)
                model.category = string.Join(",",model.category_array);
                else  model.category= string.Empty;
                if (model.tag_array!=null)
                model.tag = string.Join(",",model.tag_array);
                else  model.tag= string.Empty;
                if (model.relation_array!=null)
                model.relation = string.Join(",",model.relation_array);
                else   model.relation= string.Empty;
                business.InsertOrUpdate(model);
                business.Dispose();
                context.Response.Write("Success");
            }
           
           
           
            ////view_news
            var dholder_view_news = context.Request["view_news"];
            // These checks are separate ifs rather than else-ifs, so a request carrying several
            // keys runs each matching action in this order and writes each output in turn.
            if (!string.IsNullOrEmpty(dholder_view_news))
            {
                string Id = context.Request["Id"];
                this.RenderNews(Id);
            }

            ////search_news
            var data_search = context.Request["search_news"];
            if (!string.IsNullOrEmpty(data_search))
            {
                string keyword = context.Request["keyword"];
                this.RenderSearchNews(keyword);
            }

            ////list_news
            var data_list = context.Request["list_news"];
            if (!string.IsNullOrEmpty(data_list))
            {
                string page = context.Request["page"];
                // Pages are 1-based and the page size is fixed at 8 here and in the delete and
                // lock branches.
                this.RenderListNews(Convert.ToInt32(page), 8);
            }
            ////delete_news
            var delete_news = context.Request["delete_news"];
            if (!string.IsNullOrEmpty(delete_news))
            {
                var business = new BusinessLayer<CoreModelDataContext>();
                // The delete_news value itself is the key handed to Delete; the current page is
                // then re-rendered so the client gets the refreshed list.
                business.Delete<core_new>(delete_news);
                business.Dispose();
                string page = context.Request["page"];
                this.RenderListNews(Convert.ToInt32(page), 8);
            }
            ////lockunlock_news
            var lockunlock_news = context.Request["lockunlock_news"];
            if (!string.IsNullOrEmpty(lockunlock_news))
            {
                var business = new BusinessLayer<CoreModelDataContext>();
                // Passes the item key together with the field name "active" to LockUnLock, then
                // re-renders the same page as delete does.
                business.LockUnLock<core_new>(lockunlock_news, "active");
                business.Dispose();
                string page = context.Request["page"];
                this.RenderListNews(Convert.ToInt32(page), 8);
            }
           
        }
        #region "Function"
        /// <summary>
        /// Loads one item by news_id and turns its stored comma lists back into integer ids so the
        /// category and tag options can be rendered with those ids selected. If no item matches,
        /// category_id stays null and both id lists stay empty, but the option lists are still
        /// rendered.
        /// </summary>
        private void RenderNews(object Id)
        {
            var data = new Dictionary<string, object>();
            object category_id = null;
            var array_category = new List<object>();
            var array_tag = new List<object>();
            var business = new BusinessLayer<CoreModelDataContext>();
            var news = business.Get<core_new>(a => a.news_id.Equals(Id),a=> new {
                 a.news_id,
                 a.category_id,
                 a.category,
                 a.tag,
                 a.title,
                 a.description,
                 a.contents,
                 a.author,
                 a.metakeyword,
                 a.metadescription,
                 a.images,
                 a.files,
                 a.createdate,
                 a.publishdate,
                 a.options,
                 a.relation,
                 a.hit,
                 a.orderby,
                 a.ishot,
                 a.isspecial,
                 a.ishome,
                 a.active
            });
            if (news != null)
            {
                data.Add("news",news);
                category_id =  business.GetValue(news, "category_id");
                // Empty entries are dropped after splitting, so "3,7," or an empty string yields
                // only valid pieces; for example, "3,7," gives [3,7]. Each piece must parse as an
                // integer or Convert.ToInt32 throws.
                var array_string_category = ((string)business.GetValue(news, "category")).ToString().Split(new char[] { ',' }).Where(s => !string.IsNullOrEmpty(s)).ToArray();
                Array.ForEach<string>(array_string_category, a => array_category.Add(Convert.ToInt32(a)));

                var array_string_tag = ((string)business.GetValue(news, "tag")).ToString().Split(new char[] { ',' }).Where(s => !string.IsNullOrEmpty(s)).ToArray();
                Array.ForEach<string>(array_string_tag, a => array_tag.Add(Convert.ToInt32(a)));
            }
           
           


            ////Render Category
            var category = business.RenderArray<core_category>("category_id", "title", "parent", new List<object> { category_id },c => c.options.Equals("news"));
            var category_checkbox = business.RenderArray<core_category>("category_id", "title", "parent", array_category , c => c.options.Equals("news"));

            ////Render Tag
            var tag_checkbox = business.RenderArray<core_tag>("tag_id", "keyword", null,array_tag, t => t.options.Equals("news"));

            data.Add("category",category);
            data.Add("category_checkbox",category_checkbox);
           
            data.Add("tag_checkbox",tag_checkbox);
            business.Dispose();
            business.RenderWrite(data);
        }

        

        /// <summary>
        /// Counts all items, then orders by news_id descending and skips (page - 1) * size rows.
        /// For example, page 3 with size 8 skips 16 and takes 8.
        /// </summary>
        private void RenderListNews(int? curentPage, int? pageSize)
        {
            var data = new Dictionary<string, object>();
            var business = new BusinessLayer<CoreModelDataContext>();
            var datasource = business.List<core_new>();
            var count = datasource.Count();
            var query_string = datasource.OrderByDescending(c=>c.news_id).Skip((curentPage.Value - 1) * pageSize.Value).Take(pageSize.Value);
            var list = query_string.Select(a=> new {
                 a.news_id,
                 a.category_id,
                 a.category,
                 a.tag,
                 a.title,
                 a.description,
                 a.contents,
                 a.author,
                 a.metakeyword,
                 a.metadescription,
                 a.images,
                 a.files,
                 a.createdate,
                 a.publishdate,
                 a.options,
                 a.relation,
                 a.hit,
                 a.orderby,
                 a.ishot,
                 a.isspecial,
                 a.ishome,
                 a.active
            }).ToList<object>();

            // This is ceiling division done by hand: with 17 items and a size of 8, 17 % 8 is 1,
            // so the result is 17 / 8 + 1 = 3 pages. With 0 items it is 0 pages. The result is an
            // int? because pageSize is nullable.
            var total = count % pageSize == 0 ? (count / pageSize) : (count / pageSize) + 1;
            data.Add("list", list);
            data.Add("totalPage", total);
            business.Dispose();
            business.RenderWrite(data);
        }

        /// <summary>
        /// Matches by title only, case-insensitively, after trimming and lowercasing the keyword.
        /// It returns every match without paging and adds no totalPage entry.
        /// </summary>
        private void RenderSearchNews(string keyword)
        {
            var data = new Dictionary<string, object>();
            var business = new BusinessLayer<CoreModelDataContext>();
            var datasource = business.List<core_new>();
            keyword = keyword.Trim().ToLower();
            var query_string = datasource.Where(a=>a.title.ToLower().Contains(keyword));
            var list = query_string.Select(a => new
            {
                a.news_id,
                a.category_id,
                a.category,
                a.tag,
                a.title,
                a.description,
                a.contents,
                a.author,
                a.metakeyword,
                a.metadescription,
                a.images,
                a.files,
                a.createdate,
                a.publishdate,
                a.options,
                a.relation,
                a.hit,
                a.orderby,
                a.ishot,
                a.isspecial,
                a.ishome,
                a.active
            }).ToList<object>();
            data.Add("list", list);
            business.Dispose();
            business.RenderWrite(data);
        }
        #endregion
       
        public IHttpHandler GetHttpHandler(RequestContext RequestContext)
        {
            return this;
        }
        /// <summary>
        /// Returning false tells ASP.NET not to reuse one instance across requests.
        /// </summary>
        public bool IsReusable
        {
            get { return false; }
        }
    }
}
