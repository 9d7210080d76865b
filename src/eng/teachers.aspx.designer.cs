namespace BRARALOR.eng
{
    public partial class teachers
    {
        protected global::System.Web.UI.WebControls.Repeater rptTeach;
    }
}
