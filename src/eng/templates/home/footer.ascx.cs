/*
 * Fills the footer control. It binds the nine active lectures with the highest lecture_id to a
 * repeater, then shows the configured info_company text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using VQData;
using VQModel;
using BRARALOR.common;

namespace BRARALOR.eng.templates.home
{
    public partial class footer : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            ViewLecture();
            var _config = new administrator.core.sources.ConfigData();
            var _dic = _config.GetConfigToDic();
            ltrInfoCompany.Text = _dic["info_company"];
        }

        private void ViewLecture()
        {
            var layer = new UILayer<EnglishModelDataContext>();
            // AsEnumerable makes the filter, sort and Take run in memory. The Select is lazy and
            // only runs when DataBind enumerates it, so Dispose must stay after DataBind. A
            // lecture with a non-empty code is marked "member", otherwise "free". Its URL is built
            // from its course title, table title, id and own title.
            var _list = layer.List<eng_lecture>().AsEnumerable().Where(l => l.active.Equals(true)).OrderByDescending(l => l.lecture_id).Take(9)
                        .Select(l => new
                        {
                            LectureID = l.lecture_id,
                            Title = l.title,
                            Hit = l.hit,
                            Images = !string.IsNullOrEmpty(l.images) ? l.images : "/eng/img/no_image_80.png",
                            Createdate = l.createdate,
                            url = Helper.VirtualUrl(
                                                    "client-lecture-detail",
                                                    "cTitle", Helper.ConvertUnicodeToASCII(l.eng_table.eng_course.title),
                                                    "tTitle", Helper.ConvertUnicodeToASCII(l.eng_table.title),
                                                    "lectureId", l.lecture_id,
                                                    "lTitle", Helper.ConvertUnicodeToASCII(l.title)
                                                    ),
                            Type = !string.IsNullOrEmpty(l.code)  ? "member" : "free",
                        });
            rptLecture.DataSource = _list;
            rptLecture.DataBind();
            layer.Dispose();
        }
    }
}
