namespace CustomerPortal_NewBS4
{
    public partial class ViewPod
    {
        protected global::System.Web.UI.WebControls.TextBox txtGrNo;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblD;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblDate;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblPOD;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btnmobile;
        protected global::System.Web.UI.WebControls.Image Image1;
    }
}
