/*
 * The lecture breadcrumb control; its empty Page_Load leaves all output to its markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BRARALOR.eng.templates.lecture
{
    public partial class breadcrumb : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        { }
    }
}
