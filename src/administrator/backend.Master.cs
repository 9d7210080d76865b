/*
 * Guards pages that use this master. During Init it requires a forms ticket whose name matches an
 * admin user, then shows that name and builds the menu from the modules of the user's role; a
 * missing ticket redirects to the login route and a non-admin to the home route. During Load it
 * adds the breadcrumb user control to the breadcrumb_control placeholder.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using VQData;
using VQModel;

namespace BRARALOR.administrator
{
    public partial class backend : System.Web.UI.MasterPage
    {
        protected void Page_Init(object serder, EventArgs e)
        {
            FormsAuthenticationTicket ticket = Extension.GetTicket();
            if (ticket != null)
            {
                BusinessLayer<CoreModelDataContext> db = new BusinessLayer<CoreModelDataContext>();
                // Usernames are stored encrypted, so the ticket's plain name is encrypted before
                // the comparison, and isadmin must also be true.
                core_user vUser = db.Get<core_user>(u => u.username.Equals(ticket.Name.Encrypt(true)) && u.isadmin.Equals(true));
                if (vUser != null)
                {
                    ltrUserName.Text = ticket.Name;
                    int roleid = 0;
                    // UserData carries the role id; a missing or non-numeric value leaves roleid
                    // at 0.
                    int.TryParse(ticket.UserData, out roleid);
                    string[] lstRoles = BRARALOR.administrator.core.sources.MembershipData.GetModuleByRoleId(roleid);
                    ltrMenu.Text = common.ReadXML.MenuAdmin(lstRoles);
                }
                else
                {
                    Response.Redirect("/trang-chu");
                    Response.End();
                }
            }
            else Response.Redirect("/admin/login");
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Control cControl = LoadControl("~/administrator/controls/breadcrumb.ascx");
            PlaceHolder mControl = this.FindControl("breadcrumb_control") as PlaceHolder;
            mControl.Controls.Add(cControl);
        }
    }
}
