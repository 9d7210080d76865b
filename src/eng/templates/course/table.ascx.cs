/*
 * Lists the top-level tables (those with no parent) of the course named by the courseId route
 * value, ordered by orderby. Each table is shown with an image, its level and a link to its table
 * page. Two static helpers map an item number to a box style with an animation delay and to an
 * icon.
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
    public partial class table : System.Web.UI.UserControl
    {
        private int Id;
        protected void Page_Load(object sender, EventArgs e)
        {
            Id = 0;
            if (this.Page.RouteData.Values["courseId"] != null) int.TryParse(this.Page.RouteData.Values["courseId"].ToString(), out Id);
            // A missing or non-numeric courseId leaves Id at 0, and the query runs for course 0.
            ViewTable(Id);
        }
        private void ViewTable(int Id)
        {
            UILayer<EnglishModelDataContext> ui = new UILayer<EnglishModelDataContext>();
            /*****lecture_table*****/
            var objs = from t in ui.List<eng_table>().AsEnumerable().Where(t => t.parent.Equals(null)
           && t.course_id.Equals(Id))
                           orderby t.@orderby
                           select new
                           {
                               Id = t.table_id,
                               Title = t.title,
                               Images = !string.IsNullOrEmpty(t.images) ? t.images : "/eng/img/no_image_80.png",
                               Level = t.level,
                               Url = Helper.VirtualUrl("client-table-detail",
                           "cTitle", Helper.ConvertUnicodeToASCII(t.eng_course.title),
                           "tableId", t.table_id, "tTitle", Helper.ConvertUnicodeToASCII(t.title))
                           };
            rptTable.DataSource = objs;
            rptTable.DataBind();
            ui.Dispose();
        }
        /// <summary>
        /// Later tests override earlier ones, and that includes the id == 0 case. So 0 ends as info
        /// with delay 10 because 0 % 4 is 0, 6 and 9 give danger with delay 16, and 7 gives success
        /// with delay 12.
        /// </summary>
        public static string Css(int id)
        {
            string item = "mind-box mind-box-success animated bounceInUp animation-delay-10";
            if (id == 0) item = "mind-box mind-box-info animated bounceInUp animation-delay-10";
            if (id % 1 == 0) item = "mind-box mind-box-success animated bounceInUp animation-delay-12";
            if (id % 2 == 0) item = "mind-box mind-box-warning animated bounceInUp animation-delay-14";
            if (id % 3 == 0) item = "mind-box mind-box-danger animated bounceInUp animation-delay-16";
            if (id % 4 == 0) item = "mind-box mind-box-info animated bounceInUp animation-delay-10";
            return item;
        }
        /// <summary>
        /// Same override order as Css: 6 gives cogs, 8 gives code, 2 gives coffee and 5 gives the
        /// download icon.
        /// </summary>
        public static string Icon(int id)
        {
            string item = "fa fa-cloud-download";
            if (id % 1 == 0) item = "fa fa-cloud-download";
            if (id % 2 == 0) item = "fa fa-coffee";
            if (id % 3 == 0) item = "fa fa-cogs";
            if (id % 4 == 0) item = "fa fa-code";
            return item;
        }
    }
}
