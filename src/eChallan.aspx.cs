/*
 * Shows a dispatch challan as a report, and either downloads it or previews it. Page_Load reads
 * the challan filters from the query string, passes them to ChallanPrintForPortal_Laser and picks
 * a report layout from the OrgId setting. It runs the report into WebViewer1 and names the PDF
 * after the ChallanNo of the first row. With download=true the PDF is streamed as an attachment.
 * Otherwise saveAsPDF stores it under ~/PDF and points an embedded viewer iframe at it through the
 * hdngrurl hidden field and a startup script, falling back to the download when saving fails.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using DataDynamics.ActiveReports;
using eCargo_dsk.ReportManager;
using eCargo_dsk_Print.ReportManagerNew;

namespace CustomerPortal_NewBS4
{
    public partial class eChallan : System.Web.UI.Page
    {
        /// <summary>
        /// The public base address placed in the preview link. Page_Load sets it before saveAsPDF
        /// reads it, and it stays empty for the default layout.
        /// </summary>
        public string pdfUrl = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            DataSet dsGR = null;
            ActiveReport rptObj = null;
            try
            {
                if (!Page.IsPostBack)
                {
                    // A missing or invalid CId gives 0, which skips all report work, so the page
                    // renders without a challan.
                    Int64 challanId = UtilityUI.ToInt64(Request.QueryString["CId"], 0);
                    String dmobileno = UtilityUI.ToString(Request.QueryString["dmobileno"], "");
                    // A bool converts to 1 or 0 for the @download procedure parameter below.
                    Boolean download = UtilityUI.ToBoolean(Request.QueryString["download"], false);

                    if (challanId > 0)
                    {
                        // Missing query keys become 0 for the numeric ids and "" for the challan
                        // number, and are passed to the procedure as is.
                        dsGR = this.ChallanPrintForPortal_Laser(challanId, UtilityUI.ToString(Request.QueryString["CNo"], ""), UtilityUI.ToInt64(Request.QueryString["BAId"], 0), UtilityUI.ToInt64(Request.QueryString["SFId"], 0), UtilityUI.ToInt64(Request.QueryString["STId"], 0), UtilityUI.ToInt64(Request.QueryString["VId"], 0), UtilityUI.ToInt64(Request.QueryString["DId"], 0), dmobileno, UtilityUI.ToInt32(download, 0));
                        if (dsGR.Tables[0].Rows.Count > 0)
                        {
                            int OrgId = UtilityUI.OrgId();
                            // OrgId 99 and 288 select their own printed layouts and preview hosts.
                            // Any other value gives an empty ActiveReport and a blank pdfUrl.
                            switch (OrgId)
                            {   
                                case 99:
                                    rptObj = new DormetoChallanPrint_PrePrinted(dsGR.Tables[0]);
                                    pdfUrl = "https://challan-a.example";
                                    break;
                                case 288:
                                    rptObj = new ChallanPrint_NorbebexFreight(dsGR.Tables[0]);
                                    pdfUrl = "https://challan-b.example";
                                    break;
                                default:
                                    rptObj = new ActiveReport();
                                    pdfUrl = "";
                                    break;
                            }

                            // Run builds the document pages that downloadAsPDF and saveAsPDF
                            // export from WebViewer1.Report.Document afterwards.
                            rptObj.Run(true);
                            this.WebViewer1.Report = rptObj;
                            // The challan number from the first row drives the label, the page
                            // title and the PDF file name. It falls back to "0" only when the
                            // conversion throws.
                            hdngrno.Value = UtilityUI.ToString(dsGR.Tables[0].Rows[0]["ChallanNo"], "0");
                            lblGR.Text = "eDispatchChallan - " + hdngrno.Value;
                            Page.Title = "eDispatchChallan - " + hdngrno.Value;
                            // For example, challan number C123 gives the file
                            // eDispatchChallan_C123.pdf.
                            hdnfname.Value = String.Format("eDispatchChallan_{0}.pdf", hdngrno.Value);
                            if (download)
                            {
                                downloadAsPDF();
                            }
                            else
                            {
                                saveAsPDF(WebViewer1.Report.Document);
                            }
                        }
                        else
                        {
                            this.WebViewer1.Visible = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure hides the viewer and shows a generic "Error" alert without any
                // detail.
                this.WebViewer1.Visible = false;
                UtilityUI.ShowAlert(this, "Error");
            }
            finally
            {
                if (dsGR != null)
                    dsGR.Dispose();
                if (rptObj != null)
                {
                    // Disposal is deferred to Unload because the viewer still renders the report
                    // after Page_Load returns. Visibility is reset from whether a report was
                    // actually assigned to the viewer.
                    Unload += (s, a) => rptObj.Dispose();
                    this.WebViewer1.Visible = this.WebViewer1.Report != null;
                }
            }
        }
        
        /// <summary>
        /// Passes every filter to the procedure and returns the whole DataSet, which the caller
        /// disposes. The command is always disposed here, and only ApplicationException is
        /// rethrown, with its message.
        /// </summary>
        private DataSet ChallanPrintForPortal_Laser(Int64 challanId, String cNo, Int64 bAId, Int64 sFId, Int64 sTId, Int64 vId, Int64 dId, String dmobileno, int download)
        {
            SqlCommand myCommand = null;
            try
            {
                myCommand = DataManager.getCommandSP("ChallanPrintForPortal_Laser");
                myCommand.Parameters.AddWithValue("@ChallanId", challanId);
                myCommand.Parameters.AddWithValue("@ChallanNo", cNo);
                myCommand.Parameters.AddWithValue("@BranchAgentId", bAId);
                myCommand.Parameters.AddWithValue("@StationFrom", sFId);
                myCommand.Parameters.AddWithValue("@StationTo", sTId);
                myCommand.Parameters.AddWithValue("@VehicleId", vId);
                myCommand.Parameters.AddWithValue("@DriverId", dId);
                myCommand.Parameters.AddWithValue("@dmobileno", dmobileno);
                myCommand.Parameters.AddWithValue("@download", download);

                return DataManager.GetDataSetwithCommand(myCommand);
            }
            catch (ApplicationException e1)
            {
                throw new ApplicationException(e1.Message);
            }
            finally
            {
                if (myCommand != null)
                    myCommand.Dispose();
            }
        }

        private void downloadAsPDF()
        {
            // Streams the PDF and ends the response, so no later page output is sent.
            UtilityUI.downloadAsPDF(WebViewer1.Report.Document, hdnfname.Value, this);
        }

        /// <summary>
        /// Saves the PDF and previews it, or falls back to a direct download when saving fails.
        /// Errors from the link or script steps go to UtilityUI.sendError.
        /// </summary>
        private void saveAsPDF(DataDynamics.ActiveReports.Document.Document document)
        {
            try
            {
                string rslt = UtilityUI.savePDF(document, hdnfname.Value, this);
                if (rslt == "OK")
                {
                    // The link wraps the public file address in the Google Docs embedded viewer.
                    // pdfUrl must therefore be a host that serves this site's /PDF folder
                    // publicly.
                    string link = "https://docs.google.com/gview?embedded=true&url=" + pdfUrl + "/PDF/" + hdnfname.Value;
                    hdngrurl.Value = link;
                    // The script copies the hidden field into the iframe with id pdfviewer. It
                    // finds the field by the client id ContentPlaceHolder1_hdngrurl, so that id
                    // must stay in step with the content placeholder's name.
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "loadpdfJsFunc", "document.getElementById('pdfviewer').src = document.getElementById('ContentPlaceHolder1_hdngrurl').value;var iframe = document.getElementById('pdfviewer');iframe.src = iframe.src;", true);
                    btndownload.HRef = "/PDF/" + hdnfname.Value;
                    // Cleanup runs after the new file is written. Only files older than one hour
                    // are removed, so the file just saved survives for the preview.
                    UtilityUI.deleteTempFiles(this);
                }
                else
                {
                    downloadAsPDF();
                }
            }
            catch (Exception ex)
            { UtilityUI.sendError(ex); }
            finally { }
        }
    }
}
