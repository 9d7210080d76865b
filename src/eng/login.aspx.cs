/*
 * A login page code-behind that only sets the page title to the Vietnamese member-login text.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BRARALOR.eng
{
    public partial class login : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Page.Title = "Đăng nhập thành viên";
        }
    }
}
