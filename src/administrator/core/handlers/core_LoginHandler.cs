/*
 * Checks an admin's username and password against core_user and, on a match, issues the auth
 * cookie; a logout flag ends the session instead. The login and logout checks are independent, so
 * a request carrying both flags logs in and then logs out.
 */
using System;
using System.Web;
using System.Web.Routing;
using VQData;
using VQModel;

namespace BRARALOR.administrator.core.handlers
{
    /// <summary>
    /// Admin log in / log out. The ticket carries the plain username and the role id.
    /// </summary>
    public class core_LoginHandler : IHttpHandler, IRouteHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            #region Login

            string login = context.Request["login"];
            // Any non-empty login value starts the attempt; the value itself is never read.
            if (!string.IsNullOrEmpty(login))
            {
                string username = context.Request["username"];
                string password = context.Request["password"];
                // Both inputs go through the same Encrypt call as the stored columns, because the
                // query compares encrypted strings and never decrypts rows.
                string eUsername = username.Encrypt(true);
                string ePassword = password.Encrypt(true);
                BusinessLayer<CoreModelDataContext> db = new BusinessLayer<CoreModelDataContext>();
                // A row matches only if it is an active admin, so a wrong password, a non-admin or
                // an inactive user all get null and the same Error reply.
                core_user vUser = db.Get<core_user>(u => u.username.Equals(eUsername) && u.password.Equals(ePassword) && u.isadmin.Equals(true) && u.active.Equals(true));
                db.Dispose();
                if (vUser != null)
                {
                    Extension.SetAuthCookie(username, Convert.ToString(vUser.role_id), false);
                    // The reply is the plain word Success or Error, which the calling page reads.
                    context.Response.Write("Success");
                }
                else
                {
                    context.Response.Write("Error");
                }
            }

            #endregion

            #region Logout

            string logout = context.Request["logout"];
            if (!string.IsNullOrEmpty(logout))
            {
                Extension.Logout();
            }

            #endregion
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            return this;
        }
    }
}
