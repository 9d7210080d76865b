/*
 * Code-behind with an empty load handler; the FAQ listing is produced by the page markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using VQData;

namespace BRARALOR.administrator.core.faq
{
    public partial class faq_list : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
