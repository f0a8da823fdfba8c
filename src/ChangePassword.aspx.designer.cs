namespace CustomerPortal_NewBS4
{
    public partial class ChangePassword
    {
        protected global::System.Web.UI.WebControls.TextBox txtOldPassword;

        protected global::System.Web.UI.WebControls.TextBox txtNewPassword;

        protected global::System.Web.UI.WebControls.TextBox txtConfirmPassword;

        protected global::System.Web.UI.WebControls.Button btnSubmit;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator1;
    }
}
