namespace BRARALOR.eng
{
    public partial class schedule
    {
        protected global::System.Web.UI.WebControls.Repeater rptSchedule;
    }
}
