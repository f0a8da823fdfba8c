namespace CustomerPortal_NewBS4
{
    public partial class EWayBillNoWise
    {
        protected global::System.Web.UI.WebControls.TextBox txtGrNo;

        protected global::System.Web.UI.WebControls.Repeater Repeater1;

        protected global::System.Web.UI.WebControls.Label lblerror;
    }
}
