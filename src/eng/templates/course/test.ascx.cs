/*
 * Lists the active tests of the course named by the courseId route value. Each entry shows the
 * title, request flag, description and date, with a detail link built from the test id and title.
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
    public partial class test : System.Web.UI.UserControl
    {
        private int Id;
        protected void Page_Load(object sender, EventArgs e)
        {
            Id = 0;
            if (this.Page.RouteData.Values["courseId"] != null) int.TryParse(this.Page.RouteData.Values["courseId"].ToString(), out Id);
            // A missing or non-numeric courseId leaves Id at 0, and the query runs for course 0.
            ViewTest(Id);
        }
        private void ViewTest(int Id)
        {
            UILayer<EnglishModelDataContext> ui = new UILayer<EnglishModelDataContext>();
            /*****test*****/
            var objs = from t in ui.List<eng_test>().Where(t => t.course_id.Equals(Id) && t.active.Equals(true))
                       select new
                       {
                           Id = t.test_id,
                           Title = t.title,
                           isRequest = t.isrequest,
                           description = t.description,
                           Url = Helper.VirtualUrl("client-test-detail", "testId",
                          Convert.ToInt32(t.test_id), "tTitle", Helper.ConvertUnicodeToASCII(t.title)),
                           date = t.date,
                           tested = false,
                       };
            rptTest.DataSource = objs;
            rptTest.DataBind();
            ui.Dispose();
        }
    }
}
