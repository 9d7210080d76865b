/*
 * Renders a lecture detail page from the lectureId route value and the signed-in user's name. It
 * loads the active lecture with its table and course as a projected anonymous object. A lecture
 * with a code is shown only to members whose options value is in that code list. For a shown
 * lecture it increments the hit counter, fills the breadcrumb literals, sets the media URL, type
 * and poster that the markup reads through the static fields, and binds other active lectures of
 * the same level. Page_Load resets the statics first because they persist on the thread between
 * requests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VQData;
using VQModel;
using BRARALOR.common;

namespace BRARALOR.eng
{
    public partial class lecturedetail : System.Web.UI.Page
    {

        /// <summary>
        /// Set to true when the lecture is gated and the viewer may not see it.
        /// </summary>
        [ThreadStatic]
        public static bool memberOnly = false;
        [ThreadStatic]
        public static string username = string.Empty;
        [ThreadStatic]
        public static int lectureId = 0;
        /// <summary>
        /// Holds the absolute URL of the lecture's media, or of a default trailer when the lecture
        /// has none.
        /// </summary>
        [ThreadStatic]
        public static string files = string.Empty;
        /// <summary>
        /// Holds the file extension without its dot, with m4v as the fallback.
        /// </summary>
        [ThreadStatic]
        public static string mime = string.Empty;
        /// <summary>
        /// Holds the poster image path; the projection supplies a stock background when the lecture
        /// has no image.
        /// </summary>
        [ThreadStatic]
        public static string poster = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            // ThreadStatic fields keep the values of the previous request served on the same
            // thread, so each is reset before use.
            memberOnly = false;
            username = string.Empty;
            lectureId = 0;
            files = string.Empty;
            mime = string.Empty;
            poster = string.Empty;

            var ticket = Extension.GetTicket();
            // Without a ticket, username stays empty, and a gated lecture then treats the viewer
            // as anonymous.
            if (ticket != null) username = ticket.Name;

            if (RouteData.Values["lectureId"] != null) int.TryParse(RouteData.Values["lectureId"].ToString(), out lectureId);

            if (lectureId > 0)
            {
                ViewLectureDetail(lectureId);
            }
        }

        private void ViewLectureDetail(int Id)
        {
            var repository = new UILayer<EnglishModelDataContext>();

            // The projection turns newlines in the English and Vietnamese texts into HTML breaks.
            // It derives mime from the file extension, so /uploads/a.mp4 gives mp4. Table and
            // course fields are pulled through the navigation properties.
            var lecture = repository.Get<eng_lecture>(l => l.lecture_id.Equals(Id) && l.active.Equals(true),
                                                      l => new
                                                               {
                                                                   id = l.lecture_id,
                                                                   l.title,
                                                                   l.files,
                                                                   mime = l.files != null ? Path.GetExtension(l.files).Replace(".", "") : string.Empty,

                                                                   english = l.english.Replace("\n", "</br>"),
                                                                   vietnam = l.vietnam.Replace("\n", "</br>"),
                                                                   l.note,
                                                                   tableId = l.eng_table.table_id,
                                                                   tTitle = l.eng_table.title,
                                                                   courseId = l.eng_table.eng_course.course_id,
                                                                   cTitle = l.eng_table.eng_course.title,
                                                                   l.eng_table.level,
                                                                   l.hit,
                                                                   images = !string.IsNullOrEmpty(l.images) ? l.images : "/eng/img/bg3.jpg",
                                                                   l.question_id,
                                                                   l.code
                                                               });


            if (lecture != null)
            {

                // The result is an anonymous object, so each field is read by name through
                // GetValue.
                var code = repository.GetValue(lecture, "code");
 
                // A non-empty code marks the lecture as member-only; a null or empty code shows it
                // to everyone.
                if (code != null && !string.IsNullOrEmpty(code.ToString()))
                {
                    if (!string.IsNullOrEmpty(username))
                    {
                        // Finds the member by its encrypted username;
                        // .options is read straight off the result.
                        var member = repository.Get<core_user>(m => m.username.Equals(Extension.Encrypt(username, true))).options;
                        // The code is a comma-separated list, and the lecture shows only when one
                        // entry equals the member's options value exactly. With code A,B and
                        // options B it matches; an entry with a leading space does not.
                        if (code.ToString().Split(',').Contains(member))
                        {
                            rptLecture.DataSource = new List<object> { lecture };
                            rptLecture.DataBind();
                        }
                        else
                        {
                            // A member without a matching option gets the notice and memberOnly
                            // for the markup, then returns early. That skips the hit count, the
                            // media fields and the related list.
                            ltrMessage.Text = "<h3 class=\"text-center text-danger\">Request Membership Only, Contact Administrator Hotline:0900000000 Email:contact@school.example</h3><BR>";
                            memberOnly = true;
                            repository.Dispose();
                            return;
                        }
                    }
                    else
                    {
                        // An anonymous viewer of a gated lecture gets the same notice and the same
                        // early return.
                        ltrMessage.Text = "<h3 class=\"text-center text-danger\">Request Membership Only, Contact Administrator Hotline:0900000000 Email:contact@school.example</h3><BR>";
                        memberOnly = true;
                        repository.Dispose();
                        return;
                    }
                }
                else
                {

                    rptLecture.DataSource = new List<object> { lecture };
                    rptLecture.DataBind();
                }

                var id = repository.GetValue(lecture, "id");
                var title = repository.GetValue(lecture, "title");

                var hit = repository.GetValue(lecture, "hit");

                // The hit value is unboxed as int and written back increased by one, so each shown
                // view counts once.
                repository.Update<eng_lecture>(id, "hit", (int)hit + 1);

                var courseId = repository.GetValue(lecture, "courseId");
                var cTitle = repository.GetValue(lecture, "cTitle");
                var tableId = repository.GetValue(lecture, "tableId");
                var tTitle = repository.GetValue(lecture, "tTitle");
                var level = repository.GetValue(lecture, "level");
                var question_id = repository.GetValue(lecture, "question_id");

                files = Convert.ToString(repository.GetValue(lecture, "files"));
                if (!string.IsNullOrEmpty(files)) files = "http://" + HttpContext.Current.Request.Url.Authority + files;
                else files = "http://" + HttpContext.Current.Request.Url.Authority + "/uploads/Video/bigbuckbunnytrailer.m4v";

                // An empty mime, from a missing file or one without an extension, falls back to
                // m4v to match the default trailer.
                mime = repository.GetValue(lecture, "mime").ToString();
                if (string.IsNullOrEmpty(mime)) mime = "m4v";

                var images = repository.GetValue(lecture, "images");
                poster = images.ToString();

                ltrTitle.Text = title.ToString();
                Page.Title = title.ToString();

                // The URL slugs use ASCII-converted titles, while the link text keeps the original
                // title.
                var urlCourse = Helper.VirtualUrl("client-course-detail", "courseId", courseId, "cTitle", Helper.ConvertUnicodeToASCII(cTitle.ToString()));
                ltrCourse.Text = "<a href=" + urlCourse + ">" + cTitle.ToString() + "</a>";

                var urlTable = Helper.VirtualUrl("client-table-detail", "cTitle", Helper.ConvertUnicodeToASCII(cTitle.ToString()), "tableId", tableId, "tTitle", Helper.ConvertUnicodeToASCII(tTitle.ToString()));
                ltrTable.Text = "<a href=" + urlTable + ">" + tTitle.ToString() + "</a>";

                ltrLevel.Text = level.ToString();

                // After AsEnumerable, the filter and the URL building run in memory. The filter
                // keeps other active lectures whose trimmed table level equals this lecture's
                // level. Each one is typed member or free by whether it has a code, and gets a
                // placeholder image when it has none.
                var lstslides = repository.List<eng_lecture>().AsEnumerable().Where(l => l.active.Equals(true) && !l.lecture_id.Equals(id) && l.eng_table.level != null && l.eng_table.level.Trim().Equals(level)).Select(
                    l => new
                    {
                        id = l.lecture_id,
                        courseId = l.eng_table.course_id,
                        title = l.title,
                        images = (!string.IsNullOrEmpty(l.images)) ? l.images : "/eng/img/no_image_80.png",
                        url = Helper.VirtualUrl("client-lecture-detail",
                                                             "cTitle", Helper.ConvertUnicodeToASCII(l.eng_table.eng_course.title),
                                                             "tTitle", Helper.ConvertUnicodeToASCII(l.eng_table.title),
                                                             "lectureId", l.lecture_id,
                                                             "lTitle", Helper.ConvertUnicodeToASCII(l.title)),
                        l.hit,
                        atext = "",
                        l.eng_table.level,
                        type = !string.IsNullOrEmpty(l.code) ? "member" : "free"
                        
                    }).ToList();

                rptLectureRelate.DataSource = lstslides;
                rptLectureRelate.DataBind();
                    
            
            }

            // This is reached only on paths that did not return early; the gated paths dispose
            // before returning.
            repository.Dispose();
        }
    }
}
