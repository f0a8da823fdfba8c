namespace CustomerPortal_NewBS4
{
    public partial class PickupRequestEntry
    {
        protected global::System.Web.UI.WebControls.TextBox txtPickupFromTime;

        protected global::System.Web.UI.WebControls.TextBox txtPickupAddress;

        protected global::System.Web.UI.WebControls.DropDownList ddlStationFrom;

        protected global::System.Web.UI.WebControls.DropDownList ddlStationTo;

        protected global::System.Web.UI.WebControls.DropDownList ddlPackage;

        protected global::System.Web.UI.WebControls.TextBox txtMobileNoFrom;

        protected global::System.Web.UI.WebControls.TextBox txtDeliveryAddress;

        protected global::System.Web.UI.WebControls.TextBox txtMobileNoTo;

        protected global::System.Web.UI.WebControls.TextBox txtContent;

        protected global::System.Web.UI.WebControls.TextBox txtWeight;

        protected global::System.Web.UI.WebControls.TextBox txtQuantity;

        protected global::System.Web.UI.WebControls.TextBox txtEWBNo;

        protected global::System.Web.UI.WebControls.TextBox txtInvoiceNo;

        protected global::System.Web.UI.WebControls.TextBox txtInvoiceValue;

        protected global::System.Web.UI.WebControls.TextBox txtPONumber;

        protected global::System.Web.UI.WebControls.TextBox txtRemark;
    }
}
