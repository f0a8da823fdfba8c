namespace CustomerPortal_NewBS4
{
    public partial class ForgetPassword1
    {
        protected global::System.Web.UI.WebControls.TextBox txtEmailId;

        protected global::System.Web.UI.WebControls.Label Label1;
    }
}
