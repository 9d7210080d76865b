/*
 * Exposes the optional Id route value as a public field for the markup; Id stays 0 when missing or
 * not numeric.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BRARALOR.administrator.contact
{
    public partial class contact_view : System.Web.UI.Page
    {
        /// <summary>
        /// Its initializer gives 0 when the route has no Id, and TryParse also writes 0 on invalid
        /// text.
        /// </summary>
        public int Id = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (RouteData.Values["Id"] != null) int.TryParse(RouteData.Values["Id"].ToString(), out Id);
        }
    }
}
