/*
 * Page code-behind whose load handler is empty, so loading the page runs no code here.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BRARALOR.administrator.english.schedule
{
    public partial class schedule_view : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
