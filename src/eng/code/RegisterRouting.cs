/*
 * Fills the route table at startup. Public pages go through MapPage, which points a URL at an
 * .aspx file under ~/eng, requires its id parameter to be digits and gives every other parameter a
 * default. The popup question route is mapped directly because its id takes a different pattern.
 * Fixed handler URLs are then bound to one handler instance each.
 */
using System;
using System.Web.Routing;

namespace BRARALOR.eng.code
{
    /// <summary>
    /// Registers the public page routes (client-*) and the routes of the handlers in eng/handlers.
    /// </summary>
    public class RegisterRouting
    {
        public static void RewriteUrl(RouteCollection routes)
        {
            #region pages
            // An empty URL maps the site root, and trang-chu maps to the same index page.
            MapPage(routes, "client-index", "", "index");
            MapPage(routes, "client-home", "trang-chu", "index");
            MapPage(routes, "client-login", "dang-nhap", "login");
            MapPage(routes, "client-register", "dang-ky", "register");
            MapPage(routes, "client-profile", "thanh-vien", "profile");
            // Both category URLs open category.aspx; only the first two path segments differ.
            MapPage(routes, "client-category", "danh-muc/{categoryId}/{cTitle}", "category", "categoryId");
            MapPage(routes, "client-category-introduction", "gioi-thieu/danh-muc/{categoryId}/{cTitle}", "category", "categoryId");
            MapPage(routes, "client-news-detail", "tin-tuc/{newsId}/{Title}", "news", "newsId");
            MapPage(routes, "client-introduction", "gioi-thieu/{introductionId}/{iTitle}", "introduction", "introductionId");
            MapPage(routes, "client-course-detail", "khoa-hoc/{courseId}/{cTitle}", "course", "courseId");
            MapPage(routes, "client-table-detail", "chu-de/{tableId}/{cTitle}/{tTitle}", "table", "tableId");
            MapPage(routes, "client-lecture-detail", "bai-giang/{lectureId}/{cTitle}/{tTitle}/{lTitle}", "lecture", "lectureId");
            MapPage(routes, "client-practise-detail", "luyen-tap/{practiseId}/{cTitle}/{pTitle}", "practise", "practiseId");
            MapPage(routes, "client-test-detail", "de-thi/{testId}/{tTitle}", "testdetail", "testId");
            MapPage(routes, "client-teacher", "giao-vien", "teachers");
            // The teacher detail URL opens top.aspx, not teachers.aspx; teacherId must be digits.
            MapPage(routes, "client-teacher-detail", "giao-vien/{teacherId}", "top", "teacherId");
            MapPage(routes, "client-schedule", "thoi-khoa-bieu", "schedule");
            MapPage(routes, "client-classroom", "khai-giang", "classroomdetail");
            MapPage(routes, "client-contact", "lien-he", "contact");
            // "42_3" (part 3 of question 42) is allowed too: the page cuts the part off.
            routes.MapPageRoute("client-popup-question", "popup/question/{questionId}", "~/eng/popupQuestion.aspx", false,
                new RouteValueDictionary(), new RouteValueDictionary { { "questionId", @"\d+(_\d+)?" } });
            #endregion

            #region handlers
            // Each route receives a single handler instance created here, once per route.
            routes.Add("Client_Master_Handler", new Route("eng/master/handler", new handlers.masterHandler()));
            routes.Add("Client_Lecture_Handler", new Route("eng/lecture/handler", new handlers.LectureHandler()));
            routes.Add("Client_Test_Handler", new Route("eng/test/handler", new handlers.TestHandler()));
            routes.Add("Client_Profile_Handler", new Route("eng/profile/handler", new handlers.ProfileHandler()));
            routes.Add("Client_Register_Handler", new Route("eng/register/handler", new handlers.RegisterHandler()));
            routes.Add("Client_Question_Handler", new Route("eng/question/handler", new handlers.QuestionHandler()));
            #endregion
        }

        /// <summary>
        /// Maps url to ~/eng/{page}.aspx. The id parameter, when given, must be digits; every other
        /// parameter is a slug with a default, so an empty title still gives a URL.
        /// </summary>
        private static void MapPage(RouteCollection routes, string name, string url, string page, string id = null)
        {
            RouteValueDictionary defaults = new RouteValueDictionary();
            RouteValueDictionary constraints = new RouteValueDictionary();
            // Only the id parameter is restricted to digits; title slugs accept any text.
            if (id != null) constraints.Add(id, @"\d+");
            foreach (string segment in url.Split('/'))
            {
                // For khoa-hoc/{courseId}/{cTitle} with id courseId, only cTitle gets the default
                // "-", and literal segments are skipped. With no id, "{" + null + "}" is "{}",
                // which no segment equals, so every parameter gets a default.
                if (segment.StartsWith("{") && segment != "{" + id + "}") defaults.Add(segment.Trim('{', '}'), "-");
            }
            // The false argument is checkPhysicalUrlAccess, so no file-level access check runs
            // against the .aspx path.
            routes.MapPageRoute(name, url, "~/eng/" + page + ".aspx", false, defaults, constraints);
        }
    }
}
