/*
 * Lists every active teacher in a repeater, ordered by orderby. Each entry gets a default avatar
 * when none is set, a detail-page link built from the teacher id, and a description whose newlines
 * become break tags. The page title is then set to a fixed string.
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
    public partial class teachers : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            UILayer<EnglishModelDataContext> ui = new UILayer<EnglishModelDataContext>();
            var objs = from t in ui.List<eng_teacher>().AsEnumerable()
                       where t.active.Equals(true)
                       orderby t.@orderby
                       select new
                       {
                           // A null description becomes an empty string, so Replace is only called
                           // on real text.
                           Id = t.id,
                           Fullname = t.fullname,
                           Technique = t.technique,
                           Avatar = !string.IsNullOrEmpty(t.avatar) ? t.avatar : "/eng/img/no_image_80.png",
                           Url = Helper.VirtualUrl("client-teacher-detail", "teacherId", t.id),
                           Description = t.description != null ? t.description.Replace("\n", "</br>") : string.Empty
                       };
            // The query is deferred and runs during DataBind, which comes before the layer is
            // disposed.
            rptTeach.DataSource = objs;
            rptTeach.DataBind();
            ui.Dispose();
            /*****META TITLE*****/
            this.Page.Title = "Đội ngũ giáo viên";
        }
    }
}
