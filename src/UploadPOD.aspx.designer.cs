namespace CustomerPortal_NewBS4
{
    public partial class UploadPOD
    {
        protected global::System.Web.UI.WebControls.TextBox txtGRNo;
        protected global::System.Web.UI.WebControls.Button btnGetGR;
        protected global::System.Web.UI.WebControls.Label lblerr;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl panelpod;
        protected global::System.Web.UI.WebControls.TextBox txtDRDate;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.TextBox txtRemark;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor upffileclick;
        protected global::System.Web.UI.WebControls.HiddenField hfgrid;
        protected global::System.Web.UI.WebControls.FileUpload fuUpload;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
        protected global::System.Web.UI.WebControls.Button btnUpdatePOD;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor viewPOD;
        protected global::System.Web.UI.WebControls.HiddenField hfImageData;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl grdate;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl stationto;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl consignor;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl consignee;
        protected global::System.Web.UI.WebControls.HiddenField hdnPODUploadSize;
        protected global::System.Web.UI.WebControls.HiddenField hdnPODUploadSizeUnit;
    }
}
