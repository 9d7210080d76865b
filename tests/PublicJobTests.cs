/*
 * Drives the running public site over HTTP the way its page scripts do. Each test gets a Browser
 * from the shared site fixture, fetches pages or posts commands to handler endpoints, and compares
 * the returned HTML or JSON text. Where a handler writes data, the test reads the row straight
 * from the site's database through UILayer, which the constructor allows by setting DataDirectory
 * to the site's App_Data folder. Members are signed up through the register handler and logged in,
 * and the Browser keeps that login for later calls. The tests depend on seeded rows such as course
 * 1, lectures 1 to 3, tests 1 and 2 and question 5, and each test uses its own member names
 * because they share one database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using Tests.Support;
using VQData;
using VQModel;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The public site's jobs (P01-P20), each run on the started site as the browser runs it, on tests/data.sql.
    /// </summary>
    [Collection("site")]
    public class PublicJobTests
    {
        /// <summary>
        /// Handler paths. Each is posted a command name with a flag value, followed by named
        /// fields.
        /// </summary>
        private const string Master = "eng/master/handler", Lecture = "eng/lecture/handler", Test = "eng/test/handler", Profile = "eng/profile/handler";
        private static readonly JavaScriptSerializer Serializer = new JavaScriptSerializer();
        private readonly Site site;

        public PublicJobTests(Site site)
        {
            this.site = site;
            // Lets the test's own data layers open the same database that the running site reads
            // and writes.
            AppDomain.CurrentDomain.SetData("DataDirectory", Path.Combine(site.Folder, "App_Data"));
        }

        #region helpers
        /// <summary>
        /// Posts the sign-up form's JSON as eng/register.aspx does; the handler's reply.
        /// </summary>
        private static string Register(Browser browser, string name, string email = null)
        {
            // The form JSON carries the name, the fixed test password and an email built from the
            // name unless one is given. Later logins and profile checks can therefore rebuild both
            // from the name alone.
            return browser.Post("eng/register/handler", "cmd", Serializer.Serialize(new { username = name, password = "secret1", email = email ?? name + "@school.example" }));
        }

        /// <summary>
        /// A new member, signed up and logged in through the site.
        /// </summary>
        private Browser Member(string name)
        {
            Browser browser = site.Browser();
            // Both replies must be Success. A name that is already taken gets Exist instead (see
            // P16), so each test passes its own member name.
            Assert.Equal("Success", Register(browser, name));
            Assert.Equal("Success", browser.Post(Master, "login", "1", "username", name, "password", "secret1"));
            return browser;
        }

        private static T Json<T>(string text)
        {
            return Serializer.Deserialize<T>(text);
        }

        /// <summary>
        /// The row the running site stored, read from its database.
        /// </summary>
        private static T Stored<T>(Expression<Func<T, bool>> where) where T : class
        {
            // A new layer is opened for every call, so each read sees whatever the site had stored
            // by then.
            using (var layer = new UILayer<EnglishModelDataContext>()) return layer.Get(where);
        }

        /// <summary>
        /// One SMTP conversation on the listener, answered just enough for a client to send; the DATA text.
        /// </summary>
        private static string ReceiveMail(TcpListener listener)
        {
            using (TcpClient client = listener.AcceptTcpClient())
            using (var reader = new StreamReader(client.GetStream()))
            using (var writer = new StreamWriter(client.GetStream()) { NewLine = "\r\n", AutoFlush = true })
            {
                var data = new StringBuilder();
                // Only the server side of SMTP that a sending client needs is spoken: the 220
                // greeting here, 354 after DATA and 221 on QUIT.
                writer.WriteLine("220 test");
                for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
                {
                    // QUIT ends the loop. Every other command, and the end of the DATA text, gets
                    // 250 below, which the client takes as acceptance.
                    if (line.StartsWith("QUIT")) { writer.WriteLine("221 bye"); break; }
                    if (line.StartsWith("DATA"))
                    {
                        writer.WriteLine("354 go on");
                        // Lines are copied, each with CRLF, until the lone dot that ends DATA.
                        // Lines starting with a dot are kept exactly as sent.
                        for (line = reader.ReadLine(); line != "."; line = reader.ReadLine()) data.Append(line + "\r\n");
                    }
                    writer.WriteLine("250 ok");
                }
                // The whole message, headers and body, is returned once the client quits or closes
                // the connection.
                return data.ToString();
            }
        }
        #endregion

        [Fact]
        public void P01_Home_ShowsCoursesNewsFooterAndTitle()
        {
            // The site root has to render the home page as well. The later checks use the named
            // home route.
            Assert.Matches(@"<title>\s*English Center\s*</title>", site.Browser().Get(""));
            string page = site.Browser().Get("trang-chu");
            Assert.Contains("<div id=\"carousel\">", page);
            Assert.Contains("<a href=\"/khoa-hoc/1/toeic-course\">Toeic Course</a>", page);
            // The regex allows whitespace between an article link and the category link that
            // follows it, which is what ties each news item to its category.
            Assert.Matches(@"<a href=""/tin-tuc/1/summer-classes-open"">Summer Classes Open</a></h3>\s*<p><a href=""/danh-muc/1/school-news"">School News</a>", page);
            Assert.Contains("<a href=\"/tin-tuc/2/exam-results-published\">Exam Results Published</a>", page);
            Assert.Contains("<a href=\"/bai-giang/1/toeic-course/tenses/present-simple\">Present Simple</a>", page);
            Assert.Contains("English Center - English courses and TOEIC tests", page);
        }

        [Fact]
        public void P02_Menu_ListsCoursesOfflineCategoriesAndTheMember()
        {
            // With master=1 the master handler returns the menu as JSON. An anonymous visitor gets
            // an empty username.
            string menu = site.Browser().Get(Master + "?master=1");
            Assert.Contains("\"course\":[{\"url\":\"/khoa-hoc/1/toeic-course\",\"title\":\"Toeic Course\"}]", menu);
            Assert.Contains("{\"url\":\"/khai-giang\"", menu);
            Assert.Contains("{\"url\":\"/thoi-khoa-bieu\"", menu);
            Assert.Contains("{\"url\":\"/giao-vien\"", menu);
            Assert.Contains("\"contact\":{\"url\":\"/lien-he\"", menu);
            // A news category lists its child categories under catSub. In the next line, the about
            // category lists its articles there instead.
            Assert.Contains("\"catTitle\":\"School News\",\"catUrl\":\"/gioi-thieu/danh-muc/1/school-news\",\"catSub\":[{\"subId\":2,\"subTitle\":\"Events\",\"subUrl\":\"/danh-muc/2/events\"}]", menu);
            Assert.Contains("\"catUrl\":\"/gioi-thieu/danh-muc/3/about-us\",\"catSub\":[{\"subId\":1,\"subTitle\":\"Our Center\",\"subUrl\":\"/gioi-thieu/1/our-center\"}]", menu);
            Assert.Contains("\"username\":\"\"", menu);

            // The same call from a logged-in member also returns the member's email and username.
            menu = Member("p02member").Get(Master + "?master=1");
            Assert.Contains("\"email\":\"p02member@school.example\"", menu);
            Assert.Contains("\"username\":\"p02member\"", menu);
        }

        [Fact]
        public void P03_NewsCategory_ListsNewsAdvertisementsAndMeta()
        {
            string page = site.Browser().Get("danh-muc/1/school-news");
            Assert.Contains("<meta name=\"description\" content=\"News of the school\" /><meta name=\"keywords\" content=\"school news\" />", page);
            Assert.Contains("<h1>School News</h1>", page);
            Assert.Contains("<a href=\"/tin-tuc/1/summer-classes-open\">Summer Classes Open</a>", page);
            Assert.Contains("<a href=\"/tin-tuc/2/exam-results-published\">Exam Results Published</a>", page);
            Assert.Contains("<a href=\"http://ads.example/\"><img src=\"/uploads/ads/banner.png\" width=\"300\" height=\"100%\"", page);
        }

        [Fact]
        public void P04_NewsArticle_ShowsArticleCategoryAndRelated()
        {
            string page = site.Browser().Get("tin-tuc/1/summer-classes-open");
            Assert.Contains("<a href=/danh-muc/1/school-news>School News</a>", page);
            Assert.Contains("<h1><a href=\"/tin-tuc/1/summer-classes-open\">Summer Classes Open</a></h1>", page);
            Assert.Contains("<p>Summer classes start in June.</p>", page);
            Assert.Contains("<a href=\"/tin-tuc/2/exam-results-published\">Exam Results Published</a>", page);
        }

        [Fact]
        public void P05_Introduction_ShowsTextAndMeta()
        {
            string page = site.Browser().Get("gioi-thieu/1/our-center");
            Assert.Contains("<meta name=\"description\" content=\"About our center\" /><meta name=\"keywords\" content=\"center\" />", page);
            Assert.Contains("<h1>Our Center</h1>", page);
            Assert.Contains("<p>Founded in 2010.</p>", page);
        }

        [Fact]
        public void P06_Course_ListsTopicsPracticesAndTests()
        {
            string page = site.Browser().Get("khoa-hoc/1/toeic-course");
            Assert.Contains("<h1>Toeic Course</h1>", page);
            Assert.Contains("<a href=\"/chu-de/1/toeic-course/grammar\">Grammar</a> (Beginning)", page);
            // Topic 2 is a child of topic 1, so it is not linked directly from the course page.
            Assert.DoesNotContain("/chu-de/2/", page);
            Assert.Contains("<a href=\"/luyen-tap/1/toeic-course/listening-practice\">Listening Practice</a>", page);
            Assert.Contains("<a href=\"/de-thi/1/toeic-mini-test\">Toeic Mini Test</a>", page);
            // Test 2 is marked as needing a login next to its link, unlike test 1.
            Assert.Matches(@"<a href=""/de-thi/2/member-test"">Member Test</a>\s*\(login required\)", page);
        }

        [Fact]
        public void P07_Topic_ListsSubTopicLecturesAndDirectLectures()
        {
            string topic = site.Browser().Get("chu-de/1/toeic-course/grammar");
            Assert.Contains("<a href=/khoa-hoc/1/toeic-course>Toeic Course</a> &gt; Grammar", topic);
            Assert.Contains("<h3>Tenses</h3>", topic);
            Assert.Contains("<a href=\"/bai-giang/1/toeic-course/tenses/present-simple\">Present Simple</a> (Beginning, free)", topic);

            // Fetched directly, the sub-topic lists its own lectures and has none of the data-id
            // blocks.
            string subTopic = site.Browser().Get("chu-de/2/toeic-course/tenses");
            Assert.Contains("<h1>Tenses</h1>", subTopic);
            Assert.DoesNotContain("<div data-id=", subTopic);
            Assert.Contains("<a href=\"/bai-giang/2/toeic-course/tenses/past-simple\">Past Simple</a> (Beginning, member)", subTopic);
        }

        [Fact]
        public void P08_Lecture_ShowsTextMarksAnswersAndAddsFavourite()
        {
            Browser browser = Member("p08member");
            // Read before the visit, because viewing the page shows this count and then adds one
            // to the stored value.
            int hit = Stored<eng_lecture>(l => l.lecture_id == 1).hit.Value;
            string page = browser.Get("bai-giang/1/toeic-course/tenses/present-simple");
            Assert.Contains("<h1>Present Simple</h1>", page);
            Assert.Contains("<a href=/khoa-hoc/1/toeic-course>Toeic Course</a>", page);
            Assert.Contains("Level: Beginning", page);
            // The audio source is absolute, built from the site address.
            Assert.Contains("<audio controls src=\"" + site.Address + "uploads/lecture/present.mp3\"></audio>", page);
            Assert.Contains("Views: " + hit, page);
            Assert.Contains("<div>I work every day.</div>", page);
            Assert.Contains("<a href=\"/bai-giang/3/toeic-course/tenses/all-formats\">", page);
            Assert.Contains("Add to favourites", page);
            Assert.Equal(hit + 1, Stored<eng_lecture>(l => l.lecture_id == 1).hit);

            // The lecture handler returns questions as JSON with their HTML inside a string, which
            // is why the attributes appear backslash-quoted.
            Assert.Contains("name=\\\"1\\\" value=\\\"a\\\"", browser.Post(Lecture, "view_question", "1", "Id", "1"));
            // result_question compares each posted answer with the stored one. It echoes the id,
            // the selected and correct answers, and True or False.
            Assert.Equal("[{\"question_id\":\"1\",\"selected\":\"a\",\"answer\":\"a\",\"result\":\"True\"}]",
                browser.Post(Lecture, "result_question", "[{\"question_id\":\"1\",\"answer\":\"a\"}]", "Id", "1"));
            Assert.Contains("\"excercise_id\":\"1\",\"question\":\"\\u003cdiv class=\\\"question\\\"\\u003eHe ___ (work) every day.", browser.Post(Lecture, "view_excercise", "1", "Id", "1"));
            Assert.Equal("[{\"excercise_id\":\"1\",\"selected\":\"works\",\"answer\":\"works\",\"result\":\"True\"}]",
                browser.Post(Lecture, "result_excercise", "[{\"excercise_id\":\"1\",\"answer\":\"works\"}]", "Id", "1"));

            Assert.Equal("Success", browser.Post(Profile, "add_favorites", "1", "user", "p08member", "lecture_id", "1"));
            // Adding the same favourite a second time gives empty text instead of Success.
            Assert.Equal("", browser.Post(Profile, "add_favorites", "1", "user", "p08member", "lecture_id", "1"));
            Assert.NotNull(Stored<eng_favorite>(f => f.username == "p08member" && f.lecture_id == 1));

            // Both an anonymous visitor and a member with no code see the membership notice
            // instead of lecture 2's text. P19 shows the same page opening once a code is set.
            foreach (Browser visitor in new[] { site.Browser(), browser })
            {
                string memberOnly = visitor.Get("bai-giang/2/toeic-course/tenses/past-simple");
                Assert.Contains("Request Membership Only", memberOnly);
                Assert.DoesNotContain("I worked yesterday.", memberOnly);
            }
        }

        [Fact]
        public void P09_Practice_ShowsTitleAndDescription()
        {
            string page = site.Browser().Get("luyen-tap/1/toeic-course/listening-practice");
            Assert.Contains("<h1>Listening Practice</h1>", page);
            Assert.Contains("<div>Practise short dialogues</div>", page);
        }

        [Fact]
        public void P10_Test_AsksLoginShowsPartsMarksSavesReportsAndExplains()
        {
            Browser anonymous = site.Browser();
            // The raw reply is inspected, so the 302 to the login route can be checked before any
            // redirect is taken.
            HttpResponseMessage redirect = anonymous.Response("de-thi/2/member-test");
            Assert.Equal(HttpStatusCode.Found, redirect.StatusCode);
            Assert.EndsWith("/dang-nhap", redirect.Headers.Location.ToString());
            // Test 1 opens without a login.
            Assert.Contains("<h1>Toeic Mini Test</h1>", anonymous.Get("de-thi/1/toeic-mini-test"));

            Browser browser = Member("p10member");
            string page = browser.Get("de-thi/2/member-test");
            Assert.Contains("<h1>Member Test</h1>", page);
            // The page script is given the test id and the member's name.
            Assert.Contains("var testId = 2, user = 'p10member'", page);
            // Test 2 has no listening parts, so both arrays come back empty.
            Assert.Equal("{\"listen\":[],\"media\":[]}", browser.Post(Test, "view_test_listen", "1", "Id", "2"));
            string read = browser.Post(Test, "view_test_read", "1", "Id", "2");
            Assert.Contains("\"title\":\"Part 5: Incomplete Sentences\"", read);
            Assert.Contains("\"question_id\":\"5\"", read);

            // showresult marks the posted answer against question 5's stored answer, and goes
            // gives True.
            Assert.Equal("[{\"question_id\":\"5\",\"question\":\"1\",\"selected\":\"goes\",\"answer\":\"goes\",\"result\":\"True\"}]",
                browser.Post(Test, "showresult", "[{\"question_id\":\"5\",\"answer\":\"goes\"}]", "Id", "2"));
            // Saving without a login gives empty text even when the user field names a member.
            Assert.Equal("", anonymous.Post(Test, "saveresult", "1", "Id", "2", "user", "p10member", "point", "10"));
            // The member's own save replies Save and stores the point. Test 2's options then read
            // tested.
            Assert.Equal("Save", browser.Post(Test, "saveresult", "1", "Id", "2", "user", "p10member", "point", "990"));
            Assert.Equal(990, Stored<eng_result>(r => r.test_id == 2 && r.username == "p10member").point);
            Assert.Equal("tested", Stored<eng_test>(t => t.test_id == 2).options);

            // sendError sets the error flag on question 5 and writes the report text into its
            // options column.
            Assert.Equal("Thanks Send Comment!", browser.Post(Test, "sendError", "1", "qError", "5", "qValue", "Option text is missing"));
            eng_question reported = Stored<eng_question>(q => q.question_id == 5);
            Assert.True(reported.error);
            Assert.Equal("Option text is missing", reported.options);
            // viewExplain returns the stored explanation of the question given as qId.
            Assert.Equal("Present simple.", browser.Post(Test, "viewExplain", "1", "qId", "5"));
        }

        [Fact]
        public void P11_QuestionPopup_ShowsPartsDescriptionImageAndAudio()
        {
            // The popup for 7_2 shows question 7 in its title, along with its description lines
            // joined by br, its image, its absolute audio source and its parts.
            string page = site.Browser().Get("popup/question/7_2");
            Assert.Contains("<title>Question 7</title>", page);
            Assert.Contains("<p>Staff meeting on Monday<br>in Room 1.</p>", page);
            Assert.Contains("<img src=\"/uploads/question/notice.jpg\"", page);
            Assert.Contains("<source src=\"" + site.Address + "uploads/question/notice.mp3\" type=\"audio/mp3\" />", page);
            Assert.Contains("What is the notice about?", page);
            Assert.Contains("Who?<br/>", page);
        }

        [Fact]
        public void P12_Teachers_ListWithLinksAndFullProfiles()
        {
            string list = site.Browser().Get("giao-vien");
            Assert.Contains("<a href=\"/giao-vien/1\">Anna Smith</a>", list);
            Assert.Contains("<p>Ten years of teaching.</br>Cambridge certified.</p>", list);
            Assert.Contains("<a href=\"/giao-vien/2\">Ben Lee</a>", list);
            string profile = site.Browser().Get("giao-vien/1");
            Assert.Contains("<h3>Anna Smith</h3>", profile);
            Assert.Contains("IELTS speaking", profile);
            // The full profile page shows text that the list page does not, along with the summary
            // lines.
            Assert.Contains("Cambridge certified.</div>", profile);
        }

        [Fact]
        public void P13_Schedule_ShowsActiveSchedules()
        {
            string page = site.Browser().Get("thoi-khoa-bieu");
            Assert.Contains("<h3>Evening Class Opening</h3>", page);
            // Only active schedules are listed, each with its date range as day/month/year. The
            // inactive one is left out.
            Assert.Contains("01/07/2026 - 30/09/2026", page);
            Assert.DoesNotContain("Old Schedule", page);
        }

        [Fact]
        public void P14_Classes_ListsActiveClassesAndStoresSignUp()
        {
            Browser browser = site.Browser();
            string page = browser.Get("khai-giang");
            Assert.Contains("<h3>TOEIC 500 Class (T500)</h3>", page);
            Assert.Contains("<option value=2>IELTS Class</option><option value=1>TOEIC 500 Class</option>", page);
            // The public class sign-up posts to the admin classroom handler with add_register. The
            // row is afterwards found by name with the posted class and email.
            string signUp = Serializer.Serialize(new { register_id = 0, classroom_id = 1, fullname = "Lan Tran", phone = "0987", email = "lan@school.example", contents = "Evenings", date = "2026-05-01T08:00:00.000Z", status = "", active = true });
            Assert.Equal("Success Full", browser.Post("admin/english/classroom/handler", "add_register", signUp));
            eng_register stored = Stored<eng_register>(r => r.fullname == "Lan Tran");
            Assert.Equal(1, stored.classroom_id);
            Assert.Equal("lan@school.example", stored.email);
        }

        [Fact]
        public void P15_Contact_StoresTheMessage()
        {
            Browser browser = site.Browser();
            Assert.Contains("sendContact()", browser.Get("lien-he"));
            string contact = Serializer.Serialize(new { contact_id = 0, fullname = "Minh Le", email = "minh@school.example", phone = "0912", address = "Hue", contents = "What are the fees?", datecontact = "2026-05-01T08:00:00.000Z", reply = false, active = true });
            // The contact page posts to the admin contact handler, which answers Success and
            // stores the message.
            Assert.Equal("Success", browser.Post("admin/contact/handler", "add_contact", contact));
            Assert.Equal("What are the fees?", Stored<core_contact>(c => c.fullname == "Minh Le").contents);
        }

        [Fact]
        public void P16_SignUp_StoresEncryptedMemberAndRefusesTakenName()
        {
            Browser browser = site.Browser();
            Assert.Contains("register()", browser.Get("dang-ky"));
            Assert.Equal("Success", Register(browser, "p16member"));
            core_user user;
            // The newest user row is read directly. Its name, password and email are stored
            // encrypted, so none of them equals the input and the email holds no @.
            using (var layer = new UILayer<CoreModelDataContext>()) user = layer.List<core_user>().OrderByDescending(u => u.user_id).First();
            Assert.NotEqual("p16member", user.username);
            Assert.NotEqual("secret1", user.password);
            Assert.DoesNotContain("@", user.email);
            Assert.True(user.active);
            // Login with the plain name and password succeeds, and the menu shows the email in its
            // readable form.
            Assert.Equal("Success", browser.Post(Master, "login", "1", "username", "p16member", "password", "secret1"));
            Assert.Contains("\"email\":\"p16member@school.example\"", browser.Get(Master + "?master=1"));
            // A taken name is refused with Exist, even with a different email.
            Assert.Equal("Exist", Register(browser, "p16member", "another@school.example"));
            // This post names the existing user_id with a new name and is answered Success. The
            // next line checks that the original name and password still log in.
            Assert.Equal("Success", browser.Post("eng/register/handler", "cmd", Serializer.Serialize(new { user_id = user.user_id, username = "p16other", password = "secret1", email = "p16other@school.example" })));
            Assert.Equal("Success", site.Browser().Post(Master, "login", "1", "username", "p16member", "password", "secret1"));
        }

        [Fact]
        public void P17_LogInOut_TicketWrongPasswordAndLogout()
        {
            Browser browser = site.Browser();
            Assert.Contains("login()", browser.Get("dang-nhap"));
            Assert.Equal("Success", Register(browser, "p17member"));
            // Signing up does not log the member in, and a wrong password gives Error, so the
            // member page still redirects.
            Assert.Equal("Error", browser.Post(Master, "login", "1", "username", "p17member", "password", "wrong"));
            Assert.Equal(HttpStatusCode.Found, browser.Response("thanh-vien").StatusCode);
            Assert.Equal("Success", browser.Post(Master, "login", "1", "username", "p17member", "password", "secret1"));
            Assert.Contains("\"username\":\"p17member\"", browser.Get(Master + "?master=1"));
            Assert.Equal(HttpStatusCode.OK, browser.Response("thanh-vien").StatusCode);
            // Logout is a GET with logout=1. Afterwards the menu is anonymous again and the member
            // page redirects.
            browser.Get(Master + "?logout=1");
            Assert.Contains("\"username\":\"\"", browser.Get(Master + "?master=1"));
            Assert.Equal(HttpStatusCode.Found, browser.Response("thanh-vien").StatusCode);
        }

        [Fact]
        public void P18_ForgottenPassword_MailsThePasswordOrNotFound()
        {
            Browser browser = site.Browser();
            Assert.Equal("Success", Register(browser, "p18member"));
            // The site's forgotten-password mail is expected on loopback port 2525. The listener
            // is started before the post so that the connection can be accepted.
            var listener = new TcpListener(IPAddress.Loopback, 2525);
            listener.Start();
            try
            {
                // The SMTP conversation is answered on a worker thread while the post below runs.
                Task<string> mail = Task.Run(() => ReceiveMail(listener));
                Assert.Equal("Success", browser.Post(Master, "forgetpassword", "1", "email", "p18member@school.example"));
                // Waits at most 30 seconds for the conversation to finish.
                Assert.True(mail.Wait(30000));
                Assert.Contains("To: p18member@school.example", mail.Result);
                // The body after the first blank line is base64. Its lines are joined before
                // decoding, and the decoded HTML shows the member's password in bold.
                string body = mail.Result.Substring(mail.Result.IndexOf("\r\n\r\n") + 4).Replace("\r\n", "");
                Assert.Contains("<b>secret1</b>", Encoding.UTF8.GetString(Convert.FromBase64String(body)));
            }
            finally
            {
                // The listener is stopped in finally, so the port is freed even when an assert
                // fails.
                listener.Stop();
            }
            // An email with no member behind it gives NotFound.
            Assert.Equal("NotFound", browser.Post(Master, "forgetpassword", "1", "email", "nobody@school.example"));
        }

        [Fact]
        public void P19_Profile_ViewChangePasswordCodeFavouritesAndTests()
        {
            Browser browser = Member("p19member");
            Assert.Contains("<h1>Member p19member</h1>", browser.Get("thanh-vien"));
            // view_profile returns the profile as JSON. Its user_id is needed later by active and
            // change_profile.
            var profile = Json<Dictionary<string, object>>(browser.Post(Profile, "view_profile", "1", "user", "p19member"));
            Assert.Equal("p19member@school.example", profile["email"]);
            string userId = profile["user_id"].ToString();
            Browser anonymous = site.Browser();
            // An anonymous browser gets empty replies here even when it names the member, and
            // Error from change_profile.
            Assert.Equal("", anonymous.Post(Profile, "view_profile", "1", "user", "p19member"));
            Assert.Equal("", anonymous.Post(Profile, "change_pass", "1", "user", "p19member", "password", "other"));
            Assert.Equal("", anonymous.Post(Profile, "active", "1", "user_id", userId, "code", "VIP"));
            Assert.Equal("Error", anonymous.Post(Profile, "change_profile", "{\"profile_id\":0,\"user_id\":" + userId + ",\"fullname\":\"Someone\"}"));

            // profile_id 0 together with the member's user_id. view_profile then returns the new
            // full name.
            Assert.Equal("Success", browser.Post(Profile, "change_profile", "{\"profile_id\":0,\"user_id\":" + userId + ",\"fullname\":\"Pat Nguyen\",\"phone\":\"0123\",\"address\":\"Hanoi\",\"favorites\":\"music\",\"avatar\":\"\",\"website\":\"\"}"));
            Assert.Equal("Pat Nguyen", Json<Dictionary<string, object>>(browser.Post(Profile, "view_profile", "1", "user", "p19member"))["fullname"]);

            Assert.Equal("Success", browser.Post(Profile, "change_pass", "1", "user", "p19member", "password", "secret2"));
            // The new password is accepted from a separate browser.
            Assert.Equal("Success", site.Browser().Post(Master, "login", "1", "username", "p19member", "password", "secret2"));

            // Activating with code VIP stores the code on the profile and opens lecture 2, which
            // P08 showed as refused.
            Assert.Equal("Sucess", browser.Post(Profile, "active", "1", "user_id", userId, "code", "VIP"));
            Assert.Equal("VIP", Json<Dictionary<string, object>>(browser.Post(Profile, "view_profile", "1", "user", "p19member"))["code"]);
            Assert.Contains("I worked yesterday.", browser.Get("bai-giang/2/toeic-course/tenses/past-simple"));

            Assert.Equal("Success", browser.Post(Profile, "add_favorites", "1", "user", "p19member", "lecture_id", "3"));
            Assert.Contains("\"title\":\"All Formats\",\"url_lecture\":\"/bai-giang/3/toeic-course/tenses/all-formats\"", browser.Post(Profile, "lecture_favorites", "1", "user", "p19member"));

            // create_test builds a member test that show_test then lists once. Its title and slug
            // are built from the member name, its url from the new id, and its listening part
            // includes Photos.
            Assert.Equal("Success", browser.Post(Profile, "create_test", "1", "user", "p19member"));
            var tests = Json<List<Dictionary<string, object>>>(browser.Post(Profile, "show_test", "1", "user", "p19member"));
            var test = Assert.Single(tests);
            Assert.Equal("Đề thi số 1 của thành viên: p19member", test["title"]);
            Assert.Equal("/de-thi/" + test["id"] + "/de-thi-so-1-cua-thanh-vien-p19member", test["url"]);
            Assert.Contains("\"title\":\"Part 1: Photos\"", browser.Post(Test, "view_test_listen", "1", "Id", test["id"].ToString()));

            // Saving 500 points makes list_test report that point with the Intermediate level
            // text.
            Assert.Equal("Save", browser.Post(Test, "saveresult", "1", "Id", test["id"].ToString(), "user", "p19member", "point", "500"));
            Assert.Contains("\"point\":500,\"level\":\"Intermediate Level in English\"", browser.Post(Profile, "list_test", "1", "user", "p19member"));
            // The saved test no longer appears in show_test.
            Assert.Equal("[]", browser.Post(Profile, "show_test", "1", "user", "p19member"));
        }

        [Fact]
        public void P20_AnswerEcho_ReturnsThePostedAnswers()
        {
            // Answers for question ids 3_1 and 5. The question handler's result command has to
            // return the posted text unchanged.
            string answers = "[{\"question_id\":\"3_1\",\"answer\":\"b\"},{\"question_id\":\"5\",\"answer\":\"goes\"}]";
            Assert.Equal(answers, site.Browser().Post("eng/question/handler", "result", answers));
        }
    }
}
