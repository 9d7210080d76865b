/*
 * Serves admin requests for core_category rows, which form a tree through their parent column.
 * ProcessRequest runs every action whose key is present, in the order save, view, list, delete,
 * lock/unlock, each with its own BusinessLayer. Save and delete use the recursive data-layer
 * calls, given the column name parent. The list is built in memory as a depth-first walk from the
 * roots, so children follow their parent with a level giving their depth.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Routing;
using VQData;
using VQModel;

namespace BRARALOR.administrator.core.handlers
{
    /// <summary>
    /// Categories (core_category), a tree by parent: add, view, list, delete, lock/unlock.
    /// </summary>
    public class core_CategoryHandler : IHttpHandler, IRouteHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            #region Save category

            string action_add = context.Request["add_category"];
            if (!string.IsNullOrEmpty(action_add))
            {
                BusinessLayer<CoreModelDataContext> db = new BusinessLayer<CoreModelDataContext>();
                // The category is deserialized first and passed as an entity with the name of its
                // parent column, unlike the other handlers, which hand InsertOrUpdate the raw
                // string.
                core_category vCategory = db.Deserialize<core_category>(action_add);
                db.InsertOrUpdateRecursive(vCategory, "parent");
                db.Dispose();
                context.Response.Write("Success");
            }

            #endregion

            #region View category

            string action_view = context.Request["view_category"];
            if (!string.IsNullOrEmpty(action_view))
            {
                string Id = context.Request["Id"];
                RenderCategory(Id);
            }

            #endregion

            #region List category

            string action_list = context.Request["list_category"];
            if (!string.IsNullOrEmpty(action_list))
            {
                RenderListCategory();
            }

            #endregion

            #region Delete category

            string action_delete = context.Request["delete_category"];
            if (!string.IsNullOrEmpty(action_delete))
            {
                BusinessLayer<CoreModelDataContext> db = new BusinessLayer<CoreModelDataContext>();
                // The raw request value and the column name parent go to DeleteRecursive; the
                // response is the rebuilt tree list.
                db.DeleteRecursive<core_category>(action_delete, "parent");
                db.Dispose();
                RenderListCategory();
            }

            #endregion

            #region Lock/Unlock category

            string action_lockunlock = context.Request["lockunlock_category"];
            if (!string.IsNullOrEmpty(action_lockunlock))
            {
                BusinessLayer<CoreModelDataContext> db = new BusinessLayer<CoreModelDataContext>();
                db.LockUnLock<core_category>(action_lockunlock, "active");
                db.Dispose();
                RenderListCategory();
            }

            #endregion
        }

        private void RenderCategory(object Id)
        {
            // Stays null when no category matches Id, so RenderArray then gets a list holding only
            // null.
            object parent = null;
            Dictionary<string, object> dic = new Dictionary<string, object>();
            BusinessLayer<CoreModelDataContext> db = new BusinessLayer<CoreModelDataContext>();
            var vCategory = db.Get<core_category>(c => c.category_id.Equals(Id), c => new
            {
                category_id = c.category_id,
                parent = c.parent,
                title = c.title,
                options = c.options,
                active = c.active,
                ismenu = c.ismenu,
                ishome = c.ishome,
                orderby = c.orderby,
                metadescription = c.metadescription,
                metakeyword = c.metakeyword
            });
            if (vCategory != null)
            {
                dic.Add("category", vCategory);
                // Reads parent back from the anonymous projection by name, since its type cannot
                // be named here.
                parent = db.GetValue(vCategory, "parent");
            }
            // The parent key is written whether or not the category was found, built from the
            // category_id, title and parent columns of core_category, with the current parent
            // passed in a list.
            dic.Add("parent", db.RenderArray<core_category>("category_id", "title", "parent", new List<object> { parent }));
            db.Dispose();
            db.RenderWrite(dic);
        }

        /// <summary>
        /// Writes {list} as a tree: each root (parent null or 0) followed by its children, with level = depth.
        /// </summary>
        private void RenderListCategory()
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            BusinessLayer<CoreModelDataContext> db = new BusinessLayer<CoreModelDataContext>();
            // All categories are loaded once, by descending orderby, and the context is disposed
            // before the tree is built; Where keeps this order among siblings.
            List<core_category> categories = db.List<core_category>().OrderByDescending(c => c.orderby).ToList();
            db.Dispose();

            List<object> list = new List<object>();
            // Declared null first so the lambda can call itself by name.
            Action<int, int> recursiveList = null;
            recursiveList = (parent, level) =>
            {
                // A null parent counts as 0, so both mark a root. Example: A (id 1, parent null),
                // B (id 2, parent 1) and C (id 3, parent 2) give A at level 0, B at 1 and C at 2,
                // in that order. A category whose parent chain never reaches a root is left out of
                // the list.
                foreach (core_category c in categories.Where(c => (c.parent ?? 0) == parent))
                {
                    list.Add(new
                    {
                        category_id = c.category_id,
                        parent = c.parent,
                        title = c.title,
                        options = c.options,
                        level = level,
                        active = c.active,
                        ismenu = c.ismenu,
                        ishome = c.ishome,
                        orderby = c.orderby,
                        metadescription = c.metadescription,
                        metakeyword = c.metakeyword
                    });
                    recursiveList(c.category_id, level + 1);
                }
            };
            recursiveList(0, 0);

            dic.Add("list", list);
            db.RenderWrite(dic);
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            return this;
        }
    }
}
