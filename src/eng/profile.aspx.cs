/*
 * The member profile page stores the authentication ticket's name in the thread-static user field
 * and shows it in the title. Without a ticket, it redirects to the login route.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BRARALOR.administrator.core.sources;

namespace BRARALOR.eng
{
    public partial class profile : System.Web.UI.Page
    {
        [ThreadStatic]
        public static string user;
        protected void Page_Load(object sender, EventArgs e)
        {
            // The field is reset first because a ThreadStatic value lingers from earlier requests
            // on the same thread.
            user = string.Empty;
            var ticket = VQData.Extension.GetTicket();
            if (ticket != null)
            {
                user = ticket.Name;
                Page.Title = "Trang thành viên " + user;
            }
            else
            {
                // The overload without the endResponse flag ends the response here.
                Response.Redirect("/dang-nhap");
            }
        }
    }
}
