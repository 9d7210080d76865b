namespace BRARALOR.eng
{
    public partial class newsdetail
    {
        protected global::System.Web.UI.WebControls.Literal ltrCategory;

        protected global::System.Web.UI.WebControls.Repeater rptNews;

        protected global::System.Web.UI.WebControls.Repeater rptRelate;
    }
}
