namespace CustomerPortal_NewBS4
{
    public partial class eChallan
    {
        protected global::System.Web.UI.WebControls.Label lblGR;

        protected global::System.Web.UI.WebControls.HiddenField hdngrno;

        protected global::System.Web.UI.WebControls.HiddenField hdngrurl;

        protected global::System.Web.UI.WebControls.HiddenField hdnfname;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor btndownload;

        protected global::DataDynamics.ActiveReports.Web.WebViewer WebViewer1;
    }
}
