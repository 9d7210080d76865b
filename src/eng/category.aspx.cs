/*
 * Shows one category page. Page_Load reads categoryId from the route, and ViewCategory loads that
 * active category and sets the title and meta tags. It binds the category's active news, newest
 * first, to rptListNews and active advertisements to rptAdvertisement. Nothing is bound when the
 * id is missing, is not a positive number, or names no active category.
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
    public partial class category : Page
    {
        int cId;

        protected void Page_Load(object sender, EventArgs e)
        {
            cId = 0;

            // TryParse leaves cId at 0 for a non-numeric value, so the cId > 0 check skips
            // rendering.
            if (RouteData.Values["categoryId"] != null)
                int.TryParse(RouteData.Values["categoryId"].ToString(), out cId);

            if (cId > 0)
                ViewCategory(cId);
        }

        void ViewCategory(int Id)
        {
            UILayer<CoreModelDataContext> ui = new UILayer<CoreModelDataContext>();
            core_category c = ui.Get<core_category>(o => o.active.Equals(true) && o.category_id.Equals(Id));
            if (c != null)
            {
                object cTitle = Helper.VirtualUrl("client-category", "cTitle", Helper.ConvertUnicodeToASCII(c.title),
                                                                        "categoryId", c.category_id);

                // The title is encoded here because the Literal writes its text unchanged.
                ltrTitle.Text = HttpUtility.HtmlEncode(c.title);

                this.Page.Title = c.title;
                this.Page.MetaDescription = c.metadescription;
                this.Page.MetaKeywords = c.metakeyword;

                // AsEnumerable runs the filter, sort and projection in memory, which lets each row
                // call Helper.VirtualUrl and ConvertUnicodeToASCII to build its detail link. News
                // without an image gets the placeholder path.
                var query = ui.List<core_new>().AsEnumerable()
                    .Where(n => n.active.Equals(true) && n.category_id.Equals(Id))
                    .OrderByDescending(n => n.publishdate)
                    .Select(n => new
                    {
                        Id = n.news_id,
                        Title = n.title,
                        Image = !string.IsNullOrEmpty(n.images) ? n.images : "/eng/img/no_image.png",
                        CreateDate = n.createdate,
                        NewDetailUrl = Helper.VirtualUrl("client-news-detail",
                                                        "Title", Helper.ConvertUnicodeToASCII(n.title),
                                                        "newsId", n.news_id),
                        Description = n.description
                    });
                rptListNews.DataSource = query;
                rptListNews.DataBind();

                // Ads are ordered by orderby, highest first; an empty width or height falls back
                // to 100%.
                var advertisement = ui.List<core_advertisement>().AsEnumerable()
                            .Where(a => a.active.Equals(true))
                            .OrderByDescending(a => a.orderby)
                            .Select(a => new
                                        {
                                            Url = a.url,
                                            Image = a.images,
                                            Width = string.IsNullOrEmpty(a.width) ? "100%" : a.width,
                                            Height = string.IsNullOrEmpty(a.height) ? "100%" : a.height
                                        });

                rptAdvertisement.DataSource = advertisement;
                rptAdvertisement.DataBind();

            }
        }
    }
}
