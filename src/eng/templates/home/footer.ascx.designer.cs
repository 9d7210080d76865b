namespace BRARALOR.eng.templates.home
{
    public partial class footer
    {
        protected global::System.Web.UI.WebControls.Literal ltrInfoCompany;

        protected global::System.Web.UI.WebControls.Repeater rptLecture;
    }
}
