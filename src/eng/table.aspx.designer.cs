namespace BRARALOR.eng
{
    public partial class table
    {
        protected global::System.Web.UI.WebControls.Literal ltrCourse;

        protected global::System.Web.UI.WebControls.Literal ltrTitle;

        protected global::System.Web.UI.WebControls.Literal ltrActive;

        protected global::System.Web.UI.WebControls.Repeater rptTable;

        protected global::System.Web.UI.WebControls.Repeater rptLectureNoTable;
    }
}
