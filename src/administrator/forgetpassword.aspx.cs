/*
 * Page code-behind whose load handler is empty, so loading this page runs no server-side code
 * here.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using VQData;
using VQModel;

namespace BRARALOR.administrator
{
    public partial class forgetpassword : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
