namespace CustomerPortal_NewBS4
{
    public partial class Home
    {
        protected global::System.Web.UI.WebControls.Label lblTodaysShipments;

        protected global::System.Web.UI.WebControls.Label lblYesterdayShipments;

        protected global::System.Web.UI.WebControls.Label lblTotalShipments;

        protected global::System.Web.UI.WebControls.Label lblTotalBookedShipments;

        protected global::System.Web.UI.WebControls.Label lblTotalInTransitShipments;

        protected global::System.Web.UI.WebControls.Label lblTotalDeliveredShipments;
    }
}
