namespace BRARALOR.eng
{
    public partial class top
    {
        protected global::System.Web.UI.WebControls.Repeater rptTeach;
    }
}
