namespace CustomerPortal_NewBS4
{
    public partial class PartNameWise
    {
        protected global::System.Web.UI.WebControls.TextBox txtPartNo;

        protected global::System.Web.UI.WebControls.Repeater Repeater1;
    }
}
