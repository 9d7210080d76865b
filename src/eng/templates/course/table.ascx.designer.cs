namespace BRARALOR.eng.templates.course
{
    public partial class table
    {
        protected global::System.Web.UI.WebControls.Repeater rptTable;
    }
}
