/*
 * Serves a signed-in member's profile requests through one HTTP endpoint. Each request key
 * (change_pass, view_profile, active, change_profile, lecture_favorites, list_test, add_favorites,
 * create_test, show_test) triggers its own block in ProcessRequest. That block reads more fields,
 * checks the caller through IsMember or MemberId, and then reads or writes the core user table or
 * the English-course tables. Results go back as short status text written to the response, or as
 * objects passed to a layer's RenderWrite. Core user rows are matched by the Encrypt(true) form of
 * the name, while the course tables hold the plain name.
 */
#region part
using System;
using System.Web;

using System.Web.Security;
using System.Web.UI;
using System.Data;
using System.Data.SqlClient;

using System.Linq;
using VQModel;
using VQData;
using System.Collections.Generic;

using BRARALOR.common;
using BRARALOR.eng;
#endregion


namespace BRARALOR.eng.handlers
{
    /// <summary>
    /// Serves both as the route handler and as the HTTP handler it hands out; it has no fields, so
    /// no state carries over between requests.
    /// </summary>
    public class ProfileHandler : IHttpHandler, System.Web.Routing.IRouteHandler {
        public IHttpHandler GetHttpHandler(System.Web.Routing.RequestContext requestContext) {
            // Returns this same instance rather than a new one, so every routed request runs on
            // the object the route was registered with.
            return this;
        }
        /// <summary>
        /// The blocks below are separate if statements, not an else chain. A request carrying
        /// several keys runs every matching block in this order, and all their output lands in one
        /// response.
        /// </summary>
        public void ProcessRequest(HttpContext context) {
            // Only this block reads the posted form directly; the other blocks use the request
            // indexer, which also searches the query string, cookies and server variables.
            string change_pass = context.Request.Form["change_pass"];
            if (!string.IsNullOrEmpty(change_pass)) {
                string user = context.Request.Form["user"];
                string password = context.Request.Form["password"];
                // The submitted name must equal the ticket name, so a member can only change their
                // own password; when it does not, nothing is written at all.
                if (IsMember(user)) {
                    // Both values are turned into their Encrypt(true) form, so the lookup and the
                    // saved password use that form rather than the raw input.
                    user = user.Encrypt(true);
                    password = password.Encrypt(true);
                    using (var coreDB = new CoreModelDataContext()) {
                        // SingleOrDefault yields null when no row matches and throws when more
                        // than one does.
                        var usr = coreDB.core_users.Where(u => u.username.Equals(user)).SingleOrDefault();
                        if (usr != null) {
                            usr.password = password;
                            coreDB.SubmitChanges();
                            context.Response.Write("Success");
                        } else {
                            context.Response.Write("Error");
                        }
                    }
                }
            }


            // Builds a dictionary of the member's data. Core fields come from core_users, and
            // profile fields are added only when an eng_profiles row exists for that user_id. A
            // member without a profile therefore gets just the four core entries.
            string view_profile = context.Request["view_profile"];
            if (!string.IsNullOrEmpty(view_profile)) {
                // ui is created before the member check and disposed at the end of the block, so
                // it is released whether or not anything was rendered.
                UILayer<EnglishModelDataContext> ui = new UILayer<EnglishModelDataContext>();
                Dictionary<string, object> json = new Dictionary<string, object>();
                string user = context.Request["user"];
                if (IsMember(user)) {
                    user = user.Encrypt(true);
                    using (var coreDB = new CoreModelDataContext()) {
                        var usr = coreDB.core_users.Where(u => u.username.Equals(user)).SingleOrDefault();
                        if (usr != null) {
                            int id = usr.user_id;
                            json.Add("user_id", id);
                            json.Add("createdate", usr.startdate);
                            // The e-mail is stored encrypted and is decrypted before it is sent;
                            // code carries the options column, the same column the active block
                            // writes.
                            json.Add("email", usr.email.Decrypt(true));
                            json.Add("code", usr.options);
                            using (var dbprofile = new EnglishModelDataContext()) {
                                var dbue = dbprofile.eng_profiles.Where(f => f.user_id.Equals(id)).SingleOrDefault();
                                if (dbue != null) {
                                    json.Add("profile_id", dbue.profile_id);
                                    json.Add("fullname", dbue.fullname);
                                    json.Add("phone", dbue.phone);
                                    json.Add("address", dbue.address);
                                    json.Add("favorites", dbue.favorites);
                                    json.Add("avatar", dbue.avatar);
                                    json.Add("website", dbue.website);
                                }
                            }
                            ui.RenderWrite(json);
                        } else {
                            context.Response.Write("Error");
                        }
                    }
                }
                ui.Dispose();
            }

            //view acitve
            string active = context.Request["active"];
            // Writes the trimmed code into the options column of the caller's own core_users row.
            // The user_id field must parse as an int equal to MemberId(). An empty field stops the
            // check before Convert.ToInt32 runs, but a non-numeric one makes it throw
            // FormatException.
            if (!string.IsNullOrEmpty(active)) {
                var business = new BusinessLayer<CoreModelDataContext>();
                string user_id = context.Request["user_id"];
                string code = context.Request["code"];
                if (!string.IsNullOrEmpty(user_id) && !string.IsNullOrEmpty(code) && Convert.ToInt32(user_id) == MemberId()) {
                    business.Update<core_user>(Convert.ToInt32(user_id), "options", code.Trim());
                    context.Response.Write("Sucess");
                }
            }
            //change profile
            string change_info = context.Request["change_profile"];
            // Deserializes the change_profile value itself into an eng_profile and saves it only
            // when the caller is signed in and the object's user_id is theirs. In addition, either
            // profile_id must be 0 or the row with that profile_id must already belong to the
            // caller. Example: member 12 sending profile_id 5 passes only if profile 5 has user_id
            // 12; otherwise Error is written.
            if (!string.IsNullOrEmpty(change_info)) {
                var business = new BusinessLayer<EnglishModelDataContext>();
                var ep = business.Deserialize<eng_profile>(change_info);
                int member = MemberId();
                if (member != 0 && ep.user_id == member && (ep.profile_id == 0 || business.Get<eng_profile>(p => p.profile_id == ep.profile_id && p.user_id == member) != null)) {
                    business.InsertOrUpdate<eng_profile>(ep);
                    context.Response.Write("Success");
                } else {
                    context.Response.Write("Error");
                }
                business.Dispose();
            }

            //list favorite
            string lecture_favorites = context.Request["lecture_favorites"];
            // Lists the member's favorites with a link per lecture. The name takes its
            // Encrypt(true) form only to find the core user; the Where decrypts it back because
            // eng_favorite rows hold the plain name, the value add_favorites stores.
            if (!string.IsNullOrEmpty(lecture_favorites)) {
                string username = context.Request["user"];
                if (IsMember(username)) {
                    var ui = new UILayer<EnglishModelDataContext>();
                    username = username.Encrypt(true);
                    using (var coreDB = new CoreModelDataContext()) {
                        var usr = coreDB.core_users.Where(u => u.username.Equals(username)).SingleOrDefault();
                        if (usr != null) {
                            // AsEnumerable pulls the eng_favorite rows and sorts, filters and
                            // projects them in memory. Each projected row calls ui.Get for its
                            // lecture four times: once for the title, and three times for the
                            // course title, table title and lecture title that build the URL, each
                            // passed through ConvertUnicodeToASCII.
                            var list_favorites = ui.List<eng_favorite>().AsEnumerable()
                            .OrderBy(r => r.date)
                            .Where(r => r.username.Equals(username.Decrypt(true)))
                            .Select(r => new {
                                id = r.favorite_id,
                                test_id = r.test_id,
                                title = ui.Get<eng_lecture>(t => t.lecture_id.Equals(r.lecture_id)).title,
                                url_lecture = Helper.VirtualUrl("client-lecture-detail", "cTitle", Helper.ConvertUnicodeToASCII(ui.Get<eng_lecture>(l => l.lecture_id.Equals(r.lecture_id)).eng_table.eng_course.title)
                                    , "tTitle", Helper.ConvertUnicodeToASCII(ui.Get<eng_lecture>(l => l.lecture_id.Equals(r.lecture_id)).eng_table.title)
                                        , "lectureId", r.lecture_id
                                        , "lTitle", Helper.ConvertUnicodeToASCII(ui.Get<eng_lecture>(t => t.lecture_id.Equals(r.lecture_id)).title)),
                                date = r.date
                            }).ToList();
                            // Nothing is rendered when the member has no core_users row; a member
                            // with no favorites gets an empty list rendered.
                            ui.RenderWrite(list_favorites);
                        }
                    }
                    ui.Dispose();
                }
            }
            //list tested
            string list_test = context.Request["list_test"];
            // Lists the member's test results ordered by date, matching eng_result.username
            // against the plain name. Each row carries the test title, a detail URL, the point
            // score cast to int and the label Level gives for that score.
            if (!string.IsNullOrEmpty(list_test)) {
                string username = context.Request["user"];
                if (IsMember(username)) {
                    var ui = new UILayer<EnglishModelDataContext>();
                    var list_results = ui.List<eng_result>().AsEnumerable()
                        .OrderBy(r => r.date).Where(r => r.username.Equals(username))
                        .Select(r => new {
                            id = r.id,
                            test_id = r.test_id,
                            title = ui.Get<eng_test>(t => t.test_id.Equals(r.test_id)).title,
                            url_test = Helper.VirtualUrl("client-test-detail", "testId", r.test_id, "tTitle", Helper.ConvertUnicodeToASCII(ui.Get<eng_test>(t => t.test_id.Equals(r.test_id)).title)),
                            point = (int)r.point,
                            level = Level((int)r.point),
                            date = r.date
                        }).ToList();
                    ui.RenderWrite(list_results);
                    ui.Dispose();
                }
            }
            //add favorite

            string add_favorites = context.Request["add_favorites"];
            // Adds a favorite for the lecture_id field. business.Get is called first with a filter
            // on username and lecture_id. Only when it returns null is a row inserted, with
            // favorite_id 0 and the date as DateTime.Now.ToString() text, and Success written;
            // otherwise nothing is written. A non-numeric lecture_id makes Convert.ToInt32 throw.
            if (!string.IsNullOrEmpty(add_favorites)) {
                string username = context.Request["user"];
                string lecture_id = context.Request["lecture_id"];
                if (IsMember(username) && !string.IsNullOrEmpty(lecture_id)) {
                    var business = new BusinessLayer<EnglishModelDataContext>();
                    var checkfav = business.Get<eng_favorite>(r => r.username.Equals(username) && r.lecture_id.Equals(lecture_id));
                    if (checkfav == null) {
                        var rs = new eng_favorite {
                            favorite_id = 0,
                            username = username,
                            lecture_id = Convert.ToInt32(lecture_id),
                            date = System.DateTime.Now.ToString()
                        };
                        business.InsertOrUpdate<eng_favorite>(rs);
                        context.Response.Write("Success");
                    }
                    business.Dispose();
                }
            }
            //create test
            string create_test = context.Request["create_test"];
            // Generates a new test for the member, numbered by how many tests they already own
            // plus one; a member with two tests gets number 3. The test is inserted first because
            // every part needs test_insert.test_id from that insert. Eight parts follow, one per
            // format, each holding a comma-separated list of random active question ids of that
            // format.
            if (!string.IsNullOrEmpty(create_test)) {
                string username = context.Request["user"];
                if (IsMember(username)) {
                    var ui = new UILayer<EnglishModelDataContext>();
                    var userTest = ui.List<eng_test>().Where(t => t.username.Equals(username)).Select(t => t.test_id).ToList();
                    // The test is active, tied to no course and flagged isrequest, which show_test
                    // later returns as request.
                    var test = new eng_test {
                        title = "Đề thi số " + (userTest.Count + 1) + " của thành viên: " + username,
                        course_id = null,
                        username = username,
                        date = System.DateTime.Now.ToString(),
                        orderby = 0,
                        active = true,
                        isrequest = true
                    };
                    // test_insert is the object InsertOrUpdate hands back, and its test_id links
                    // each part below to this test.
                    var test_insert = ui.InsertOrUpdate<eng_test>(test);
                    // Part 1 takes up to 10 Photos questions. With fewer active questions the part
                    // gets all of them, and with none question_id is an empty string. orderby
                    // gives each part its position from 1 to 8.
                    var part_format = new eng_part {
                        test_id = test_insert.test_id,
                        format = "Photos",
                        question_id = RandomQuestion(ui.List<eng_question>().Where(q => q.format.Equals("Photos") && q.active.Equals(true)).Select(q => q.question_id.ToString()).ToArray(), 10),
                        title = PartTitle("Photos"),
                        description = PartDescription("Photos"),
                        orderby = 1,
                        active = true
                    };
                    ui.InsertOrUpdate<eng_part>(part_format);
                    // Part 2 takes up to 30 QuestionResponse questions.
                    part_format = new eng_part {
                        test_id = test_insert.test_id,
                        format = "QuestionResponse",
                        question_id = RandomQuestion(ui.List<eng_question>().Where(q => q.format.Equals("QuestionResponse") && q.active.Equals(true)).Select(q => q.question_id.ToString()).ToArray(), 30),
                        title = PartTitle("QuestionResponse"),
                        description = PartDescription("QuestionResponse"),
                        orderby = 2,
                        active = true
                    };
                    ui.InsertOrUpdate<eng_part>(part_format);

                    // Part 3 takes up to 10 Conversations questions.
                    part_format = new eng_part {
                        test_id = test_insert.test_id,
                        format = "Conversations",
                        question_id = RandomQuestion(ui.List<eng_question>().Where(q => q.format.Equals("Conversations") && q.active.Equals(true)).Select(q => q.question_id.ToString()).ToArray(), 10),
                        title = PartTitle("Conversations"),
                        description = PartDescription("Conversations"),
                        orderby = 3,
                        active = true
                    };
                    ui.InsertOrUpdate<eng_part>(part_format);

                    // Part 4 takes up to 10 Talks questions.
                    part_format = new eng_part {
                        test_id = test_insert.test_id,
                        format = "Talks",
                        question_id = RandomQuestion(ui.List<eng_question>().Where(q => q.format.Equals("Talks") && q.active.Equals(true)).Select(q => q.question_id.ToString()).ToArray(), 10),
                        title = PartTitle("Talks"),
                        description = PartDescription("Talks"),
                        orderby = 4,
                        active = true
                    };
                    ui.InsertOrUpdate<eng_part>(part_format);
                    // Part 5 takes up to 40 IncompleteSentences questions, the largest part.
                    part_format = new eng_part {
                        test_id = test_insert.test_id,
                        format = "IncompleteSentences",
                        question_id = RandomQuestion(ui.List<eng_question>().Where(q => q.format.Equals("IncompleteSentences") && q.active.Equals(true)).Select(q => q.question_id.ToString()).ToArray(), 40),
                        title = PartTitle("IncompleteSentences"),
                        description = PartDescription("IncompleteSentences"),
                        orderby = 5,
                        active = true
                    };
                    ui.InsertOrUpdate<eng_part>(part_format);

                    // Part 6 takes up to 4 TextCompletion questions.
                    part_format = new eng_part {
                        test_id = test_insert.test_id,
                        format = "TextCompletion",
                        question_id = RandomQuestion(ui.List<eng_question>().Where(q => q.format.Equals("TextCompletion") && q.active.Equals(true)).Select(q => q.question_id.ToString()).ToArray(), 4),
                        title = PartTitle("TextCompletion"),
                        description = PartDescription("TextCompletion"),
                        orderby = 6,
                        active = true
                    };
                    ui.InsertOrUpdate<eng_part>(part_format);
                    // Part 7.1 takes up to 7 ReadingComprehensionSingle questions.
                    part_format = new eng_part {
                        test_id = test_insert.test_id,
                        format = "ReadingComprehensionSingle",
                        question_id = RandomQuestion(ui.List<eng_question>().Where(q => q.format.Equals("ReadingComprehensionSingle") && q.active.Equals(true)).Select(q => q.question_id.ToString()).ToArray(), 7),
                        title = PartTitle("ReadingComprehensionSingle"),
                        description = PartDescription("ReadingComprehensionSingle"),
                        orderby = 7,
                        active = true
                    };
                    ui.InsertOrUpdate<eng_part>(part_format);

                    // Part 7.2 takes up to 4 ReadingComprehensionDouble questions.
                    part_format = new eng_part {
                        test_id = test_insert.test_id,
                        format = "ReadingComprehensionDouble",
                        question_id = RandomQuestion(ui.List<eng_question>().Where(q => q.format.Equals("ReadingComprehensionDouble") && q.active.Equals(true)).Select(q => q.question_id.ToString()).ToArray(), 4),
                        title = PartTitle("ReadingComprehensionDouble"),
                        description = PartDescription("ReadingComprehensionDouble"),
                        orderby = 8,
                        active = true
                    };
                    ui.InsertOrUpdate<eng_part>(part_format);
                    // ui is disposed after the last part is inserted and before Success is
                    // written.
                    ui.Dispose();

                    //end create test
                    context.Response.Write("Success");
                }
            }

            //Show Test
            string show_test = context.Request["show_test"];
            // Lists the member's tests whose options is null or empty, each with a detail URL
            // built from its id and ASCII-converted title. IsNew is always false, and request
            // mirrors isrequest.
            if (!string.IsNullOrEmpty(show_test)) {
                string username = context.Request["user"];
                if (IsMember(username)) {
                    var business = new BusinessLayer<EnglishModelDataContext>();
                    var tests = business.List<eng_test>().AsEnumerable().Where(t => t.username == username)
                            .Where(t => string.IsNullOrEmpty(t.options)).Select(t => new {
                        id = t.test_id,
                        title = t.title,
                        request = t.isrequest,
                        url = Helper.VirtualUrl("client-test-detail", "testId", t.test_id, "tTitle", Helper.ConvertUnicodeToASCII(t.title)),
                        date = t.date,
                        IsNew = false
                    });
                    business.RenderWrite(tests);
                    business.Dispose();
                }
            }
        }

        #region method extend       
        // True when user is the name of the member logged in on this request.
        private bool IsMember(string user) {
            // With no ticket the result is false. The == comparison is ordinal and case-sensitive,
            // so names that differ only in case do not match.
            var ticket = Extension.GetTicket();
            return ticket != null && ticket.Name == user;
        }

        // The user_id of the member logged in on this request, or 0.
        private int MemberId() {
            var ticket = Extension.GetTicket();
            if (ticket == null) return 0;
            // The ticket name takes the same Encrypt(true) form ProcessRequest uses for lookups.
            // SingleOrDefault over an int projection returns 0 when no row exists, so a ticket
            // whose name is missing from core_users also yields 0.
            string user = ticket.Name.Encrypt(true);
            using (var coreDB = new CoreModelDataContext()) {
                return coreDB.core_users.Where(u => u.username.Equals(user)).Select(u => u.user_id).SingleOrDefault();
            }
        }

        /// <summary>
        /// Maps each of the eight format names that create_test uses to its part heading; any other
        /// name returns an empty string.
        /// </summary>
        private string PartTitle(string format) {
            string val = string.Empty;
            switch (format) {
                case "Photos":
                    val = "Part 1: Photos";
                    break;
                case "QuestionResponse":
                    val = "Part 2: Question Response";
                    break;
                case "Conversations":
                    val = "Part 3: Conversations";
                    break;
                case "Talks":
                    val = "Part 4: Talks";
                    break;
                case "IncompleteSentences":
                    val = "Part 5: Incomplete Sentences";
                    break;
                case "TextCompletion":
                    val = "Part 6: Text Completion";
                    break;
                case "ReadingComprehensionSingle":
                    val = "Part 7.1: Reading Comprehension Single";
                    break;
                case "ReadingComprehensionDouble":
                    val = "Part 7.2: Reading Comprehension Double";
                    break;
            }
            return val;
        }

        /// <summary>
        /// Maps the same eight formats to their instructions; the last four share one sentence, and
        /// an unknown format returns an empty string.
        /// </summary>
        private string PartDescription(string format) {
            string val = string.Empty;
            switch (format) {
                case "Photos":
                    val = @"Choose the statements that best describe the pictures.";
                    break;
                case "QuestionResponse":
                    val = @"Listen to the question and choose the best response.";
                    break;
                case "Conversations":
                    val = @"Directions: You will hear some conversations between two people. You will be asked to answer three questions about what the speakers say in each conversation. Select the best response to each question and mark the letter (A), (B), (C) or (D) on your answer sheet. The conversation will be spoken only one time and will not be printed in your test book.";
                    break;
                case "Talks":
                    val = @"Directions:  you will hear some short talk; given by a single speaker. You will be asked to answer three questions about what the speaker says in each short talk. Select the best response to each question and mark the letter (A). (B), (C) or (D) on your answer sheet. The talks will be spoken only one time and will not be printed in your test book.";
                    break;
                case "IncompleteSentences":
                    val = @"Choose the best answer to each question.";
                    break;
                case "TextCompletion":
                    val = @"Choose the best answer to each question.";
                    break;
                case "ReadingComprehensionSingle":
                    val = @"Choose the best answer to each question.";
                    break;
                case "ReadingComprehensionDouble":
                    val = @"Choose the best answer to each question.";
                    break;
            }
            return val;
        }

        /// <summary>
        /// Checks the ranges in turn, and the last one that matches sets the label. Example: 560
        /// fails the 300 to 550 range and passes the over-550-to-590 one, giving Advanced; exactly
        /// 300 gives Intermediate. A score of 299, a negative score or anything above 990 keeps the
        /// Beginning label.
        /// </summary>
        private string Level(int point) {
            string level = "Beginning Level in English";
            if (point >= 300 && point <= 550) level = "Intermediate Level in English";
            if (point > 550 && point <= 590) level = "Advanced Level In English";
            if (point > 590 && point <= 730) level = "Working proficiency in English";
            if (point > 730 && point <= 875) level = "Proficiency in English";
            if (point > 875 && point <= 990) level = "Professional proficiency in English.";
            return level;
        }

        /// <summary>
        /// Picks up to count distinct entries of array in random order and joins them with commas.
        /// Each loop turn redraws until it lands on an entry not yet taken, and the loop runs at
        /// most array.Length times. Example: 3 ids with count 10 yields all three shuffled; 20 ids
        /// with count 10 stops on the 11th turn. An empty array returns an empty string.
        /// </summary>
        private string RandomQuestion(string[] array, int count) {
            string questions = string.Empty;
            var list = new List<string>();
            var ran = new Random();
            if (array.Length > 0) {
                string item;
                for (int i = 0; i < array.Length; i++) {
                    do {
                        item = array[ran.Next(0, array.Length)];
                    } while (list.Contains(item));
                    if (list.Count < count) list.Add(item);
                    else break;
                }
            }
            if (list.Count > 0) questions = string.Join(",", list);
            return questions;
        }
        #endregion

        /// <summary>
        /// Reports to ASP.NET that this handler is not to be reused.
        /// </summary>
        public bool IsReusable {
            get {
                return false;
            }
        }
    }
}
