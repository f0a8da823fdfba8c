namespace CustomerPortal_NewBS4
{
    public partial class Login
    {
        protected global::System.Web.UI.WebControls.TextBox txtUserName;

        protected global::System.Web.UI.WebControls.TextBox txtPassword;

        protected global::System.Web.UI.WebControls.Label msg;

        protected global::System.Web.UI.WebControls.Button btnTrackShipment;
    }
}
