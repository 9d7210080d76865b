/*
 * Runs the admin back end's jobs end to end against a running site: each test posts to module
 * handlers and reads their answers. JavaScriptSerializer turns JSON answers into dictionaries and
 * object arrays, which Obj, Rows and Row pick apart. Most tests hand a module to Crud, which adds,
 * finds, views, edits, renders, calls the test's more callback, then toggles and deletes the row;
 * more often nests a Crud for a child module. Member, Category and Question make fixtures through
 * the same handlers. Smtp catches the mail the site sends. Names carry the suffix u, so each
 * test's lookups find its own rows.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using Tests.Support;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The admin back end's jobs (A01-A24), logged in as the schema's admin, sending what the admin pages' script sends.
    /// </summary>
    [Collection("site")]
    public class AdminJobTests
    {
        /// <summary>
        /// Handler paths are relative to the site's address. Success and Done are the two success
        /// answers; which one a handler gives is fixed per handler, so each test passes the one its
        /// module uses.
        /// </summary>
        private const string Login = "admin/login/handler", Membership = "admin/membership/handler", Categories = "admin/category/handler",
            Tags = "admin/tag/handler", Lectures = "admin/english/lecture/handler", Questions = "admin/english/question/handler",
            Codes = "admin/english/code/handler", Tests = "admin/english/test/handler", Courses = "admin/english/course/handler",
            Success = "Success", Done = "Thực thi thành công !";
        /// <summary>
        /// Decodes JSON objects as Dictionary&lt;string, object&gt;, arrays as object[] and small
        /// integers as int, which is what the casts in Obj, Rows, Category and the tests rely on.
        /// </summary>
        private static readonly JavaScriptSerializer Json = new JavaScriptSerializer();
        private readonly Site site;
        /// <summary>
        /// The first eight hex digits of a new GUID, such as "3f2a9c1b". xUnit builds a new
        /// instance for each test, so every test gets its own suffix.
        /// </summary>
        private readonly string u = Guid.NewGuid().ToString("N").Substring(0, 8);

        public AdminJobTests(Site site)
        {
            this.site = site;
        }

        #region Helpers

        /// <summary>
        /// Throws InvalidCastException when the answer is not a JSON object, for example a bare
        /// array or a plain text answer such as "Error".
        /// </summary>
        private static Dictionary<string, object> Obj(string json)
        {
            return (Dictionary<string, object>)Json.DeserializeObject(json);
        }

        private static IEnumerable<Dictionary<string, object>> Rows(object list)
        {
            // Each element must be a JSON object. A null list reaches Cast as null and throws
            // rather than giving an empty sequence.
            return ((object[])list).Cast<Dictionary<string, object>>();
        }

        /// <summary>
        /// The row of a list answer ({list} or a bare array) whose field, tags stripped, equals value; null if none.
        /// </summary>
        private static Dictionary<string, object> Row(string json, string field, object value)
        {
            object answer = Json.DeserializeObject(json);
            // A list can come wrapped as {"list": [...]} or as a bare array; a wrapper without a
            // list key throws KeyNotFoundException.
            object list = answer is Dictionary<string, object> ? ((Dictionary<string, object>)answer)["list"] : answer;
            // Both sides are compared as strings, so an int id 5 matches "5". Tags are stripped,
            // so "<b>news x</b>" matches "news x", but entities such as &#10137; stay, which is
            // why A15 expects them in titles. A row without the field throws.
            return Rows(list).FirstOrDefault(r => Regex.Replace(Convert.ToString(r[field]), "<[^>]*>", "") == Convert.ToString(value));
        }

        private static bool Checked(object options, object id)
        {
            // options is the array of {id, check} entries a view answer gives for a select box or
            // checkbox list. check must be the boolean true; a string "true" or the number 1 does
            // not count.
            return Rows(options).Any(o => Convert.ToString(o["id"]) == Convert.ToString(id) && true.Equals(o["check"]));
        }

        private static Dictionary<string, object> View(Browser b, string h, string name, string id)
        {
            // Sends view_<name>=1 with the row's Id. The answer holds the row under the module's
            // name, next to option lists such as "category" or "tag_checkbox".
            return Obj(b.Post(h, "view_" + name, "1", "Id", id));
        }

        private static Dictionary<string, object> Item(Browser b, string h, string name, string id)
        {
            object item;
            // Gives null when the view answer has no key named after the module, which is how the
            // tests tell that a row is gone.
            return View(b, h, name, id).TryGetValue(name, out item) ? (Dictionary<string, object>)item : null;
        }

        /// <summary>
        /// The admin script's round on one module: add_X answers ok, the row is in the list (or in what find answers),
        /// view_X gives it back, add_X with the viewed item edited saves the edit, the pages render, then more(id),
        /// lockunlock_X toggles active and delete_X removes it.
        /// </summary>
        private static void Crud(Browser b, string h, string name, string key, string field, Dictionary<string, object> item, string ok,
            string pages = null, bool viewPage = true, bool lockable = true, string[] find = null, Action<string> more = null)
        {
            // The first add must answer exactly ok. The callers pass 0 in the id field, so this
            // inserts a row.
            Assert.Equal(ok, b.Post(h, "add_" + name, Json.Serialize(item)));
            // Unless find supplies another request, only page 1 of list_<name> is searched. A new
            // row shown on a later page would not be found, and the test would fail here.
            Dictionary<string, object> row = Row(b.Post(h, find ?? new[] { "list_" + name, "1", "page", "1" }), field, item[field]);
            Assert.NotNull(row);
            // key and field can differ: A23 finds a teacher by fullname but reads its id from
            // "id". The id is kept as a string for the later requests.
            string id = Convert.ToString(row[key]);
            Dictionary<string, object> edit = Item(b, h, name, id);
            Assert.Equal(item[field], edit[field]);
            // Fields that the view answer leaves out are copied from the item, so the second add_X
            // carries everything the first one did.
            foreach (var pair in item) if (!edit.ContainsKey(pair.Key)) edit[pair.Key] = pair.Value;
            // edit keeps the id the view gave, and the check after the save reads that same id
            // back, so add_X must update the row in place, not insert a new one.
            edit[field] = item[field] + " edited";
            Assert.Equal(ok, b.Post(h, "add_" + name, Json.Serialize(edit)));
            Assert.Equal(item[field] + " edited", Item(b, h, name, id)[field]);
            // Each page must mention the handler path. Where viewPage is false, the list page is
            // fetched a second time in place of the view page.
            if (pages != null)
                foreach (string url in new[] { pages, pages + "/add", pages + "/edit/" + id, viewPage ? pages + "/view/" + id : pages })
                    Assert.Contains("/" + h, b.Get(url));
            // Runs after the edit and before the lock and delete, so the callback sees the row
            // with its " edited" field. A21 relies on this when it expects the course's edited
            // title.
            if (more != null) more(id);
            // Callers whose module has no active toggle pass lockable: false (A21's practice,
            // A24's code); the check below reads edit["active"], which throws if that key is
            // absent.
            if (lockable)
            {
                Assert.Contains("\"list\"", b.Post(h, "lockunlock_" + name, id, "page", "1"));
                // The active value after lockunlock must differ from the one the edit saved. Both
                // sides compare as booleans, so a missing or null value counts as false.
                Assert.NotEqual(true.Equals(edit["active"]), true.Equals(Item(b, h, name, id)["active"]));
            }
            Assert.Contains("\"list\"", b.Post(h, "delete_" + name, id, "page", "1"));
            // After delete_X answers with a list, view_X must no longer hold the row.
            Assert.Null(Item(b, h, name, id));
        }

        private static Dictionary<string, object> Fields(params object[] pairs)
        {
            var item = new Dictionary<string, object>();
            // Arguments go in as alternating key and value. An odd count throws
            // IndexOutOfRangeException, and a repeated key keeps its last value.
            for (int i = 0; i < pairs.Length; i += 2) item[(string)pairs[i]] = pairs[i + 1];
            return item;
        }

        /// <summary>
        /// A member made through the membership handler (role 1, or a new role holding modules), logged in through
        /// the admin log-in handler (isadmin) or the public one.
        /// </summary>
        private Browser Member(Browser admin, string name, string modules, bool isadmin)
        {
            // Without modules, the member gets the fixed role id 1. With modules, a new role named
            // after the member is made and used instead.
            object role = 1;
            if (modules != null)
            {
                // The comma-separated modules become module_array: "admin_core_faq" gives one
                // module, and "a,b" gives two.
                Assert.Equal(Success, admin.Post(Membership, "add_role", Json.Serialize(new { role_id = 0, name, module_array = modules.Split(',') })));
                // The role's id comes back only by finding its name in list_role, so role names
                // must be unique, which u keeps them.
                role = Row(admin.Post(Membership, "list_role", "1"), "name", name)["role_id"];
            }
            // The password is "pw-" followed by the name; A02 checks for that exact text in the
            // mailed reminder.
            Assert.Equal(Success, admin.Post(Membership, "add_user", Json.Serialize(new { user_id = 0, username = name, password = "pw-" + name,
                email = name + "@mail.example", role_id = role, startdate = "01/01/2026", isadmin, active = true })));
            Browser b = site.Browser();
            // Admin members log in through the admin log-in handler, and others through
            // eng/master/handler; both must answer Success.
            Assert.Equal(Success, b.Post(isadmin ? Login : "eng/master/handler", "login", "1", "username", name, "password", "pw-" + name));
            return b;
        }

        private static int Category(Browser admin, string options, string title)
        {
            Assert.Equal(Success, admin.Post(Categories, "add_category", Json.Serialize(new { category_id = 0, title, parent = 0, options, active = true })));
            // Finds the new category by its title in list_category and returns its id as the int
            // the serializer gives.
            return (int)Row(admin.Post(Categories, "list_category", "1"), "title", title)["category_id"];
        }

        private static string Question(Browser admin, string title)
        {
            // Every question made here has the format Photos, which the cmd requests in A15 and
            // A16 search by.
            Assert.Equal(Success, admin.Post(Questions, "add_question", Json.Serialize(new { question_id = 0, title, format = "Photos", question = "Q", answer = "A", active = true })));
            return Convert.ToString(Row(admin.Post(Questions, "list_question", "1", "page", "1"), "title", title)["question_id"]);
        }

        /// <summary>
        /// A05/A06: news and products share their handler's requests.
        /// </summary>
        private void Article(string name)
        {
            Browser admin = site.Admin();
            // The category's options are set to the module name, such as "news", so it belongs to
            // that module.
            string h = "admin/" + name + "/handler", title = name + " " + u, cat = Convert.ToString(Category(admin, name, name + " category " + u));
            // The tag handler answers Done rather than Success.
            Assert.Equal(Done, admin.Post(Tags, "add_tag", Json.Serialize(new { tag_id = 0, keyword = name + " tag " + u, options = name, active = true })));
            string tag = Convert.ToString(Row(admin.Post(Tags, "list_tag", "1"), "keyword", name + " tag " + u)["tag_id"]);
            // The row is found through search_<name> by title. viewPage is false because these
            // modules are checked without a view page.
            Crud(admin, h, name, name + "_id", "title", Fields(name + "_id", 0, "category_id", int.Parse(cat), "category_array", new[] { cat },
                "tag_array", new[] { tag }, "title", title, "contents", "Text " + u, "orderby", 1, "active", true), Success,
                pages: "admin/" + name, viewPage: false, find: new[] { "search_" + name, "1", "keyword", title }, more: id =>
                {
                    Dictionary<string, object> view = View(admin, h, name, id), item = (Dictionary<string, object>)view[name];
                    // The view gives the chosen category and tag back as id strings, not as the
                    // arrays that were sent.
                    Assert.Equal(cat, item["category"]);
                    Assert.Equal(tag, item["tag"]);
                    Assert.True(Checked(view["category"], cat) && Checked(view["category_checkbox"], cat) && Checked(view["tag_checkbox"], tag));
                    string page = admin.Post(h, "list_" + name, "1", "page", "1");
                    // Paged lists report totalPage, and at least one page must exist once the row
                    // is in.
                    Assert.True((int)Obj(page)["totalPage"] >= 1);
                    Assert.NotNull(Row(page, name + "_id", id));
                });
        }

        /// <summary>
        /// Just enough of an SMTP server on 127.0.0.1:2525 (the schema's mail settings) to keep what the site sends.
        /// </summary>
        private sealed class Smtp : IDisposable
        {
            /// <summary>
            /// Not readonly, because the retry loop below makes a new listener for each attempt.
            /// </summary>
            private TcpListener listener;
            /// <summary>
            /// Serve adds each received message here, and Next takes them out in arrival order,
            /// waiting if none has arrived yet.
            /// </summary>
            private readonly BlockingCollection<string> mails = new BlockingCollection<string>();

            public Smtp()
            {
                // Tries to listen on port 2525 up to 61 times, one second apart: attempts 0 to 59
                // sleep after a SocketException, and attempt 60 rethrows. This waits out a
                // listener from an earlier Smtp that is still holding the port.
                for (int i = 0; ; i++)
                {
                    listener = new TcpListener(IPAddress.Loopback, 2525);
                    try { listener.Start(); break; }
                    catch (SocketException) { if (i == 60) throw; Thread.Sleep(1000); }
                }
                // A background thread, so a server still blocked in AcceptTcpClient doesn't keep
                // the test process alive.
                new Thread(Serve) { IsBackground = true }.Start();
            }

            /// <summary>
            /// The next mail: its headers and its body, decoded when base64.
            /// </summary>
            public string Next()
            {
                string mail;
                // Fails the test if no message arrives within 30000 ms.
                Assert.True(mails.TryTake(out mail, 30000), "no mail arrived");
                // Headers end at the first blank line. A message without one gives -1 here, and
                // the Substring below throws.
                int split = mail.IndexOf("\r\n\r\n");
                string head = mail.Substring(0, split), body = mail.Substring(split + 4);
                // If the word base64 appears anywhere in the headers, the body is joined into one
                // line and decoded as UTF-8. Otherwise the body is returned as it arrived.
                return head + "\r\n\r\n" + (head.Contains("base64") ? Encoding.UTF8.GetString(Convert.FromBase64String(body.Replace("\r\n", ""))) : body);
            }

            private void Serve()
            {
                try
                {
                    // Serves one client at a time. Dispose stops the listener, which makes the
                    // blocked AcceptTcpClient throw, and the empty catch ends the thread quietly.
                    while (true)
                        using (TcpClient client = listener.AcceptTcpClient())
                        {
                            var reader = new StreamReader(client.GetStream(), Encoding.UTF8);
                            var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                            // Every command line gets 250 ok, so HELO, MAIL FROM and RCPT TO all
                            // succeed without being checked.
                            writer.WriteLine("220 test");
                            for (string line = reader.ReadLine(); line != null && !line.StartsWith("QUIT"); line = reader.ReadLine())
                            {
                                // After DATA, lines are collected until a line holding only "."
                                // and stored as one message. The 250 below then acknowledges the
                                // message.
                                if (line.StartsWith("DATA"))
                                {
                                    writer.WriteLine("354 go on");
                                    var data = new StringBuilder();
                                    for (line = reader.ReadLine(); line != null && line != "."; line = reader.ReadLine()) data.Append(line + "\r\n");
                                    mails.Add(data.ToString());
                                }
                                writer.WriteLine("250 ok");
                            }
                            // QUIT, or the client closing the stream, ends the session; the using
                            // then closes the connection.
                            writer.WriteLine("221 bye");
                        }
                }
                catch (Exception) { }
            }

            public void Dispose()
            {
                // Stops listening, which ends Serve and frees port 2525 for the next Smtp.
                listener.Stop();
            }
        }

        #endregion

        [Fact]
        public void A01_AdminLogin_LoginLogoutMasterChecksMenu()
        {
            Browser anonymous = site.Browser();
            // An anonymous request for an admin page must answer 302 Found, pointing at
            // /admin/login.
            HttpResponseMessage away = anonymous.Response("admin/faq");
            Assert.Equal(HttpStatusCode.Found, away.StatusCode);
            Assert.EndsWith("/admin/login", away.Headers.Location.ToString());
            Assert.Contains("/" + Login, anonymous.Get("admin/login"));
            // A wrong password answers the text "Error", not an error status.
            Assert.Equal("Error", anonymous.Post(Login, "login", "1", "username", "admin", "password", "wrong"));

            Browser admin = site.Admin();
            string home = admin.Get("admin");
            Assert.Contains("admin |", home);
            // The full admin sees every module's menu entry, here configs and teacher.
            Assert.Contains("<li><a href=\"/admin/configs\">", home);
            Assert.Contains("<li><a href=\"/admin/english/teacher\">", home);

            // A member whose role holds only admin_core_faq sees just that menu entry. Other admin
            // pages answer with the text "401: Access denied" inside a page.
            Browser faqOnly = Member(admin, "faq" + u, "admin_core_faq", true);
            string menu = faqOnly.Get("admin/faq");
            Assert.Contains("<li><a href=\"/admin/faq\">", menu);
            Assert.DoesNotContain("<li><a href=\"/admin/category\">", menu);
            Assert.Contains("401: Access denied", faqOnly.Get("admin/category"));

            Browser member = Member(admin, "member" + u, null, false);
            // A member who is not an admin is redirected away from /admin to /trang-chu.
            Assert.EndsWith("/trang-chu", member.Response("admin").Headers.Location.ToString());

            admin.Post(Login, "logout", "1");
            // After logout the same browser is redirected to the login page again.
            Assert.EndsWith("/admin/login", admin.Response("admin").Headers.Location.ToString());
        }

        [Fact]
        public void A02_AdminPassword_ForgottenMailedAndChanged()
        {
            string name = "pass" + u, email = name + "@mail.example";
            Browser b = Member(site.Admin(), name, null, true);
            Assert.Contains("forgetpassword", site.Browser().Get("admin/forgetpassword"));
            // The listener starts before the request, so the site finds port 2525 open when it
            // sends. Disposing it afterwards frees the port for A09.
            using (var smtp = new Smtp())
            {
                Assert.Equal(Success, site.Browser().Post("eng/master/handler", "forgetpassword", "1", "email", email));
                string mail = smtp.Next();
                Assert.Contains("To: " + email, mail);
                // The reminder carries the member's current password, "pw-" followed by the name,
                // in bold.
                Assert.Contains("<b>pw-" + name + "</b>", mail);
            }

            // The change-pass page names the logged-in member in quotes.
            Assert.Contains("'" + name + "'", b.Get("admin/change-pass"));
            Assert.Equal(Success, b.Post("eng/profile/handler", "change_pass", "1", "user", name, "password", "new-" + name));
            // The new password must work through the admin log-in handler in a fresh browser.
            Assert.Equal(Success, site.Browser().Post(Login, "login", "1", "username", name, "password", "new-" + name));
        }

        [Fact]
        public void A03_Dashboard_CountsWithLinks()
        {
            Browser admin = site.Admin();
            Assert.Contains("/admin/index/handler", admin.Get("admin"));
            // list_index answers a bare array, one row per counter. Each call re-reads the counts.
            Func<List<Dictionary<string, object>>> counts = () => Rows(Json.DeserializeObject(admin.Post("admin/index/handler", "list_index", "1", "page", "1"))).ToList();
            List<Dictionary<string, object>> before = counts();
            // The order is fixed: categories, news, products, introductions, then users. The link
            // in each title shows which counter a row is.
            Assert.Equal(new[] { "/admin/category", "/admin/news", "/admin/product", "/admin/introduction", "/admin/membership/user" },
                before.Select(r => Regex.Match((string)r["title"], "href=\"([^\"]+)\"").Groups[1].Value));
            // The user count is at least 1 because the admin account exists.
            Assert.True((int)before[4]["count"] >= 1);

            Category(admin, "news", "dashboard " + u);
            // Adding one category must raise the first counter by exactly 1, for example from 7 to
            // 8.
            Assert.Equal((int)before[0]["count"] + 1, counts()[0]["count"]);
        }

        [Fact]
        public void A04_Category_AddEditViewTreeLockDelete()
        {
            Browser admin = site.Admin();
            string child = null;
            Crud(admin, Categories, "category", "category_id", "title", Fields("category_id", 0, "title", "category " + u, "parent", null, "options", "news",
                "orderby", 1, "ismenu", true, "ishome", false, "active", true, "metakeyword", "key", "metadescription", "description"), Success,
                pages: "admin/category", more: id =>
                {
                    // Inside more, the parent still exists, so a child can be added with parent
                    // set to its id.
                    Assert.Equal(Success, admin.Post(Categories, "add_category", Json.Serialize(new { category_id = 0, title = "child " + u, parent = int.Parse(id), options = "news", active = true })));
                    List<Dictionary<string, object>> tree = Rows(Obj(admin.Post(Categories, "list_category", "1", "page", "1"))["list"]).ToList();
                    // The tree lists each child right after its parent, one level deeper: a parent
                    // at level 0 is followed by its child at level 1.
                    int at = tree.FindIndex(r => Convert.ToString(r["category_id"]) == id);
                    Assert.Equal("child " + u, tree[at + 1]["title"]);
                    Assert.Equal((int)tree[at]["level"] + 1, tree[at + 1]["level"]);
                    child = Convert.ToString(tree[at + 1]["category_id"]);
                    // The child's view marks its parent as checked in the parent select.
                    Assert.True(Checked(View(admin, Categories, "category", child)["parent"], id));
                });
            // Crud has deleted the parent by now, and the child must be gone with it. child was
            // set inside more, so it is not null here.
            Assert.Null(Item(admin, Categories, "category", child));
        }

        [Fact]
        public void A05_News_AddEditViewListSearchLockDelete()
        {
            Article("news");
        }

        [Fact]
        public void A06_Product_AddEditViewListSearchLockDelete()
        {
            Article("product");
        }

        [Fact]
        public void A07_Introduction_AddEditViewListSearchLockDelete()
        {
            Browser admin = site.Admin();
            string h = "admin/introduction/handler", title = "introduction " + u;
            // Introductions belong to a category whose options are "introduction".
            int cat = Category(admin, "introduction", "introduction category " + u);
            // The introduction handler answers Done, and its rows are found through
            // search_introduction.
            Crud(admin, h, "introduction", "introduction_id", "title", Fields("introduction_id", 0, "category_id", cat, "title", title,
                "contents", "About " + u, "date", "01/01/2026", "orderby", 1, "ishome", true, "active", true), Done,
                pages: "admin/introduction", viewPage: false, find: new[] { "search_introduction", "1", "keyword", title }, more: id =>
                {
                    Assert.True(Checked(View(admin, h, "introduction", id)["category"], cat));
                    Assert.True((int)Obj(admin.Post(h, "list_introduction", "1", "page", "1"))["totalPage"] >= 1);
                });
        }

        [Fact]
        public void A08_Faq_AddEditViewListLockDelete()
        {
            // FAQ rows are found by their question text, and the handler answers Done.
            Crud(site.Admin(), "admin/faq/handler", "faq", "faq_id", "question", Fields("faq_id", 0, "fullname", "Asker", "email", "asker@mail.example",
                "phone", "0123", "address", "Street 1", "question", "faq " + u, "answer", "Answer", "createdate", "01/01/2026", "orderby", 1,
                "reply", false, "active", true), Done, pages: "admin/faq");
        }

        [Fact]
        public void A09_Contact_ListViewReplyMailedLockDelete()
        {
            Browser admin = site.Admin();
            string h = "admin/contact/handler", email = "contact" + u + "@mail.example";
            Crud(admin, h, "contact", "contact_id", "fullname", Fields("contact_id", 0, "email", email, "fullname", "contact " + u, "phone", "0123",
                "address", "Street 1", "contents", "Question " + u, "datecontact", "01/01/2026", "reply", false, "active", true), Success,
                pages: "admin/contact", more: id =>
                {
                    // Starts from the saved contact as the view gives it, then marks it replied
                    // and adds the answer text.
                    Dictionary<string, object> reply = Item(admin, h, "contact", id);
                    reply["reply"] = true;
                    reply["comment"] = "Answer " + u;
                    using (var smtp = new Smtp())
                    {
                        // Saving a replied contact answers "Reply to !" followed by the email, and
                        // sends the comment to that address.
                        Assert.Equal("Reply to !" + email, admin.Post(h, "add_contact", Json.Serialize(reply)));
                        string mail = smtp.Next();
                        Assert.Contains("To: " + email, mail);
                        Assert.Contains("Answer " + u, mail);
                    }
                    // The reply comment is also stored on the contact.
                    Assert.Equal("Answer " + u, Item(admin, h, "contact", id)["comment"]);
                });
        }

        [Fact]
        public void A10_Tag_AddViewListLockDelete()
        {
            // Tags have no pages to render here, so Crud runs without pages.
            Crud(site.Admin(), Tags, "tag", "tag_id", "keyword", Fields("tag_id", 0, "keyword", "tag " + u, "options", "news", "active", true), Done);
        }

        [Fact]
        public void A11_Membership_RolesAndMembers()
        {
            Browser admin = site.Admin();
            string role = "role " + u, name = "user" + u, code = "M" + u;
            foreach (string url in new[] { "admin/membership/user", "admin/membership/user/add", "admin/membership/role", "admin/membership/role/add" })
                Assert.Contains("/" + Membership, admin.Get(url));

            // A role holding two modules, faq and news.
            Assert.Equal(Success, admin.Post(Membership, "add_role", Json.Serialize(new { role_id = 0, name = role, module_array = new[] { "admin_core_faq", "admin_core_news" } })));
            string rid = Convert.ToString(Row(admin.Post(Membership, "list_role", "1"), "name", role)["role_id"]);
            Dictionary<string, object> view = View(admin, Membership, "role", rid), edit = (Dictionary<string, object>)view["role"];
            // The view gives module_array back as one comma-joined string under "module".
            Assert.Equal("admin_core_faq,admin_core_news", edit["module"]);
            Assert.True(Checked(view["module"], "admin_core_news") && !Checked(view["module"], "admin_core_config"));
            edit["name"] = role + " edited";
            edit["module_array"] = new[] { "admin_core_faq" };
            // Saving the edited view with module_array narrowed to faq replaces the module list,
            // and list_role then shows just "admin_core_faq".
            Assert.Equal(Success, admin.Post(Membership, "add_role", Json.Serialize(edit)));
            Assert.Equal("admin_core_faq", Row(admin.Post(Membership, "list_role", "1"), "name", role + " edited")["module"]);
            Assert.Contains("/" + Membership, admin.Get("admin/membership/role/edit/" + rid));

            // A code made through the code handler must show up in the membership handler's
            // view_code list.
            Assert.Equal(Success, admin.Post(Codes, "add_code", Json.Serialize(new { code, title = "Code " + u })));
            Assert.NotNull(Row(admin.Post(Membership, "view_code", "1"), "code", code));
            string user = Json.Serialize(new { user_id = 0, username = name, password = "secret", email = name + "@mail.example", role_id = int.Parse(rid),
                startdate = "01/01/2026", options = code, isadmin = false, active = true });
            Assert.Equal(Success, admin.Post(Membership, "add_user", user));
            // A second add with the same JSON, still user_id 0, must answer "Exist" rather than
            // make a second user.
            Assert.Equal("Exist", admin.Post(Membership, "add_user", user));
            Dictionary<string, object> found = Row(admin.Post(Membership, "search", "1", "keyword", name), "username", name);
            Assert.Equal(role + " edited", found["role_name"]);
            // Neither the code listing nor the search row may expose the password.
            Assert.DoesNotContain("secret", admin.Post(Membership, "code", "All"));
            Assert.False(found.ContainsKey("password"));
            string uid = Convert.ToString(found["user_id"]);
            // Filtering by the member's code must list exactly this one user.
            Assert.Equal(new[] { name }, Rows(Obj(admin.Post(Membership, "code", code))["list"]).Select(r => r["username"]));

            Dictionary<string, object> first = Obj(admin.Post(Membership, "list_user", "1", "page", "1"));
            // Finds the list page that holds the user by trying pages 1 through totalPage. The
            // page number is reused for lockunlock and delete, which answer with that page. First
            // throws if no page holds the user.
            int page = Enumerable.Range(1, (int)first["totalPage"]).First(p => Row(admin.Post(Membership, "list_user", "1", "page", p.ToString()), "user_id", uid) != null);
            view = View(admin, Membership, "user", uid);
            edit = (Dictionary<string, object>)view["user"];
            Assert.False(edit.ContainsKey("password"));
            Assert.True(Checked(view["role"], rid));
            Assert.Contains("/" + Membership, admin.Get("admin/membership/user/edit/" + uid));
            edit["email"] = "new" + name + "@mail.example";
            // The edited view carries no password. Logging in with "secret" below shows that the
            // save kept the old password.
            Assert.Equal(Success, admin.Post(Membership, "add_user", Json.Serialize(edit)));
            Assert.Equal("new" + name + "@mail.example", Row(admin.Post(Membership, "search", "1", "keyword", name), "username", name)["email"]);
            Assert.Equal(Success, site.Browser().Post("eng/master/handler", "login", "1", "username", name, "password", "secret"));

            // lockunlock_user answers the same page of the list, with the user now inactive.
            Assert.Equal(false, Row(admin.Post(Membership, "lockunlock_user", uid, "page", page.ToString()), "user_id", uid)["active"]);
            admin.Post(Membership, "delete_user", uid, "page", page.ToString());
            Assert.False(View(admin, Membership, "user", uid).ContainsKey("user"));
            // delete_role answers the role list, which must no longer hold the role.
            Assert.Null(Row(admin.Post(Membership, "delete_role", rid), "role_id", rid));
        }

        [Fact]
        public async Task A12_Files_UploadListAddFolderDelete()
        {
            string h = "admin/files/handler", folder = "uploads/a12" + u;
            // The upload is posted through a fresh HttpClient rather than the admin browser,
            // naming the target folder in folder_upload.
            var form = new MultipartFormDataContent();
            form.Add(new StringContent(folder), "folder_upload");
            form.Add(new ByteArrayContent(Encoding.ASCII.GetBytes("hello")), "Filedata", "Ghi chu.txt");
            using (var client = new HttpClient { BaseAddress = site.Address })
                Assert.Contains("/" + folder + "/ghi-chu.txt", await (await client.PostAsync(h, form)).Content.ReadAsStringAsync());
            Browser admin = site.Admin();
            Assert.Contains(folder, admin.Post(h, "show_folder", "1"));
            Assert.Contains(folder + "b", admin.Post(h, "folder_add", folder + "b"));
            Assert.Contains("ghi-chu.txt", admin.Post(h, "show_file", folder));
            // deletef answers the folder's file list, which must no longer name the removed file.
            Assert.DoesNotContain("ghi-chu.txt", admin.Post(h, "deletef", folder + "/ghi-chu.txt", "select", folder));
            admin.Post(h, "folder_add", folder + "/<b>");
            string files = admin.Post(h, "show_file", folder);
            // A folder named "<b>" must be listed as "&lt;b&gt;", never as raw markup.
            Assert.Contains("&lt;b&gt;", files);
            Assert.DoesNotContain("<b>", files);
            var page = new MultipartFormDataContent();
            page.Add(new StringContent(folder), "folder_upload");
            page.Add(new ByteArrayContent(Encoding.ASCII.GetBytes("hello")), "Filedata", "page.aspx");
            using (var client = new HttpClient { BaseAddress = site.Address })
                Assert.StartsWith("Error", await (await client.PostAsync(h, page)).Content.ReadAsStringAsync());
            Assert.False(File.Exists(Path.Combine(site.Folder, "uploads", "a12" + u, "page.aspx")));
            // Deleting a path outside the selected folder answers "Error", and the file stays on
            // disk.
            Assert.StartsWith("Error", admin.Post(h, "deletef", "eng/img/bg3.jpg", "select", folder));
            Assert.True(File.Exists(Path.Combine(site.Folder, "eng", "img", "bg3.jpg")));
        }

        [Fact]
        public void A13_Advertisement_AddEditViewListLockDeleteShownOnCategory()
        {
            Browser admin = site.Admin();
            string url = "http://ads.example/" + u;
            Crud(admin, "admin/advertisement/handler", "advertisement", "advertisement_id", "url", Fields("advertisement_id", 0, "url", url,
                "images", "/eng/img/no_image.png", "width", "120", "height", "60", "orderby", 1, "active", true), Success,
                pages: "admin/advertisement", more: id =>
                    Assert.Contains("href=\"" + url + " edited\"", site.Browser().Get("danh-muc/" + Category(admin, "news", "ads " + u) + "/ads")));
        }

        [Fact]
        public void A14_Configs_ViewAndChange()
        {
            Browser admin = site.Admin();
            string h = "admin/configs/handler";
            Assert.Contains("/" + h, admin.Get("admin/configs"));
            // Keeps the current title_web value so that the finally block can put it back.
            object title = Row(admin.Post(h, "list_config", "1"), "config_key", "title_web")["config_value"];
            try
            {
                Assert.Equal(Success, admin.Post(h, "add_config", Json.Serialize(new { config_key = "title_web", config_value = "Site " + u })));
                Assert.NotNull(Row(admin.Post(h, "list_config", "1"), "config_value", "Site " + u));
                // The new value must appear on the public home page.
                Assert.Contains("Site " + u, site.Browser().Get(""));
            }
            finally
            {
                // Restores title_web even when an assertion fails, so later tests on the shared
                // site see the original title.
                admin.Post(h, "add_config", Json.Serialize(new { config_key = "title_web", config_value = title }));
            }
        }

        [Fact]
        public void A15_LectureAndTopic_TreeQuestionsCodesSearchLockDelete()
        {
            Browser admin = site.Admin();
            string sub = null, topic = "topic " + u, question = Question(admin, "lecture question " + u), code = "L" + u;
            Assert.Equal(Success, admin.Post(Codes, "add_code", Json.Serialize(new { code, title = "Code " + u })));
            Assert.Equal(Success, admin.Post(Courses, "add_course", Json.Serialize(new { course_id = 0, title = "topic course " + u, active = true })));
            // The course the topic belongs to. It is deleted last, once its tables are gone.
            object course = Row(admin.Post(Courses, "list_course", "1"), "title", "topic course " + u)["course_id"];
            // Lecture topics are tables under the lecture handler, which answers "Success Full".
            Crud(admin, Lectures, "table", "table_id", "title", Fields("table_id", 0, "title", topic, "parent", null, "course_id", course, "level", "Beginning",
                "orderby", 1, "active", true), "Success Full", pages: "admin/english/table", find: new[] { "search_table", "1", "keyword", topic }, more: tid =>
                {
                    Assert.True(Checked(View(admin, Lectures, "table", tid)["level"], "Beginning"));
                    // A child table with a null level must fail with status 500 and leave no row,
                    // as the search below checks.
                    Assert.Equal(HttpStatusCode.InternalServerError, admin.Send(Lectures, "add_table", Json.Serialize(new { table_id = 0, title = "sub " + u, parent = int.Parse(tid), course_id = course, level = (string)null, active = true })).StatusCode);
                    Assert.Null(Row(admin.Post(Lectures, "search_table", "1", "keyword", "sub " + u), "title", topic + " edited &#10137; sub " + u));
                    Assert.Equal("Success Full", admin.Post(Lectures, "add_table", Json.Serialize(new { table_id = 0, title = "sub " + u, parent = int.Parse(tid), course_id = course, level = "Beginning", active = true })));
                    // A child's title is listed as its parent's title, " &#10137; ", and its own
                    // title. The parent's title already ends in " edited" here.
                    sub = Convert.ToString(Row(admin.Post(Lectures, "search_table", "1", "keyword", "sub " + u), "title", topic + " edited &#10137; sub " + u)["table_id"]);
                    // The course can't be deleted while its tables refer to it; the handler
                    // answers with status 500.
                    Assert.Equal(HttpStatusCode.InternalServerError, admin.Send(Courses, "delete_course", course.ToString()).StatusCode);
                    admin.Post(Lectures, "list_table", "1", "page", "1");
                    Assert.Equal("topic course " + u, Row(admin.Post(Lectures, "search_table", "1", "keyword", "sub " + u), "table_id", sub)["course"]);
                    // cmd with a format lists the questions of that format as id rows, which is
                    // where the question made above must appear.
                    Assert.NotNull(Row(admin.Post(Lectures, "cmd", "Photos"), "id", question));
                    Crud(admin, Lectures, "lecture", "lecture_id", "title", Fields("lecture_id", 0, "title", "lecture " + u, "table_id", int.Parse(sub),
                        "format", "Photos", "question_array_id", new[] { question }, "code_array_id", new[] { code }, "english", "Text", "active", true),
                        "Success Full", pages: "admin/english/lecture", find: new[] { "search_lecture", "1", "keyword", "lecture " + u }, more: lid =>
                        {
                            Dictionary<string, object> row = Row(admin.Post(Lectures, "list_lecture", "1", "page", "1"), "lecture_id", lid), view = View(admin, Lectures, "lecture", lid);
                            // countquestion is 1 for the one question attached.
                            Assert.Equal(1, row["countquestion"]);
                            Assert.Equal(topic + " edited &#10137; sub " + u, Regex.Replace((string)row["table_name"], "<[^>]*>", ""));
                            Assert.True(Checked(view["question"], question) && Checked(view["code"], code) && Checked(view["table"], sub));
                        });
                });
            // Deleting the parent topic must take the child table with it.
            Assert.Null(Item(admin, Lectures, "table", sub));
            // Removes the course now that no table refers to it. The answer is not checked.
            admin.Post(Courses, "delete_course", course.ToString());
        }

        [Fact]
        public void A16_TestAndPart_OwnTestsPartsWithQuestions()
        {
            Browser admin = site.Admin(), other = Member(admin, "other" + u, null, true);
            string question = Question(admin, "test question " + u);
            Crud(admin, Tests, "test", "test_id", "title", Fields("test_id", 0, "title", "test " + u, "code", "T1", "time", "60", "isrequest", true,
                "orderby", 1, "active", true), Success, pages: "admin/english/test", more: tid =>
                {
                    // A second admin member can't see the first admin's test in list_test.
                    Assert.Null(Row(other.Post(Tests, "list_test", "1"), "test_id", tid));
                    // Editing or adding parts to someone else's test answers "Error".
                    Assert.Equal("Error", other.Post(Tests, "add_test", Json.Serialize(new { test_id = int.Parse(tid), title = "taken " + u, active = true })));
                    Assert.Equal("Error", other.Post(Tests, "add_part", Json.Serialize(new { part_id = 0, test_id = int.Parse(tid), format = "Photos", title = "foreign " + u, active = true })));
                    // The other member's delete has no effect: only the owner still sees the test.
                    other.Post(Tests, "delete_test", tid, "page", "1");
                    Assert.Null(Item(other, Tests, "test", tid));
                    Assert.NotNull(Item(admin, Tests, "test", tid));
                    Assert.NotNull(Row(admin.Post(Tests, "cmd", "Photos"), "id", question));
                    // A part with a null format must fail with status 500 and leave nothing that
                    // search_part can find.
                    Assert.Equal(HttpStatusCode.InternalServerError, admin.Send(Tests, "add_part", Json.Serialize(new { part_id = 0, test_id = int.Parse(tid), format = (string)null,
                        question_array_id = new[] { question }, title = "part " + u, active = true })).StatusCode);
                    Assert.Null(Row(admin.Post(Tests, "search_part", "1", "keyword", "part " + u), "title", "part " + u));
                    Crud(admin, Tests, "part", "part_id", "title", Fields("part_id", 0, "test_id", int.Parse(tid), "format", "Photos",
                        "question_array_id", new[] { question }, "title", "part " + u, "orderby", 1, "active", true), Success,
                        pages: "admin/english/test/part", find: new[] { "search_part", "1", "keyword", "part " + u }, more: pid =>
                        {
                            Dictionary<string, object> view = View(admin, Tests, "part", pid);
                            Assert.True(Checked(view["test"], tid) && Checked(view["question"], question));
                            // A test that still has parts can't be deleted; the handler answers
                            // with status 500.
                            Assert.Equal(HttpStatusCode.InternalServerError, admin.Send(Tests, "delete_test", tid, "page", "1").StatusCode);
                            // The part's list row reads 1 under question_id.
                            Assert.Equal(1, Row(admin.Post(Tests, "list_part", "1", "page", "1"), "part_id", pid)["question_id"]);
                            // The other member can't view the part either.
                            Assert.Null(Item(other, Tests, "part", pid));
                        });
                });
        }

        [Fact]
        public void A17_Excercise_AddViewListSearchLockDelete()
        {
            Browser admin = site.Admin();
            string h = "admin/english/excercise/handler", lecture = "excercise lecture " + u;
            // A lecture to hang the exercise on, under table_id 1 and inactive. The exercise
            // handler answers Success, but this lecture comes from the lecture handler, which
            // answers "Success Full".
            Assert.Equal("Success Full", admin.Post(Lectures, "add_lecture", Json.Serialize(new { lecture_id = 0, table_id = 1, title = lecture, active = false })));
            string lid = Convert.ToString(Row(admin.Post(Lectures, "search_lecture", "1", "keyword", lecture), "title", lecture)["lecture_id"]);
            Crud(admin, h, "excercise", "excercise_id", "title", Fields("excercise_id", 0, "lecture_id", int.Parse(lid), "title", "excercise " + u,
                "question", "2 + 2", "answer", "4", "orderby", 1, "active", true), Success, more: id =>
                {
                    Assert.True(Checked(View(admin, h, "excercise", id)["lecture"], lid));
                    // A lecture with exercises can't be deleted; the handler answers with status
                    // 500.
                    Assert.Equal(HttpStatusCode.InternalServerError, admin.Send(Lectures, "delete_lecture", lid, "page", "1").StatusCode);
                    admin.Post(h, "list_excercise", "1", "page", "1");
                    // Search rows name the exercise's lecture by its title.
                    Assert.Equal(lecture, Row(admin.Post(h, "search_excercise", "1", "keyword", "excercise " + u), "excercise_id", id)["lecture"]);
                });
            // Removes the helper lecture once its exercise is gone.
            admin.Post(Lectures, "delete_lecture", lid, "page", "1");
        }

        [Fact]
        public void A18_ClassroomAndRegister_AddViewListLockDelete()
        {
            Browser admin = site.Admin();
            string h = "admin/english/classroom/handler";
            // Classrooms answer Success, while registers, checked in the nested Crud, answer
            // "Success Full". The nested run deletes its register before the outer run locks and
            // deletes the classroom.
            Crud(admin, h, "classroom", "classroom_id", "title", Fields("classroom_id", 0, "code", "K" + u, "title", "class " + u, "contents", "Evenings",
                "createdate", "01/01/2026", "enddate", "01/03/2026", "orderby", 1, "active", true), Success, more: cid =>
                    Crud(admin, h, "register", "register_id", "fullname", Fields("register_id", 0, "classroom_id", int.Parse(cid), "fullname", "student " + u,
                        "phone", "0123", "email", "student@mail.example", "contents", "Hello", "date", "01/01/2026", "status", "new", "active", true),
                        "Success Full", more: rid => Assert.True(Checked(View(admin, h, "register", rid)["classroom"], cid))));
        }

        [Fact]
        public void A19_Level_ResultsByPageSearchLevelMember()
        {
            Browser admin = site.Admin();
            string h = "admin/english/level/handler";
            Assert.Contains("/" + h, admin.Get("admin/english/level"));
            // A test for the result to refer to. Results are saved through the public test
            // handler, which answers "Save".
            Assert.Equal(Success, admin.Post(Tests, "add_test", Json.Serialize(new { test_id = 0, title = "level test " + u, isrequest = true, active = true })));
            object tid = Row(admin.Post(Tests, "list_test", "1"), "title", "level test " + u)["test_id"];
            Assert.Equal("Save", admin.Post("eng/test/handler", "saveresult", "1", "Id", tid.ToString(), "user", "admin", "point", "600"));

            Assert.True((int)Obj(admin.Post(h, "list", "1", "page", "1"))["totalPage"] >= 1);
            Dictionary<string, object> row = Row(admin.Post(h, "search", "1", "keyword", "admin"), "test_id", tid);
            Assert.Equal(600, row["point"]);
            // A point of 600 must be graded "Working proficiency in English". The select filter
            // then finds the result under "Working" but not under "Beginning".
            Assert.Equal("Working proficiency in English", row["level"]);
            Assert.NotNull(Row(admin.Post(h, "select", "Working"), "test_id", tid));
            Assert.Null(Row(admin.Post(h, "select", "Beginning"), "test_id", tid));
            // The admin's level page shows the admin's account details, including the email
            // address.
            Assert.Contains("admin@school.example", admin.Get("admin/english/level/view/admin"));
        }

        [Fact]
        public void A20_Question_AddEditViewListLockDelete()
        {
            Browser admin = site.Admin();
            // A question with a null format must fail with status 500 and leave no row.
            Assert.Equal(HttpStatusCode.InternalServerError, admin.Send(Questions, "add_question", Json.Serialize(new { question_id = 0, title = "question " + u, format = (string)null,
                question = "Q", answer = "A", active = true })).StatusCode);
            Assert.Null(Row(admin.Post(Questions, "list_question", "1", "page", "1"), "title", "question " + u));
            Crud(admin, Questions, "question", "question_id", "title", Fields("question_id", 0, "title", "question " + u, "format", "Photos",
                "question", "What is it?", "answer", "A", "explain", "Because", "error", false, "active", true), Success,
                pages: "admin/english/question", more: id => Assert.True(Checked(View(admin, Questions, "question", id)["format"], "Photos")));
        }

        [Fact]
        public void A21_CourseAndPractice_AddEditViewListLockDelete()
        {
            Browser admin = site.Admin();
            string h = Courses;
            // Practices are added inside the course's more, so they refer to a course that still
            // exists. lockable is false because practices have no active toggle.
            Crud(admin, h, "course", "course_id", "title", Fields("course_id", 0, "title", "course " + u, "description", "TOEIC", "orderby", 1,
                "ismenu", true, "ishome", true, "active", true), Success, more: cid =>
                    Crud(admin, h, "practice", "practice_id", "title", Fields("practice_id", 0, "course_id", int.Parse(cid), "title", "practice " + u,
                        "description", "Drill"), Success, pages: "admin/english/practice", lockable: false, more: pid =>
                        {
                            Assert.True(Checked(View(admin, h, "practice", pid)["course"], cid));
                            // By the time more runs, the course's title has been edited, so the
                            // practice list must show "course ", the suffix and " edited".
                            Assert.Equal("course " + u + " edited", Row(admin.Post(h, "list_practice", "1"), "practice_id", pid)["course"]);
                        }));
        }

        [Fact]
        public void A22_Schedule_AddEditViewListLockDelete()
        {
            // Schedules are found on page 1 of list_schedule by title, and their pages must
            // mention the handler.
            Crud(site.Admin(), "admin/english/schedule/handler", "schedule", "schedule_id", "title", Fields("schedule_id", 0, "title", "schedule " + u,
                "contents", "Mondays", "createdate", "01/01/2026", "endate", "01/02/2026", "orderby", 1, "active", true), Success, pages: "admin/english/schedule");
        }

        [Fact]
        public void A23_Teacher_AddEditViewListLockDelete()
        {
            // Teachers are keyed by "id" rather than a teacher_id field.
            Crud(site.Admin(), "admin/english/teacher/handler", "teacher", "id", "fullname", Fields("id", 0, "fullname", "teacher " + u,
                "technique", "Listening", "description", "Ten years", "orderby", 1, "active", true), Success, pages: "admin/english/teacher");
        }

        [Fact]
        public void A24_Code_AddViewListDelete()
        {
            // A code is keyed by the code string itself, such as "A24" followed by the suffix, so
            // Crud's id is that string. Codes have no active toggle.
            Crud(site.Admin(), Codes, "code", "code", "title", Fields("code", "A24" + u, "title", "code " + u), Success, lockable: false);
        }
    }
}
