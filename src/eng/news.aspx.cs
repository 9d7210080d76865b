/*
 * Shows one active news item chosen by the newsId route value, with a link to its category and up
 * to 15 other active items from the same category. The public field url_fa starts as a fixed site
 * address. When a news id is given, it is replaced by the item's own virtual URL so the markup can
 * use it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VQData;
using VQModel;
using BRARALOR.common;

namespace BRARALOR.eng
{
    public partial class newsdetail : System.Web.UI.Page
    {
        public int newsId;
        public string url_fa;

        protected void Page_Load(object sender, EventArgs e)
        {
            newsId = 0;
            url_fa = "http://www.school.example/";
            // TryParse leaves newsId at 0 on failure, so the fixed address in url_fa is kept and
            // nothing is loaded.
            if (RouteData.Values["newsId"] != null) int.TryParse(RouteData.Values["newsId"].ToString(), out newsId);

            if (newsId > 0)
            {
                // The field is cleared so that the relative URL appended from the record becomes
                // its whole value.
                url_fa = "";
                ViewNewsDetail(newsId);
            }
        }

        private void ViewNewsDetail(int Id)
        {

            var repository = new UILayer<EnglishModelDataContext>();

            // The category title falls back to an empty string, and the item URL is built from the
            // ASCII-converted title and the news id.
            var news = repository.Get<core_new>(n => n.news_id.Equals(Id) && n.active.Equals(true), n => new
                                                                                                   {
                                                                                                       n.news_id,
                                                                                                       n.title,
                                                                                                       n.createdate,
                                                                                                       cId = n.category_id,
                                                                                                       cTitle = n.core_category.title != null ? n.core_category.title : "",
                                                                                                       url = Helper.VirtualUrl("client-news-detail", "Title", Helper.ConvertUnicodeToASCII(n.title), "newsId", n.news_id),
                                                                                                       n.images,
                                                                                                       n.contents
                                                                                                   });

            if (news != null)
            {
                var cId = repository.GetValue(news, "cId");
                var cTitle = repository.GetValue(news, "cTitle");
                // Casting with (string) accepts null, so url_fa stays empty if the projected url
                // is null.
                url_fa += (string) repository.GetValue(news, "url");
                // The category link and the page title are set only when the item has a category
                // id.
                if (cId != null)
                {
                    var url = Helper.VirtualUrl("client-category", "categoryId", cId, "cTitle", Helper.ConvertUnicodeToASCII(cTitle.ToString()));
                    ltrCategory.Text = "<a href=" + url + ">" + cTitle.ToString() + "</a>";
                    Page.Title = repository.GetValue(news, "title").ToString();
                }
            }
            // The item is wrapped in a one-item list for the repeater. This happens even when no
            // item was found, in which case the list holds a single null entry.
            rptNews.DataSource = new List<object>() { news };
            rptNews.DataBind();

            // After AsEnumerable, the filter runs in memory and compares each category_id with the
            // boxed cId of the shown item. The second OrderByDescending re-sorts the whole
            // sequence, so items end in descending news_id order before Take(15) keeps the first
            // 15.
            var lstslides = repository.List<core_new>().AsEnumerable().Where(n => n.active.Equals(true) && n.news_id != Id && n.category_id.HasValue && n.category_id.Equals(repository.GetValue(news, "cId"))).OrderByDescending(n => n.publishdate).OrderByDescending(n => n.news_id).Skip(0).Take(15).Select(
                    n => new
                    {
                        id = n.news_id,
                        title = n.title,
                        url = Helper.VirtualUrl("client-news-detail", "Title", Helper.ConvertUnicodeToASCII(n.title), "newsId", n.news_id),
                        images = (!string.IsNullOrEmpty(n.images)) ? n.images : "/eng/img/no_image_80.png",
                        btext = n.createdate
                    }).ToList();

            rptRelate.DataSource = lstslides;
            rptRelate.DataBind();

            // The repository stays open until both repeaters are bound.
            repository.Dispose();
        }
    }
}
