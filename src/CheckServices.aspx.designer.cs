namespace CustomerPortal_NewBS4
{
    public partial class CheckServices
    {
        protected global::System.Web.UI.WebControls.TextBox txtPincodeFrom;

        protected global::System.Web.UI.WebControls.Label lblPincodeFrom;

        protected global::System.Web.UI.WebControls.Label lblPincodeFromIsODA;

        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;

        protected global::System.Web.UI.WebControls.TextBox txtPincodeTo;

        protected global::System.Web.UI.WebControls.Label lblPincodeTo;

        protected global::System.Web.UI.WebControls.Label lblPincodeToIsODA;

        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;

        protected global::System.Web.UI.WebControls.Button btnSubmit;

        protected global::System.Web.UI.WebControls.Label lblerror;
    }
}
