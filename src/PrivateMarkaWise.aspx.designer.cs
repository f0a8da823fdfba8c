namespace CustomerPortal_NewBS4
{
    public partial class PrivateMarkaWise
    {
        protected global::System.Web.UI.WebControls.TextBox txtPrivateMarka;

        protected global::System.Web.UI.WebControls.Repeater Repeater1;
    }
}
