namespace BRARALOR.eng
{
    public partial class testdetail
    {
        protected global::System.Web.UI.WebControls.Literal ltrDethi;
    }
}
