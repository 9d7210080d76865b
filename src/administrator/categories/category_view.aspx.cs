/*
 * Applies the admin_core_category module check during Init: no ticket redirects to the login
 * route, and a role lacking the module ends the response with a 401 message. Load then reads the
 * optional Id route value for the view markup.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using VQData;

namespace BRARALOR.administrator.categories
{
    public partial class category_view : System.Web.UI.Page
    {
        /// <summary>
        /// Starts at 0 from its initializer; Load overwrites it only when the route supplies a
        /// value, and TryParse sets 0 on bad input.
        /// </summary>
        public int Id = 0;
        protected void Page_Init(object serder, EventArgs e)
        {
            FormsAuthenticationTicket ticket = Extension.GetTicket();
            if (ticket != null)
            {
                int roleid = 0;
                int.TryParse(ticket.UserData, out roleid);
                string[] lstRoles = BRARALOR.administrator.core.sources.MembershipData.GetModuleByRoleId(roleid);
                if (!lstRoles.Contains("admin_core_category"))
                {
                    Response.Write("<h1><font color=red>401: Access denied, contact <a href=\"mailto:admin@contact.example\">admin@contact.example</a></font></h1>");
                    Response.End();
                }
            }
            else Response.Redirect("/admin/login");
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (RouteData.Values["Id"] != null) int.TryParse(RouteData.Values["Id"].ToString(), out Id);
        }
    }
}
