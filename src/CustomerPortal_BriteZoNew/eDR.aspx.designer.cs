namespace CustomerPortal_BriteZoNew
{
    public partial class eDR
    {
        protected global::System.Web.UI.WebControls.Label lblDR;

        protected global::System.Web.UI.WebControls.HiddenField hdndrno;

        protected global::System.Web.UI.WebControls.HiddenField hdndrurl;

        protected global::System.Web.UI.WebControls.HiddenField hdnfname;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor btndownload;

        protected global::DataDynamics.ActiveReports.Web.WebViewer WebViewer1;
    }
}
