/*
 * Sets up the application's URL routing once at startup. Application_Start passes the global route
 * table to RegisterRoutes. RegisterRoutes first lets two other routing sources add their routes,
 * then maps each admin and English-admin "handler" path to a handler object created on the spot.
 * Routes are tried in the order they were added, so this call order decides which route wins when
 * two patterns match the same URL. The static Module field and the empty Init and
 * Application_Error add no behaviour of their own during a request.
 */
using System;
using System.Web;
using System.Web.Routing;
using System.Web.Security;
using System.Web.SessionState;

namespace BRARALOR
{
    public class Global : System.Web.HttpApplication
    {
        /// <summary>
        /// Static, so it is created once per application domain and shared by every HttpApplication
        /// instance that ASP.NET creates.
        /// </summary>
        public static System.Web.IHttpModule Module = new administrator.common.SecurityHttpmodule();
        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Runs once when the application starts, so the shared RouteTable.Routes is filled exactly
        /// once.
        /// </summary>
        protected void Application_Start(object sender, EventArgs e)
        {
            RegisterRoutes(RouteTable.Routes);
        }

        public static void RegisterRoutes(RouteCollection routes)
        {
            // These two sources register before the fixed admin routes, so any of their patterns
            // that also match an admin path take precedence.
            eng.code.RegisterRouting.RewriteUrl(routes);
            administrator.common.ReadXML.Routing(routes);
            // Each route keeps this one handler instance for every request it matches. Route names
            // must be unique, because RouteCollection.Add throws on a name that is already
            // registered.
            routes.Add("Admin_Index_Handler", new Route("admin/index/handler", new administrator.core.handlers.core_IndexHandler()));
            routes.Add("Admin_Login_Handler", new Route("admin/login/handler", new administrator.core.handlers.core_LoginHandler()));
            routes.Add("Admin_Configs_Handler", new Route("admin/configs/handler", new administrator.core.handlers.core_ConfigHandler()));
            routes.Add("Admin_Advertisements_Handler", new Route("admin/advertisement/handler", new administrator.core.handlers.core_AdvertisementsHandler()));
            routes.Add("Admin_Event_Handler", new Route("admin/event/handler", new administrator.core.handlers.core_EventHandler()));
            routes.Add("Admin_Contact_Handler", new Route("admin/contact/handler", new administrator.core.handlers.core_ContactHandler()));
            routes.Add("Admin_FAQ_Handler", new Route("admin/faq/handler", new administrator.core.handlers.core_FaqHandler()));
            routes.Add("Admin_Membership_Handler", new Route("admin/membership/handler", new administrator.core.handlers.core_MembershipHandler()));
            routes.Add("Admin_Files_Handler", new Route("admin/files/handler", new administrator.core.handlers.UploadsHandler()));
            routes.Add("Admin_News_Handler", new Route("admin/news/handler", new administrator.core.handlers.core_NewsHandler()));
            routes.Add("Admin_Product_Handler", new Route("admin/product/handler", new administrator.core.handlers.core_ProductHandler()));
            routes.Add("Admin_Intro_Handler", new Route("admin/introduction/handler", new administrator.core.handlers.core_IntroductionHandler()));
            routes.Add("Admin_Category_Handler", new Route("admin/category/handler", new administrator.core.handlers.core_CategoryHandler()));
            routes.Add("Admin_Tag_Handler", new Route("admin/tag/handler", new administrator.core.handlers.core_TagHandler()));

            // The English-admin handlers all live under admin/english/. Their route names only
            // have to be unique, so the schedule route's name lacking the English prefix changes
            // nothing.
            routes.Add("Admin_English_Course_Handler", new Route("admin/english/course/handler", new administrator.english.handlers.eng_CourseHandler()));
            routes.Add("Admin_English_Test_Handler", new Route("admin/english/test/handler", new administrator.english.handlers.eng_TestHandler()));
            routes.Add("Admin_English_Lecture_Handler", new Route("admin/english/lecture/handler", new administrator.english.handlers.eng_LectureHandler()));
            routes.Add("Admin_English_Excercise_Handler", new Route("admin/english/excercise/handler", new administrator.english.handlers.eng_ExcerciseHandler()));
            routes.Add("Admin_English_Classroom_Handler", new Route("admin/english/classroom/handler", new administrator.english.handlers.eng_ClassroomHandler()));
            routes.Add("Admin_English_Tabletime_Handler", new Route("admin/english/tabletime/handler", new administrator.english.handlers.eng_TabletimeHandler()));
            routes.Add("Admin_Schedule_Handler", new Route("admin/english/schedule/handler", new administrator.english.handlers.eng_ScheduleHandler()));
            routes.Add("Admin_English_Question_Handler", new Route("admin/english/question/handler", new administrator.english.handlers.eng_QuestionHandler()));
            routes.Add("Admin_English_Teacher_Handler", new Route("admin/english/teacher/handler", new administrator.english.handlers.eng_TeacherHandler()));
            routes.Add("Admin_English_Level_Handler", new Route("admin/english/level/handler", new administrator.english.handlers.eng_LevelHandler()));
            routes.Add("Admin_English_Code_Handler", new Route("admin/english/code/handler", new administrator.english.handlers.eng_CodeHandler()));
        }

        /// <summary>
        /// Empty, so unhandled errors fall through to ASP.NET's default error handling.
        /// </summary>
        protected void Application_Error(object sender, EventArgs e)
        {
        }
    }
}
