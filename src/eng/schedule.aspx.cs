/*
 * Sets the page title, then lists the active schedule entries in a repeater, ordered by their
 * orderby value from highest to lowest.
 */
using System;
using System.Linq;
using VQData;
using VQModel;

namespace BRARALOR.eng
{
    public partial class schedule : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Page.Title = "Lịch khai giảng";
            ScheduleList();
        }

        private void ScheduleList()
        {
            var repository = new UILayer<EnglishModelDataContext>();

            // The query is deferred until DataBind enumerates it, so the repository must stay open
            // until after binding.
            var lstslides1 = repository.List<eng_schedule>().Where(s => s.active.Equals(true)).OrderByDescending(s => s.orderby);

            // The projection renames endate to enddate, and the markup binds that name.
            var lstslides = lstslides1.Select(s => new
            {
                id = s.schedule_id,
                s.title,
                s.createdate,
                enddate = s.endate,
                s.contents
            });

            rptSchedule.DataSource = lstslides;
            rptSchedule.DataBind();

            repository.Dispose();
        }
    }
}
