namespace BRARALOR.administrator.english.level
{
    public partial class view
    {
        protected global::System.Web.UI.WebControls.Literal ltrUserName;

        protected global::System.Web.UI.WebControls.Literal ltrEmail;

        protected global::System.Web.UI.WebControls.Literal ltrFullName;

        protected global::System.Web.UI.WebControls.Literal ltrAddress;

        protected global::System.Web.UI.WebControls.Literal ltrPhone;
    }
}
