namespace BRARALOR.administrator
{
    public partial class backend
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl backend_body;

        protected global::System.Web.UI.WebControls.Literal ltrMenu;

        protected global::System.Web.UI.WebControls.Literal ltrUserName;

        protected global::System.Web.UI.WebControls.PlaceHolder breadcrumb_control;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder Content_backend;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder Script_backend;
    }
}
