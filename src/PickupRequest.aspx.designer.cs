namespace CustomerPortal_NewBS4
{
    public partial class PickupRequest
    {
        protected global::System.Web.UI.WebControls.TextBox txtFromDate;

        protected global::System.Web.UI.WebControls.TextBox txtToDate;

        protected global::System.Web.UI.WebControls.Repeater Repeater1;
    }
}
