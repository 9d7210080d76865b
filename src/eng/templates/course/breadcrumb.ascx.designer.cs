namespace BRARALOR.eng.templates.course
{
    public partial class breadcrumb
    {
        protected global::System.Web.UI.WebControls.Literal ltrTitle;

        protected global::System.Web.UI.WebControls.Literal ltrUrl;
    }
}
