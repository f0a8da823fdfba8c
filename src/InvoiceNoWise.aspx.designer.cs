namespace CustomerPortal_NewBS4
{
    public partial class InvoiceNoWise
    {
        protected global::System.Web.UI.WebControls.TextBox txtInvoiceNo;

        protected global::System.Web.UI.WebControls.Repeater Repeater1;
    }
}
