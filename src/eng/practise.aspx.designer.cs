namespace BRARALOR.eng
{
    public partial class practise
    {
        protected global::System.Web.UI.WebControls.Literal ltrTitle;
        protected global::System.Web.UI.WebControls.Literal ltrDescription;
    }
}
