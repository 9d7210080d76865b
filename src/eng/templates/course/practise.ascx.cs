/*
 * Lists the practices of the course named by the courseId route value, each with a detail link
 * built from the course title, practice id and practice title. Two static helpers pick a box style
 * and an icon from an item number.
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

namespace BRARALOR.eng.templates.course
{
    public partial class practise : System.Web.UI.UserControl
    {
        private int Id;
        protected void Page_Load(object sender, EventArgs e)
        {
            Id = 0;
            if (this.Page.RouteData.Values["courseId"] != null) int.TryParse(this.Page.RouteData.Values["courseId"].ToString(), out Id);
            // There is no positive-id check here: a missing or non-numeric courseId leaves Id at
            // 0, and the query asks for the practices of course 0.
            ViewPractise(Id);
        }
        private void ViewPractise(int Id)
        {
            UILayer<EnglishModelDataContext> ui = new UILayer<EnglishModelDataContext>();
            /*****practise*****/
            var objs = from p in ui.List<eng_practice>().Where(p => p.course_id.Equals(Id))
                       select new
                       {
                           Id = p.practice_id,
                           Title = p.title,
                           Url = Helper.VirtualUrl("client-practise-detail",
                           "cTitle", Helper.ConvertUnicodeToASCII(p.eng_course.title),
                           "practiseId", Convert.ToInt32(p.practice_id), "pTitle", Helper.ConvertUnicodeToASCII(p.title)),
                           description = p.description
                       };
            rptPractise.DataSource = objs;
            rptPractise.DataBind();
            ui.Dispose();
        }
        /// <summary>
        /// Each later test overrides the earlier ones, so the result comes from the last divisor
        /// among 1 to 4 that divides id. For example, 6 gives warning (divisible by 3 but not 4), 8
        /// gives danger and 5 gives success.
        /// </summary>
        public static string Css(int id)
        {
            string item = "icon-box icon-box-inverse";
            if (id % 1 == 0) item = "icon-box icon-box-success";
            if (id % 2 == 0) item = "icon-box icon-box-info";
            if (id % 3 == 0) item = "icon-box icon-box-warning";
            if (id % 4 == 0) item = "icon-box icon-box-danger";
            return item;
        }
        /// <summary>
        /// Uses the same override order as Css: 4 gives trophy, 9 gives star, 2 gives suitcase and
        /// 7 gives eye.
        /// </summary>
        public static string Icon(int id)
        {
            string item = "fa fa-cloud-download";
            if (id % 1 == 0) item = "fa fa-eye";
            if (id % 2 == 0) item = "fa fa-suitcase";
            if (id % 3 == 0) item = "fa fa-star";
            if (id % 4 == 0) item = "fa fa-trophy";
            return item;
        }
    }
}
