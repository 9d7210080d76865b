/*
 * Lists every active teacher in a repeater. Empty avatars are replaced with the placeholder image,
 * and forechief is always empty.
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
    public partial class top : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            var layer = new UILayer<EnglishModelDataContext>();
            // This projection is lazy and only runs inside DataBind, so the layer must be disposed
            // after binding, not before.
            var lst = layer.List<eng_teacher>().AsEnumerable().Where(t => t.active.Equals(true))
                        .Select(t => new {
                            id = t.id,
                            fullname = t.fullname,
                            technique = t.technique,
                            avatar = !string.IsNullOrEmpty(t.avatar) ? t.avatar : "/eng/img/no_image_80.png",
                            forechief = "",
                            des = t.description,
                        });
            rptTeach.DataSource = lst;
            rptTeach.DataBind();
            layer.Dispose();
        }
    }
}
