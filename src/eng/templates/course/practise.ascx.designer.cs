namespace BRARALOR.eng.templates.course
{
    public partial class practise
    {
        protected global::System.Web.UI.WebControls.Repeater rptPractise;
    }
}
