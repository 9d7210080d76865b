/*
 * Fills the course breadcrumb and the page's title, keywords and description from the course named
 * by the courseId route value. Nothing is set when that value is missing, non-numeric, not
 * positive, or matches no course.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VQData;
using VQModel;

namespace BRARALOR.eng.templates.course
{
    public partial class breadcrumb : System.Web.UI.UserControl
    {
        private int Id;
        protected void Page_Load(object sender, EventArgs e)
        {
            Id = 0;
            if (this.Page.RouteData.Values["courseId"] != null) int.TryParse(this.Page.RouteData.Values["courseId"].ToString(), out Id);
            if (Id > 0)
            {
                UILayer<EnglishModelDataContext> ui = new UILayer<EnglishModelDataContext>();
                eng_course obj = ui.Get<eng_course>(c => c.course_id.Equals(Id));
                if (obj != null)
                {
                    ltrTitle.Text = obj.title;
                    // Both literals show the title. The meta keywords are the title alone, and the
                    // meta description is the course description.
                    ltrUrl.Text = obj.title;

                    this.Page.Title = obj.title;
                    this.Page.MetaKeywords = obj.title;
                    this.Page.MetaDescription = obj.description;
                }
                ui.Dispose();
            }
        }
    }
}
