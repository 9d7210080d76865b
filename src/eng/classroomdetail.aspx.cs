/*
 * Lists active classrooms in rptClassroom, ordered by orderby and then by newest createdate, and
 * builds matching option tags for ltrOption.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VQData;
using VQModel;

namespace BRARALOR.eng
{
    public partial class classroomdetail : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            ClassroomList();
        }

        void ClassroomList()
        {
            UILayer<EnglishModelDataContext> ui = new UILayer<EnglishModelDataContext>();
            // query is deferred, so the DataBind and the foreach each run it against the data
            // layer; ui is disposed only after both have run.
            var query = ui.List<eng_classroom>().Where(c => c.active.Equals(true))
                .OrderByDescending(c => c.orderby).ThenByDescending(c => c.createdate)
                .Select(c => new
                {
                    id = c.classroom_id,
                    title = c.title,
                    code = c.code,
                    createdate = c.createdate,
                    enddate = c.enddate,
                    contents = c.contents

                });
            rptClassroom.DataSource = query;
            rptClassroom.DataBind();
            string options = string.Empty;
            foreach (var item in query)
            {
                // Each classroom's id becomes the option value and its title becomes the
                // HTML-encoded option text.
                object value = ui.GetValue(item, "id");
                object text = ui.GetValue(item, "title");
                options += "<option value=" + value + ">" + HttpUtility.HtmlEncode(Convert.ToString(text)) + "</option>";
            }
            ltrOption.Text = options;
            ui.Dispose();

            this.Page.Title = "Khóa học tiếng anh Offline";
        }
    }
}
