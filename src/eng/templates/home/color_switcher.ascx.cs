/*
 * Code-behind for a user control with an empty Page_Load; only its markup produces output.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BRARALOR.eng.templates.home
{
    public partial class color_switcher : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
