/*
 * Builds an eDR document for the id in the query string and offers it as a PDF. On the first
 * request, Page_Load loads print data through GRPrintForPortalNew_Laser and picks a report class
 * by organisation ID. Only org 46 with one company and branch pair gets a specific layout; every
 * other case gets an empty ActiveReport. It then runs the report, fills the number, title and
 * file-name fields, and hands the document to saveAsPDF. saveAsPDF either streams the PDF as a
 * download, or saves it and points an iframe viewer at it, falling back to a download when saving
 * fails. The data set and report are disposed in finally on every path.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CustomerPortal_NewBS4;
using System.Data;
using System.Data.SqlClient;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Web;
using DataDynamics.ActiveReports.Export.Pdf;
using eCargo_dsk.ReportManager;

namespace CustomerPortal_BriteZoNew
{
    public partial class eDR : System.Web.UI.Page
    {
        /// <summary>
        /// Base address placed before /PDF/ in the viewer URL. Only the report-selection switch
        /// sets it, and the default case leaves it empty.
        /// </summary>
        public string pdfUrl = "";
        /// <summary>
        /// Taken from the query string's download flag; when true, saveAsPDF streams the file
        /// instead of showing it in the page.
        /// </summary>
        public bool exportpdf = false;
        protected void Page_Load(object sender, EventArgs e)
        {
            DataSet _dsPrint = null;
            ActiveReport _printDocument = null;
            try
            {
                // All work is done on the first request; a postback renders nothing new.
                if (!IsPostBack)
                {

                    // The id is read from the GR key, with 0 as the default when it is missing or
                    // cannot be read.
                    long GRId = UtilityUI.ToInt64(Request.QueryString["GR"], 0);
                    exportpdf = UtilityUI.ToBoolean(Request.QueryString["download"], false);

                   _dsPrint =  GRPrintForPortalNew_Laser(GRId, UtilityUI.ToInt64(Request.QueryString["Cr"], 0), UtilityUI.ToInt64(Request.QueryString["Ce"], 0));

                    // With no rows, the viewer is hidden and no PDF is made or saved.
                    if (_dsPrint.Tables[0].Rows.Count > 0)
                    {
                        int newOrgId = UtilityUI.OrgId();
                        /*==================Print Page again as per Customer industry support ====================*/
                        switch (newOrgId)
                        {
                            case 46:
                                int CompanyId = 0;
                                long BranchId = 0;
                                try
                                {
                                    // Each column has its own try, so a missing or bad value
                                    // zeroes only that field. The pair check below then fails and
                                    // the fallback layout is used.
                                    CompanyId = UtilityUI.ToInt32(_dsPrint.Tables[0].Rows[0]["CompanyId"].ToString(), 0);
                                }
                                catch (Exception ex)
                                {
                                    CompanyId = 0;
                                }
                                try
                                {
                                    BranchId = UtilityUI.ToInt64(_dsPrint.Tables[0].Rows[0]["BranchId"].ToString(), 0);
                                }
                                catch (Exception ex)
                                {
                                    BranchId = 0;
                                }
                                // Example: CompanyId 25 with BranchId 20045 selects the specific
                                // layout. Any other pair under org 46 leaves _printDocument null,
                                // which the fallback below handles.
                                if (CompanyId == 25 && BranchId == 20045)
                                {
                                    _printDocument = new eCargo_dsk.ReportManager.GrPrint_GatimanCargo_Delivered_eGR(_dsPrint);
                                    pdfUrl = "https://portal-b.example";
                                }
                                break;
                            default:
                                _printDocument = new ActiveReport();
                                pdfUrl = "";
                                break;
                            
                        }

                        // Covers every path that picked no layout, so Run and the viewer always
                        // receive a report object.
                        if (_printDocument == null) _printDocument = new ActiveReport();
                        // Run generates the pages that saveAsPDF later reads through
                        // WebViewer1.Report.Document.
                        _printDocument.Run(true);
                        WebViewer1.Report = _printDocument;

                        // DRNo becomes "0" when the cell is empty, and hdndrno then feeds the
                        // label, the page title and the file name.
                        hdndrno.Value = UtilityUI.ToString(_dsPrint.Tables[0].Rows[0]["DRNo"], "0");
                        lblDR.Text = "eDRNo. " + hdndrno.Value;
                        this.Page.Title = "eDR - " + hdndrno.Value;
                        // The name has an eGR_ prefix and no timestamp, so the same DR number
                        // always maps to the same saved file name.
                        hdnfname.Value = string.Format("eGR_{0}.pdf", hdndrno.Value);
                        saveAsPDF(this.WebViewer1.Report.Document);

                    }
                    else
                        WebViewer1.Visible = false;

                }
            }
            catch (Exception ex)
            {
                WebViewer1.Visible = false;
                UtilityUI.ShowAlert(this, "Error");
            }
            finally
            {
                if (_dsPrint != null) { _dsPrint.Dispose(); }
                // These disposals run only after saveAsPDF has returned, so the document is no
                // longer in use.
                if (_printDocument != null)
                {
                    _printDocument.Dispose();
                    WebViewer1.Visible = false;
                }
            }
        }

        /// <summary>
        /// Builds a timestamped name from the DRNo query value, falling back to hdndrno when the
        /// query gives "0" or an empty string. For DRNo 123 the result has the form
        /// eDR_123_yyyyMMddTHHmmss.pdf.
        /// </summary>
        private string getFileName()
        {
            string DRNo = UtilityUI.ToString(Request.QueryString["DRNo"], "0");
            if (DRNo.Equals("0") || DRNo.Equals(""))
            {
                DRNo = hdndrno.Value;
            }
            string fname = string.Format("eDR_{0}_{1}.pdf", DRNo, DateTime.Now.ToString("yyyyMMddTHHmmss"));
            return fname;
        }

        /// <summary>
        /// Errors are reported through sendError rather than thrown, and temporary files are
        /// deleted in finally, so Page_Load always continues to its own finally.
        /// </summary>
        private void saveAsPDF(DataDynamics.ActiveReports.Document.Document document)
        {
            try
            {
                if (exportpdf)
                {
                    UtilityUI.downloadAsPDF(document, hdnfname.Value, this);
                }
                else
                {
                    // Any status other than "OK" falls through to a direct download of the same
                    // document.
                    string status = UtilityUI.savePDF(document, hdnfname.Value, this);
                    if (status == "OK")
                    {
                        // The Google Docs viewer URL is built from pdfUrl followed by the saved
                        // file's /PDF/ path. With an empty pdfUrl, the address given to the viewer
                        // starts at /PDF/.
                        string val = "https://docs.google.com/gview?embedded=true&url=" + pdfUrl + "/PDF/" + hdnfname.Value;
                        hdndrurl.Value = val;
                        // The script finds the hidden field by its rendered client ID, so hdndrurl
                        // must stay inside ContentPlaceHolder1. Assigning iframe.src to itself
                        // makes the frame load again.
                        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "loadpdfJsFunc", "document.getElementById('pdfviewer').src = document.getElementById('ContentPlaceHolder1_hdndrurl').value;" + "var iframe = document.getElementById('pdfviewer');" + "iframe.src = iframe.src;", true);
                        // The download link points at the same saved file under the site's /PDF/
                        // path.
                        btndownload.HRef = "/PDF/" + hdnfname.Value;
                    }
                    else
                    {
                        UtilityUI.downloadAsPDF(document, hdnfname.Value, this);
                    }
                }
            }
            catch (Exception ex)
            {
                UtilityUI.sendError(ex);
            }
            finally
            {
                UtilityUI.deleteTempFiles(this);
            }
        }

        /// <summary>
        /// Loads the print data set for a DR id, consignor and consignee through a stored
        /// procedure. An ApplicationException is rethrown with only its message, and the command is
        /// disposed on every path.
        /// </summary>
        public DataSet GRPrintForPortalNew_Laser(long DRId, long CrId, long CeId)
        {
            SqlCommand _cmd = null;
            try
            {
                _cmd = DataManager.getCommandSP("DrPrintByDrId_Laser_Portal");
                _cmd.Parameters.AddWithValue("@DRId", DRId);
                _cmd.Parameters.AddWithValue("@ConsignorId", CrId);
                _cmd.Parameters.AddWithValue("@ConsigneeId", CeId);
                return DataManager.GetDataSetwithCommand(_cmd);
            }
            catch (ApplicationException ex)
            {
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                if (_cmd != null)
                { _cmd.Dispose(); }
            }
        }

        protected void btnDownloadPDF_Click(object sender, EventArgs e)
        {
            try
            {

            }
            catch (Exception ex)
            {

            }
            finally
            { }
        }
    }
}
