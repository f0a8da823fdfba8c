namespace CustomerPortal_NewBS4
{
    public partial class Index
    {
        protected global::System.Web.UI.WebControls.TextBox txtGrNo;

        protected global::System.Web.UI.WebControls.Repeater Repeater1;
    }
}
