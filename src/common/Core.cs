/*
 * Builds HTML fragments from active core_category rows and writes JSON responses.
 * ListRecursiveCategory walks down from the root categories to make a nested list of links.
 * TreeReverceCategory walks up from one category to its root to make a breadcrumb trail.
 * RenderWrite writes any object to the current response as JSON. Both builders open their own
 * UILayer, run one query per category they visit, HTML-encode titles, and dispose the layer before
 * returning the string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Caching;
using VQData;
using VQModel;

namespace BRARALOR.common
{
    public class Core
    {
        /// <summary>
        /// Renders nested ul/li links for active categories, starting from parent 0 and recursing
        /// into each item's children; when type is given, every level is filtered by options. The
        /// counter i counts items emitted across all levels, not depth. With deep = 2 and roots A
        /// (child A1) and B, the output holds A and then A1, and B is skipped because i already
        /// equals 2.
        /// </summary>
        public static string ListRecursiveCategory(object type, int? deep, string css)
        {
            string html = string.Empty;

            string stype = string.IsNullOrEmpty(css) ? string.Empty : " class=" + css;
            UILayer<CoreModelDataContext> ui = new UILayer<CoreModelDataContext>();
            IQueryable<core_category> query = ui.List<core_category>()
                .Where(c => c.parent.Equals(0) && c.active.Equals(true));

            if (type != null)
            {
                query = query.Where(c => c.options.Equals(type));
            }
            Action<IQueryable<core_category>> Recursive = null;
            int i = 0;
            Recursive = (t) =>
            {
                // Count() runs its own query, so a category with no children adds no ul.
                if (t.Count() > 0)
                {
                    html += "<ul " + stype + ">";
                    foreach (core_category item in t)
                    {
                        if (deep != null && deep.Equals(i))
                        {
                            break;
                        }

                        html += "<li><a href=" + item.category_id + ">" + HttpUtility.HtmlEncode(item.title) + "</a>";
                        // The captured query variable is reused for the children query; the
                        // foreach over t keeps enumerating the sequence it already started.
                        query = ui.List<core_category>()
                            .Where(o => o.parent.Equals(item.category_id) && o.active.Equals(true));

                        if (type != null)
                        {
                            query = query.Where(c => c.options.Equals(type));
                        }
                        i++;
                        Recursive(query);
                    }
                    html += "</li></ul>";

                }
            };
            Recursive(query);

            ui.Dispose();
            return html;
        }


        /// <summary>
        /// Nếu trang hiện tại là child trang chi tiết (vi du: childPage=2/childNews=1/.....)
        /// thì chúng ta sẽ chuyển sang parentPage để lấy ra cấp cha (một giá trị kiểu string)
        /// </summary>
        public static string TreeReverceCategory(object type, object Id, string url, string prefix, string css)
        {

            string html = string.Empty;
            string css_custom = string.IsNullOrEmpty(css) ? string.Empty : "class=" + css;
            UILayer<CoreModelDataContext> ui = new UILayer<CoreModelDataContext>();
            Dictionary<object, object> dic = new Dictionary<object, object>();
            Dictionary<object, object> dicTempt = new Dictionary<object, object>();
            Action<core_category> Reserve = null;
            // Reserve records the category's id and title, then loads its parent by id with the
            // same active and type filters and recurses. The walk ends when no matching parent is
            // found, as for parent 0.
            Reserve = (o) =>
            {
                if (o != null)
                {
                    object id = o.category_id, name = o.title;
                    object parentValue = o.parent;
                    if (!dic.Keys.Contains(id))
                        dic.Add(id, name);

                    core_category child = null;
                    if (type != null)
                        child = ui.Get<core_category>(c => c.category_id.Equals(parentValue) && c.active.Equals(true) && c.options.Equals(type));
                    else
                        child = ui.Get<core_category>(c => c.category_id.Equals(parentValue) && c.active.Equals(true));

                    Reserve(child);
                }

            };

            core_category entity = null;
            if (type != null)
                entity = ui.Get<core_category>(c => c.category_id.Equals(Id) && c.active.Equals(true) && c.options.Equals(type));
            else
                entity = ui.Get<core_category>(c => c.category_id.Equals(Id) && c.active.Equals(true));
            if (entity != null)
                Reserve(entity);


            // The chain is collected child first, so it is reversed to put the root first. Id 7
            // with parent 3 gives the link for 3, then prefix, then the link for 7.
            foreach (var item in dic.Reverse())
            {
                dicTempt.Add(item.Key, item.Value);
            }
            foreach (var item in dicTempt)
            {
                // Keys are unique, so only the final pair equals Last() and it gets no trailing
                // prefix.
                if (item.Equals(dicTempt.Last()))
                {
                    html = html + "<a href=" + url + item.Key + " " + css_custom + ">" + HttpUtility.HtmlEncode(Convert.ToString(item.Value)) + "</a>";
                }
                else
                {
                    html = html + "<a href=" + url + item.Key + " " + css_custom + ">" + HttpUtility.HtmlEncode(Convert.ToString(item.Value)) + "</a>" + prefix;
                }
            }
            ui.Dispose();
            return html;
        }

        /// <summary>
        /// Serializes obj with JavaScriptSerializer and writes it to the current response as
        /// application/json, without ending the response.
        /// </summary>
        public static void RenderWrite(object obj)
        {
            HttpContext contextCurrent = HttpContext.Current;
            System.Web.Script.Serialization.JavaScriptSerializer ser = new System.Web.Script.Serialization.JavaScriptSerializer();
            string result = ser.Serialize(obj);
            contextCurrent.Response.ContentType = "application/json";
            contextCurrent.Response.Write(result);
        }
    }
}
