/*
 * Reads the optional Id route value into the public Id field for the page markup; Id stays 0 when
 * the value is missing or not an integer.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BRARALOR.administrator.advertisements
{
    public partial class advertisements_add : System.Web.UI.Page
    {
        public int Id;
        protected void Page_Load(object sender, EventArgs e)
        {
            Id = 0;
            if (RouteData.Values["Id"] != null) int.TryParse(RouteData.Values["Id"].ToString(), out Id);
        }
    }
}
