/*
 * Serves several kinds of request from one endpoint, choosing the work by which request keys are
 * non-empty: "master", "login", "logout" and the form key "forgetpassword". The branches are
 * checked one after another and are not exclusive, so a single request carrying several keys runs
 * each matching branch. The master branch builds a nested dictionary of menu data and hands it to
 * RenderWrite: active menu courses, fixed offline links, news and introduction categories with
 * their children, a contact link, and the signed-in username and email. The login branch validates
 * credentials, sets the auth cookie and writes "Success" or "Error". The forgot-password branch
 * finds a user by encrypted email and mails the stored password with a login link, using SMTP
 * settings read from configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VQData;
using VQModel;
using BRARALOR.administrator.core.sources;
using BRARALOR.common;
using BRARALOR.eng.code;
using System.Linq.Expressions;

namespace BRARALOR.eng.handlers
{
    /// <summary>
    /// Implements both interfaces so the route table can hand requests straight to this class.
    /// </summary>
    public class masterHandler : System.Web.IHttpHandler,
        System.Web.Routing.IRouteHandler
    {
        /// <summary>
        /// Each region tests its own key independently, so the response may contain output from
        /// more than one branch.
        /// </summary>
        public void ProcessRequest(System.Web.HttpContext context)
        {
            #region Master
            string master = context.Request["master"];
            if (!string.IsNullOrEmpty(master))
            {

                Dictionary<string, object> data = new Dictionary<string, object>();
                List<Dictionary<string, object>> courses = new List<Dictionary<string, object>>();

                #region course
                // This English-data layer is used for the course list and again below for the
                // core_user lookup.
                var layer = new UILayer<EnglishModelDataContext>();
                var c_courses = layer.List<eng_course>()
                    .Where(c => c.active.Equals(true) && c.ismenu.Equals(true));
                foreach (var l in c_courses)
                {
                    var course = new Dictionary<string, object>();
                    // The course title is passed as an ASCII-converted cTitle route value next to
                    // its id when the detail URL is built.
                    string url = Helper.VirtualUrl("client-course-detail", "courseId", l.course_id, "cTitle", Helper.ConvertUnicodeToASCII(l.title));
                    string title = l.title;
                    course.Add("url", url);
                    course.Add("title", title);
                    courses.Add(course);
                }
                #endregion

                #region offline
                List<Dictionary<string, object>> offlines = new List<Dictionary<string, object>>();
                var activity = new Dictionary<string, object>();
                activity.Add("url", Helper.VirtualUrl("client-classroom"));
                activity.Add("title", "Khai giảng");
                offlines.Add(activity);

                var timetable = new Dictionary<string, object>();
                timetable.Add("url", Helper.VirtualUrl("client-schedule"));
                timetable.Add("title", "Thời khóa biểu");
                offlines.Add(timetable);

                var intro = new Dictionary<string, object>();
                intro.Add("url", Helper.VirtualUrl("client-teacher"));
                intro.Add("title", "Giáo viên");
                offlines.Add(intro);

                // Built with the same url/title shape as the offline entries but never added to
                // offlines; it is sent on its own under the "contact" key.
                var rs = new Dictionary<string, object>();
                rs.Add("url", Helper.VirtualUrl("client-contact"));
                rs.Add("title", "Liên hệ");
                #endregion

                #region news

                var cl = new UILayer<CoreModelDataContext>();
                // AsEnumerable makes the following operators run in memory, so Helper calls can
                // appear in Select. The whole chain is deferred: nothing is read until the data is
                // enumerated. Each parent category then runs its own catSub query over cl.
                var news = cl.List<core_category>()
                    .AsEnumerable()
                    .Where(c => !c.parent.HasValue
                                && c.active.Equals(true) && c.options.Trim().Equals("news") && c.ismenu.Equals(true))
                    .OrderByDescending(c => c.orderby)
                    .Select(c => new
                    {
                        catId = c.category_id,
                        catTitle = c.title,
                        catUrl = Helper.VirtualUrl("client-category-introduction", "categoryId", c.category_id, "cTitle", Helper.ConvertUnicodeToASCII(c.title)),
                        catSub =
                            cl.List<core_category>()
                                .AsEnumerable()
                                .Where(s => s.parent.Equals(c.category_id) && s.active.Equals(true) && s.options.Equals("news") && s.ismenu.Equals(true))
                                .OrderByDescending(s => s.orderby)
                                .Select(s => new
                                {
                                    subId = s.category_id,
                                    subTitle = s.title,
                                    subUrl = Helper.VirtualUrl("client-category", "categoryId", s.category_id, "cTitle", Helper.ConvertUnicodeToASCII(s.title))
                                })
                    });


                // Follows the same pattern as news, but the children are core_introduction rows
                // linked by category_id rather than sub-categories.
                var introduction = cl.List<core_category>()
                    .AsEnumerable()
                    .Where(c => !c.parent.HasValue
                                && c.active.Equals(true) && c.options.Equals("introduction") && c.ismenu.Equals(true))
                    .OrderByDescending(c => c.orderby)
                    .Select(c => new
                    {
                        catId = c.category_id,
                        catTitle = c.title,
                        catUrl = Helper.VirtualUrl("client-category-introduction", "categoryId", c.category_id, "cTitle", Helper.ConvertUnicodeToASCII(c.title)),
                        catSub =
                            cl.List<core_introduction>()
                                .AsEnumerable()
                                .Where(s => s.category_id.Equals(c.category_id) && s.active.Equals(true) && c.ismenu.Equals(true))
                                .OrderByDescending(s => s.orderby)
                                .Select(s => new
                                {
                                    subId = s.introduction_id,
                                    subTitle = s.title,
                                    subUrl = Helper.VirtualUrl("client-introduction", "introductionId", s.introduction_id, "iTitle", Helper.ConvertUnicodeToASCII(s.title))
                                })
                    });

                #endregion

                #region user

                // Stays empty for anonymous requests, so "username" is always present while
                // "email" is added only when a matching user is found.
                string username = string.Empty;
                var ticket = Extension.GetTicket();
                if (ticket != null)
                {
                    username = ticket.Name;
                    // Usernames are stored encrypted, so the ticket name is encrypted with the
                    // same flag before comparing. The email is decrypted for output.
                    var user = layer.Get<core_user>(u => u.username.Equals(Extension.Encrypt(username, true)));
                    if (user != null)
                    {
                        data.Add("email", Extension.Decrypt(user.email, true));
                    }
                }

                #endregion

                data.Add("course", courses);
                data.Add("offline", offlines);
                data.Add("news", news);
                data.Add("introduction", introduction);
                data.Add("contact", rs);
                data.Add("username", username);
                layer.Dispose();
                layer.RenderWrite(data);
                // news and introduction are deferred queries over cl, so cl has to stay undisposed
                // until they have been enumerated. That cannot happen before data is passed to
                // RenderWrite, which is why cl is disposed only after that call.
                cl.Dispose();
            }
            #endregion

            #region login

            string login = context.Request["login"];
            if (!string.IsNullOrEmpty(login))
            {
                var username = context.Request["username"];
                var password = context.Request["password"];
                var remember = context.Request["remember"];
                // Both fields are required. If either is missing or empty, "Error" is written
                // without calling ValidateUser.
                if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password))
                {
                    if (EnglishData.ValidateUser(username, password))
                    {
                        // Any non-empty remember value, even "0" or "false", makes the third
                        // argument true.
                        Extension.SetAuthCookie(username, string.Empty, !string.IsNullOrEmpty(remember));
                        context.Response.Write("Success");
                    }
                    else
                    {
                        context.Response.Write("Error");
                    }
                }
                else
                {
                    context.Response.Write("Error");
                }
            }
            #endregion

            #region logout

            // Logout writes nothing to the response, so the caller gets an empty body.
            string logout = context.Request["logout"];
            if (!string.IsNullOrEmpty(logout))
            {
                Extension.Logout();
            }

            #endregion

            #region email

            // This branch reads only posted form fields, while the other branches use Request,
            // which also searches the query string and cookies.
            string fpwd = context.Request.Form["forgetpassword"];
            if (!string.IsNullOrEmpty(fpwd))
            {
                var email = context.Request.Form["email"];
                // Emails are stored encrypted, so the lookup compares encrypted forms. The address
                // is decrypted again below for sending.
                email = Extension.Encrypt(email, true);
                var l = new BusinessLayer<CoreModelDataContext>();
                var u = l.Get<core_user>(c => c.email.Equals(email));
                if (u != null)
                {
                    // GetLeftPart(UriPartial.Authority) keeps the scheme, host and any non-default
                    // port and drops the path and query, so the link points at the login path on
                    // the current site.
                    var h1 =
                        System.Web.HttpContext.Current.Request.Url.GetLeftPart(UriPartial.Authority) + "/dang-nhap";
                    var encrypt_email = Extension.Decrypt(email, true);
                    var decrypt_password = Extension.Decrypt(u.password, true);
                    var subject = "Mật khẩu quản trị";
                    var content = "Mat khau dang nhap: <b>" + decrypt_password + "</b></br> ";
                    content += "Link dang nhap: <a href=" + h1 + ">Dang nhap</a>";
                    var to = new string[] { encrypt_email };
                    var configD = new ConfigData();
                    var config = configD.GetConfigToDic();
                    var host = config["webmail_smtpserver"];
                    // Convert.ToInt32 throws when the configured port is not numeric; a null value
                    // becomes 0.
                    var port = Convert.ToInt32(config["webmail_smtport"]);
                    var from = config["webmail_username"];
                    var password = config["webmail_password"];
                    BRARALOR.administrator.common.Helper.SendEmail(host, port, from, password, subject, content, to);
                    context.Response.Write("Success");
                }
                else
                {
                    // "NotFound" is the reply when no user has that email, so the caller can tell
                    // an unknown address apart from a sent mail.
                    context.Response.Write("NotFound");
                }
                l.Dispose();
            }
            #endregion
        }

        /// <summary>
        /// Returning false tells ASP.NET not to reuse this instance for other requests.
        /// </summary>
        public bool IsReusable
        {
            get { return false; }
        }

        /// <summary>
        /// The same object serves as both route handler and request handler.
        /// </summary>
        public System.Web.IHttpHandler GetHttpHandler(System.Web.Routing.RequestContext requestContext)
        {
            return this;
        }
    }
}
