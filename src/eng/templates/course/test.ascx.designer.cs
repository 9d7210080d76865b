namespace BRARALOR.eng.templates.course
{
    public partial class test
    {
        protected global::System.Web.UI.WebControls.Repeater rptTest;
    }
}
