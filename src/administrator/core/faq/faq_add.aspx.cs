/*
 * Reads the optional Id route value into a public field for the form markup; Id is reset to 0
 * first and stays 0 when absent or invalid.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using VQData;

namespace BRARALOR.administrator.core.faq
{
    public partial class faq_add : System.Web.UI.Page
    {
        public int Id;
        protected void Page_Load(object sender, EventArgs e)
        {
            Id = 0;
            if (RouteData.Values["Id"] != null) int.TryParse(RouteData.Values["Id"].ToString(), out Id);
        }
    }
}
