namespace CustomerPortal_NewBS4
{
    public partial class Datewisereportnew
    {
        protected global::System.Web.UI.WebControls.TextBox txtFromDate;

        protected global::System.Web.UI.WebControls.TextBox txtToDate;

        protected global::System.Web.UI.WebControls.DropDownList ddlStationFrom;

        protected global::System.Web.UI.WebControls.DropDownList ddlStationTo;

        protected global::System.Web.UI.WebControls.Button btnGet;

        protected global::System.Web.UI.WebControls.Button btnExport;

        protected global::System.Web.UI.WebControls.Label errormsg;

        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator1;

        protected global::System.Web.UI.WebControls.GridView Gridtrack;
    }
}
