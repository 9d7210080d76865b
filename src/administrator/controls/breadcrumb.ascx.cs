/*
 * User control that the backend master loads into its breadcrumb placeholder; its load handler
 * does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
 
namespace BRARALOR.administrator.controls
{
    public partial class breadcrumb : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
