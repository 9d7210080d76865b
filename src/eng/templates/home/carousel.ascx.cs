/*
 * Code-behind for a user control whose Page_Load does nothing, so its markup renders as declared.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BRARALOR.eng.templates.home
{
    public partial class carousel : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
