/*
 * Handles product administration requests by reading action flags from the request and answering
 * each one that is set. ProcessRequest tests add_product, view_product, search_product,
 * list_product, delete_product and lockunlock_product in that order, each independently, so a
 * request carrying several flags runs all of them and concatenates their output. Every action
 * opens its own BusinessLayer and disposes it when done. Read actions fill a dictionary and hand
 * it to RenderWrite, and delete and lock/unlock re-render the requested list page afterwards with
 * a fixed page size of 8.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VQModel;
using VQData;
using System.Web;
using System.Web.SessionState;
using System.Web.Script.Serialization;
using System.Web.Routing;


namespace BRARALOR.administrator.core.handlers
{
    /// <summary>
    /// Serves as both the route handler and the HTTP handler, since GetHttpHandler returns this
    /// same instance.
    /// </summary>
    public class core_ProductHandler : IHttpHandler, IRouteHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            // The add_product value is the serialized core_product itself, not just a flag.
            string newProduct = context.Request["add_product"];
            if (!string.IsNullOrEmpty(newProduct))
            {
                BusinessLayer<CoreModelDataContext> business = new BusinessLayer<CoreModelDataContext>();
                core_product item = business.Deserialize<core_product>(newProduct);
                // Each array field is flattened to a comma-separated string before saving, so
                // category_array [3,7] is stored as "3,7" and a null array as an empty string.
                // RenderProduct splits these strings back into integers.
                if (item.category_array != null) item.category = string.Join(",", item.category_array); else item.category = string.Empty;
                if (item.tag_array != null) item.tag = string.Join(",", item.tag_array); else item.tag = string.Empty;
                if (item.relation_array != null) item.relation = string.Join(",", item.relation_array); else item.relation = string.Empty;
                business.InsertOrUpdate(item);
                business.Dispose();
                // The plain-text reply can be followed by output from any later action flags
                // present in the same request.
                context.Response.Write("Success");
            }
            string viewProduct = context.Request["view_product"];
            if (!string.IsNullOrEmpty(viewProduct))
            {
                object Id = context.Request["Id"];
                RenderProduct(Id);
            }
            string searchProduct = context.Request["search_product"];
            if (!string.IsNullOrEmpty(searchProduct))
            {
                string keyword = context.Request["keyword"];
                RenderSearchProduct(keyword);
            }
            string listProduct = context.Request["list_product"];
            if (!string.IsNullOrEmpty(listProduct))
            {
                string page = context.Request["page"];
                // The page number comes from Convert.ToInt32, so a non-numeric page parameter
                // throws before anything is rendered.
                RenderListProduct(Convert.ToInt32(page), 8);
            }
            string deleteProduct = context.Request["delete_product"];
            if (!string.IsNullOrEmpty(deleteProduct))
            {
                BusinessLayer<CoreModelDataContext> business = new BusinessLayer<CoreModelDataContext>();
                // The delete_product value itself is passed as the key of the row to remove.
                business.Delete<core_product>(deleteProduct);
                business.Dispose();
                string page = context.Request["page"];
                // The requested page is re-rendered after the delete so the client gets the
                // updated list in the same response.
                RenderListProduct(Convert.ToInt32(page), 8);
            }
            string locklockProduct = context.Request["lockunlock_product"];
            if (!string.IsNullOrEmpty(locklockProduct))
            {
                BusinessLayer<CoreModelDataContext> business = new BusinessLayer<CoreModelDataContext>();
                // Toggles the product's "active" column, using the parameter value as the product
                // key, and then returns the refreshed page below.
                business.LockUnLock<core_product>(locklockProduct, "active");
                business.Dispose();
                string page = context.Request["page"];
                RenderListProduct(Convert.ToInt32(page), 8);
            }
        }
        /// <summary>
        /// Returns one product together with the category and tag choices, marking the ones the
        /// product already uses.
        /// </summary>
        private void RenderProduct(object Id)
        {
            object category = null;
            List<object> array_category = new List<object>();
            List<object> array_tag = new List<object>();
            Dictionary<string, object> result = new Dictionary<string, object>();
            BusinessLayer<CoreModelDataContext> business = new BusinessLayer<CoreModelDataContext>();
            // The Id arrives as an untyped object taken from the request and is matched through
            // Equals against product_id.
            object product = business.Get<core_product>(a => a.product_id.Equals(Id), a => new
            {
                product_id = a.product_id,
                category_id = a.category_id,
                category = a.category,
                tag = a.tag,
                title = a.title,
                description = a.description,
                contents = a.contents,
                images = a.images,
                prices = a.prices,
                discounts = a.discounts,
                createdate = a.createdate,
                publishdate = a.publishdate,
                options = a.options,
                relation = a.relation,
                metadescription = a.metadescription,
                metakeyword = a.metakeyword,
                hit = a.hit,
                orderby = a.orderby,
                ishome = a.ishome,
                ishot = a.ishot,
                isspecial = a.isspecial,
                active = a.active
            });

            // When no product matches, the result has no "product" entry, but the category and tag
            // lists are still built with nothing marked.
            if (product != null)
            {
                result.Add("product", product);
                category = business.GetValue(product, "category_id");
                // Empty pieces are dropped before conversion, so "1,,4" yields [1, 4], while a
                // non-numeric piece throws FormatException.
                Array.ForEach(((object)business.GetValue(product, "category")).ToString().Split(',').Where(s => !string.IsNullOrEmpty(s)).ToArray<string>(), a => array_category.Add(Convert.ToInt32(a)));
                Array.ForEach(((object)business.GetValue(product, "tag")).ToString().Split(',').Where(s => !string.IsNullOrEmpty(s)).ToArray<string>(), a => array_tag.Add(Convert.ToInt32(a)));
            }
            // The dropdown list marks only the single category_id, whereas category_checkbox below
            // marks every id from the category string; both keep only categories whose options
            // equal "product".
            IList<object> category_list = business.RenderArray<core_category>("category_id", "title", "parent", new List<object> { category }, c => c.options.Equals("product"));
            // Tags pass null where categories pass "parent".
            IList<object> tag_list = business.RenderArray<core_tag>("tag_id", "keyword", null, array_tag, t => t.options.Equals("product"));
            IList<object> category_checkbox = business.RenderArray<core_category>("category_id", "title", "parent", array_category, c => c.options.Equals("product"));
            result.Add("category", category_list);
            result.Add("category_checkbox", category_checkbox);
            result.Add("tag_checkbox", tag_list);
            business.Dispose();
            business.RenderWrite(result);
        }
        /// <summary>
        /// Returns one page of products plus the total page count.
        /// </summary>
        private void RenderListProduct(int? curentPage, int? pageSize)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            BusinessLayer<CoreModelDataContext> business = new BusinessLayer<CoreModelDataContext>();
            IQueryable<core_product> product_item = business.List<core_product>();
            // totalpage first holds the row count and is later overwritten with the number of
            // pages.
            int? totalpage = product_item.Count();
            // Pages are 1-based: page 1 skips 0 rows, and page 3 with size 8 skips 16 rows.
            var product = product_item.Skip((curentPage.Value - 1) * pageSize.Value).Take(pageSize.Value)
            .Select(a => new
            {
                product_id = a.product_id,
                category_id = a.category_id,
                category = a.category,
                tag = a.tag,
                title = a.title,
                description = a.description,
                contents = a.contents,
                images = a.images,
                prices = a.prices,
                discounts = a.discounts,
                createdate = a.createdate,
                publishdate = a.publishdate,
                options = a.options,
                relation = a.relation,
                metadescription = a.metadescription,
                metakeyword = a.metakeyword,
                hit = a.hit,
                orderby = a.orderby,
                ishome = a.ishome,
                ishot = a.ishot,
                isspecial = a.isspecial,
                active = a.active
            })
            .ToList<object>();
            // Rounds the division up, so 17 rows at 8 per page give 2 with remainder 1, hence 3
            // pages, while 16 rows give exactly 2 and 0 rows give 0.
            totalpage = (totalpage % pageSize != 0) ? (totalpage / pageSize) + 1 : (totalpage / pageSize);
            result.Add("list", product);
            result.Add("totalPage", totalpage);
            business.Dispose();
            business.RenderWrite(result);
        }
        /// <summary>
        /// Lists every product whose title contains the keyword, ignoring case and without paging;
        /// a null keyword throws at Trim.
        /// </summary>
        private void RenderSearchProduct(string keyword)
        {
            keyword = keyword.Trim().ToLower();
            Dictionary<string, object> result = new Dictionary<string, object>();
            BusinessLayer<CoreModelDataContext> business = new BusinessLayer<CoreModelDataContext>();
            // Both the title and the keyword are lowercased, so the match is case-insensitive.
            IQueryable<core_product> product_item = business.List<core_product>().Where(a => a.title.ToLower().Contains(keyword));
            var product = product_item.Select(a => new
            {
                product_id = a.product_id,
                category_id = a.category_id,
                category = a.category,
                tag = a.tag,
                title = a.title,
                description = a.description,
                contents = a.contents,
                images = a.images,
                prices = a.prices,
                discounts = a.discounts,
                createdate = a.createdate,
                publishdate = a.publishdate,
                options = a.options,
                relation = a.relation,
                metadescription = a.metadescription,
                metakeyword = a.metakeyword,
                hit = a.hit,
                orderby = a.orderby,
                ishome = a.ishome,
                ishot = a.ishot,
                isspecial = a.isspecial,
                active = a.active
            }).ToList<object>();
            result.Add("list", product);
            business.Dispose();
            business.RenderWrite(result);
        }
        public IHttpHandler GetHttpHandler(RequestContext RequestContext)
        {
            return this;
        }
        public bool IsReusable
        {
            // Returning false makes ASP.NET create a new handler for each request instead of
            // reusing this instance.
            get { return false; }
        }
        private JavaScriptSerializer serializer = new JavaScriptSerializer();
    }
}
