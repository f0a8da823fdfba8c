namespace CustomerPortal_NewBS4
{
    public partial class ViewBill
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::DataDynamics.ActiveReports.Web.WebViewer WebViewer1;
    }
}
