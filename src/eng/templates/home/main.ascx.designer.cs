namespace BRARALOR.eng.templates.home
{
    public partial class main
    {
        protected global::System.Web.UI.WebControls.Repeater rptHot;

        protected global::System.Web.UI.WebControls.Repeater rptCate;

        protected global::System.Web.UI.WebControls.Repeater rptCateNews;

        protected global::System.Web.UI.WebControls.Repeater rptCourse;
    }
}
