/*
 * Renders one table page chosen by the tableId route value. It loads the table and its course,
 * shows the course as a link and the table title, then lists one of two things: the table's child
 * tables, each with its own active lectures, or, when there are no children, the table's own
 * active lectures. Page_Load parses the route and calls ViewTable only for a positive id.
 * ViewTable opens one UILayer, builds deferred queries that run while the repeaters bind, and
 * disposes the layer afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VQData;
using VQModel;
using BRARALOR.common;

namespace BRARALOR.eng
{
    public partial class table : System.Web.UI.Page
    {
        /// <summary>
        /// Table id taken from the route; it is reset to 0 on every load before parsing.
        /// </summary>
        private int Id;
        protected void Page_Load(object sender, EventArgs e)
        {
            Id = 0;
            // TryParse leaves Id at 0 for a missing or non-numeric value such as "abc", so
            // ViewTable is skipped and no table data is shown.
            if (this.Page.RouteData.Values["tableId"] != null) int.TryParse(this.Page.RouteData.Values["tableId"].ToString(), out Id);
            if (Id > 0)
            {
                ViewTable(Id);
            }
        }
        private void ViewTable(int Id)
        {
            UILayer<EnglishModelDataContext> ui = new UILayer<EnglishModelDataContext>();
            // If no table has this id, nothing is bound and the method goes straight to disposing
            // the layer.
            eng_table table = ui.Get<eng_table>(t => t.table_id.Equals(Id));
            if (table != null)
            {
                /*****parent_course*****/
                eng_course course = ui.Get<eng_course>(c => c.course_id.Equals(table.course_id));
                if (course != null)
                {
                    // The course link's route values are the course id and the course title passed
                    // through ConvertUnicodeToASCII; the link text is the plain title.
                    string cUrl = Helper.VirtualUrl("client-course-detail", "courseId", course.course_id, "cTitle", Helper.ConvertUnicodeToASCII(course.title));
                    ltrCourse.Text = "<a href=" + cUrl + ">" + course.title + "</a>";
                }
                /*****parent_table*****/
                ltrTitle.Text = table.title;
                // One title fills the heading, the active breadcrumb item and the browser title.
                ltrActive.Text = table.title;
                this.Page.Title = table.title;

                // child tables of this table
                var tItems = from t in ui.List<eng_table>().AsEnumerable()
                             where t.parent.Equals(Id)
                             orderby t.@orderby
                             select new
                             {
                                 // Child tables sort ascending by orderby, while their lectures
                                 // sort descending. A child without an image falls back to the
                                 // default picture.
                                 Id = t.table_id,
                                 Title = t.title,
                                 Images = !string.IsNullOrEmpty(t.images) ? t.images : "/eng/img/no_image.png",
                                 lectures = from l in ui.List<eng_lecture>().AsEnumerable()
                                            where l.active.Equals(true) && l.table_id.Equals(t.table_id)
                                            orderby l.@orderby descending
                                            select new
                                            {
                                                // Id and Level come from the lecture's own table,
                                                // which is the child t, so every lecture in a group
                                                // carries that child's id and level. Status is
                                                // "member" when the lecture has a non-empty code and
                                                // "free" otherwise.
                                                Id = l.eng_table.table_id,
                                                Title = l.title,
                                                Level = l.eng_table.level,
                                                Images = !string.IsNullOrEmpty(l.images) ? l.images : "/eng/img/no_image.png",
                                                Url = Helper.VirtualUrl("client-lecture-detail",
                            "cTitle", Helper.ConvertUnicodeToASCII(l.eng_table.eng_course.title),
                            "tTitle", Helper.ConvertUnicodeToASCII(l.eng_table.title),
                            "lectureId", l.lecture_id, "lTitle", Helper.ConvertUnicodeToASCII(l.title)),
                                                status = !string.IsNullOrEmpty(l.code) ? "member" : "free",
                                            }
                             };
                // Count runs the whole query once and DataBind runs it again, nested lecture
                // queries included. Both happen before ui.Dispose at the end.
                if (tItems.Count() > 0)
                {
                    rptTable.DataSource = tItems;
                    rptTable.DataBind();
                }
                else
                {
                    /*****lectures*****/
                    var lst = from l in ui.List<eng_lecture>().AsEnumerable()
                              where l.active.Equals(true) && l.table_id.Equals(Id)
                              orderby l.@orderby descending
                              select new
                              {
                                  // Same projection as the nested lectures, but filtered on this
                                  // table's own id. A table with no children and no active
                                  // lectures binds an empty list.
                                  Id = l.eng_table.table_id,
                                  Title = l.title,
                                  Level = l.eng_table.level,
                                  Images = !string.IsNullOrEmpty(l.images) ? l.images : "/eng/img/no_image.png",
                                  Url = Helper.VirtualUrl("client-lecture-detail",
                           "cTitle", Helper.ConvertUnicodeToASCII(l.eng_table.eng_course.title),
                           "tTitle", Helper.ConvertUnicodeToASCII(l.eng_table.title),
                           "lectureId", l.lecture_id, "lTitle", Helper.ConvertUnicodeToASCII(l.title)),
                                  status = !string.IsNullOrEmpty(l.code) ? "member" : "free",
                              };
                    rptLectureNoTable.DataSource = lst;
                    rptLectureNoTable.DataBind();
                }

            }
            // Reached whether or not the table was found, after all binding is done.
            ui.Dispose();
        }
    }
}
