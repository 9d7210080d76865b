/*
 * Fills read-only literals with one user's account and profile details, found by a username taken
 * from the route. The route value is encrypted before it is compared with stored usernames in the
 * core data context. When a user matches, its email is decrypted and its profile is looked up by
 * user id in a second, English data context. Every shown value is HTML-encoded first.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VQData;
using VQModel;

namespace BRARALOR.administrator.english.level
{
    public partial class view : System.Web.UI.Page
    {
        private string username;
        protected void Page_Load(object sender, EventArgs e)
        {
            // With no username in the route, no lookup runs and the literals are left untouched.
            username = string.Empty;
            if (RouteData.Values["username"] != null)
            {
                username = RouteData.Values["username"].ToString();
                UILayer<CoreModelDataContext> _coreLayer = new UILayer<CoreModelDataContext>();
                core_user user = _coreLayer.Get<core_user>(p => p.username.Equals(username.Encrypt(true)));
                if (user != null)
                {
                    ltrUserName.Text = HttpUtility.HtmlEncode(username);
                    ltrEmail.Text = HttpUtility.HtmlEncode(user.email.Decrypt(true));

                    UILayer<EnglishModelDataContext> _engLayer = new UILayer<EnglishModelDataContext>();
                    // A user without a profile still shows username and email; the three profile
                    // literals stay unset.
                    eng_profile _profile = _engLayer.Get<eng_profile>(p => p.user_id.Equals(user.user_id));
                    if (_profile != null)
                    {
                        ltrFullName.Text = HttpUtility.HtmlEncode(_profile.fullname);
                        ltrAddress.Text = HttpUtility.HtmlEncode(_profile.address);
                        ltrPhone.Text = HttpUtility.HtmlEncode(_profile.phone);
                    }
                    _engLayer.Dispose();
                }
                _coreLayer.Dispose();
            }

        }
    }
}
