/*
 * Builds the home page body. Page_Load binds featured courses, one hot news item and news grouped
 * by category, in that order. Each bind method opens its own data layer and builds a lazy
 * projection. It binds that projection and disposes the layer only afterwards, because the query
 * runs during DataBind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BRARALOR.common;

using VQModel;
using VQData;

namespace BRARALOR.eng.templates.home
{
    public partial class main : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        { BindCourse(); BindHot(); BindCateNews(); }

        private void BindHot()
        {
            UILayer<EnglishModelDataContext> layer = new UILayer<EnglishModelDataContext>();

            // The second OrderByDescending becomes the main sort, so items are ordered by news_id.
            // LINQ to Objects sorts stably, so publishdate only breaks ties. Take(1) keeps one
            // item that is active, hot, special and on the home page. An item with no category_id
            // gets an empty category URL and name.
            var lst = layer.List<core_new>().AsEnumerable().OrderByDescending(n => n.publishdate).OrderByDescending(n => n.news_id).Where(n => n.active.Equals(true) && n.ishot.Equals(true) && n.isspecial.Equals(true) && n.ishome.Equals(true)).Take(1).Select(n => new
            {
                newsID = n.news_id,
                title = n.title,
                description = n.description,
                images = ((n.images != string.Empty && n.images != null) ? n.images : "/eng/img/no_image.png"),
                Url = n.category_id == null ? "" : Helper.VirtualUrl("client-category", "categoryId", n.category_id, "cTitle", Helper.ConvertUnicodeToASCII(n.core_category.title)),
                Category = n.category_id == null ? "" : n.core_category.title,
                detailUrl = Helper.VirtualUrl("client-news-detail", "Title", Helper.ConvertUnicodeToASCII(n.title), "newsId", n.news_id),
                PublishDate = n.publishdate,
            });

            this.rptHot.DataSource = lst;
            rptHot.DataBind();
            layer.Dispose();
        }

        /// <summary>
        /// Takes up to three active home categories whose trimmed options equal "news", highest
        /// orderby first. Each category carries up to five of its active home news items, newest
        /// news_id first.
        /// </summary>
        private void BindCateNews()
        {
            var data = default(IEnumerable<object>);

            // The using block disposes the layer only after both repeaters are bound. That order
            // matters because data is a lazy query that each DataBind enumerates again.
            using (UILayer<CoreModelDataContext> layer = new UILayer<CoreModelDataContext>())
            {
                data = (from cate in layer.List<core_category>().AsEnumerable().Where(c => c.options.Trim().Equals("news")).Where(c => c.active.Equals(true)).Where(c => c.ishome.Equals(true)).OrderByDescending(c => c.@orderby).Skip(0).Take(3)
                       select new
                       {
                           // Alias is always the empty string.
                           CategoryId = cate.category_id,
                           Title = cate.title,
                           Alias = "",
                           News = (from n in layer.List<core_new>().AsEnumerable().Where(n => n.category_id.Equals(cate.category_id)).Where(n => n.active.Equals(true)).Where(n => n.ishome.Equals(true)).OrderByDescending(n => n.news_id).Skip(0).Take(5)
                                   select new
                                   {
                                       // A missing or empty image falls back to the 80-pixel
                                       // placeholder.
                                       Id = n.news_id,
                                       Title = n.title,
                                       Images = !string.IsNullOrEmpty(n.images) ? n.images : "/eng/img/no_image_80.png",
                                       Date = n.createdate,
                                       Description = n.description,
                                       Url = Helper.VirtualUrl(
                                                                "client-news-detail",
                                                                "Title", Helper.ConvertUnicodeToASCII(n.title),
                                                                "newsId", n.news_id
                                                             ),
                                   }
                                  )
                       }
                      );

                rptCate.DataSource = data;
                rptCate.DataBind();

                rptCateNews.DataSource = data;
                rptCateNews.DataBind();
            }
        }

        private void BindCourse()
        {
            var layer = new UILayer<EnglishModelDataContext>();

            // Skip(0).Take(4) applies after the sort, so at most four active home courses appear,
            // highest orderby first.
            var lst = layer.List<eng_course>().AsEnumerable().Where(c => c.active.Equals(true) && c.ishome.Equals(true)).OrderByDescending(c => c.orderby).Select(c => new
            {
                CourseID = c.course_id,
                Title = c.title,
                Description = c.description,
                Images = !string.IsNullOrEmpty(c.images) ? c.images : "/eng/img/no_image_80.png",
                Url = Helper.VirtualUrl("client-course-detail", "cTitle", Helper.ConvertUnicodeToASCII(c.title), "courseId", c.course_id),
            }).Skip(0).Take(4);

            rptCourse.DataSource = lst;
            rptCourse.DataBind();

            layer.Dispose();
        }
    }
}
