/*
 * Builds an eGR document for the GR id in the query string and offers it as a PDF. On the first
 * request, Page_Load loads print data through GRPrintForPortalNew_Laser and uses the organisation
 * ID to pick a report class and the pdfUrl base for that organisation. A few organisations also
 * choose by the company or branch found in the data. It then runs the report, fills the GR number,
 * page title and file name, and hands the document to saveAsPDF. saveAsPDF either streams the PDF
 * as a download, or saves it under /PDF/ and loads it into an iframe through a viewer URL, falling
 * back to a download if saving fails. The data set and report are disposed in finally on every
 * path.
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
    public partial class eGR : System.Web.UI.Page
    {
        /// <summary>
        /// Base address placed before /PDF/ in the viewer URL. Only the switch sets it, and its
        /// value depends on the organisation; the default case leaves it empty.
        /// </summary>
        public string pdfUrl = "";
        /// <summary>
        /// Read from the download query flag; when true, saveAsPDF skips saving and streams the
        /// file.
        /// </summary>
        public bool exportpdf = false;

        /// <summary>
        /// Any exception while loading, picking or running a report hides the viewer and shows a
        /// generic alert. Disposal happens in finally in either case.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            DataSet _dsPrint = null;
            ActiveReport _printDocument = null;
            try
            {
                // All work is done on the first request; postbacks do not rebuild the report.
                if (!IsPostBack)
                {

                    // The GR id, consignor (Cr) and consignee (Ce) ids each default to 0 when
                    // missing or unreadable, and are passed to the stored procedure as they are.
                    long GRId = UtilityUI.ToInt64(Request.QueryString["GR"], 0);
                    exportpdf = UtilityUI.ToBoolean(Request.QueryString["download"], false);
                   
                   _dsPrint =  GRPrintForPortalNew_Laser(GRId, UtilityUI.ToInt64(Request.QueryString["Cr"], 0), UtilityUI.ToInt64(Request.QueryString["Ce"], 0));


                    // With no rows, the switch is skipped, the viewer is hidden and no PDF is
                    // produced.
                    if (_dsPrint.Tables[0].Rows.Count > 0)
                    {
                        // The organisation ID is the only key for the switch, so a new
                        // organisation needs its own case or it gets the empty default report.
                        int newOrgId = UtilityUI.OrgId();
                        /*==================Print Page again as per Customer industry support ====================*/
                        switch (newOrgId)
                        {
                            // Org 46 picks by company and branch pair. The three checks are
                            // separate ifs on distinct pairs, so at most one can match; any other
                            // pair leaves _printDocument null for the fallback below.
                            case 46:
                                int CompanyId = 0;
                                long BranchId = 0;
                                try
                                {
                                    // Each column is read in its own try, so a missing or bad
                                    // value zeroes just that field and no pair can match.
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
                                // Example: CompanyId 24 with BranchId 136 selects the first
                                // layout, while 26 with 20289 and 25 with 20045 select the next
                                // two.
                                if (CompanyId == 24 && BranchId == 136)
                                {
                                    _printDocument = new eCargo_dsk.ReportManager.GrPrint_BBN_eGR(_dsPrint);
                                    pdfUrl = "https://portal-a.example";
                                }
                                if (CompanyId == 26 && BranchId == 20289)
                                {
                                    _printDocument = new eCargo_dsk.ReportManager.GrPrint_Moongipa_eGR(_dsPrint);
                                    pdfUrl = "https://portal-b.example";
                                }
                                if (CompanyId == 25 && BranchId == 20045)
                                {
                                    _printDocument = new eCargo_dsk.ReportManager.GrPrint_GatimanCargo_Booked_eGR(_dsPrint);
                                    pdfUrl = "https://portal-b.example";
                                }
                                break;
                            // The cases from here each map one organisation ID directly to one
                            // report class and one pdfUrl, with no further checks on the data.
                            case 80:
                                _printDocument = new eCargo_dsk.ReportManager.GRPrint_DwarikaRoadlines(_dsPrint);
                                pdfUrl = "https://portal-c.example";
                                break;
                            case 98:
                                _printDocument = new eCargo_dsk.ReportManager.GrPrintSpeedWays(_dsPrint);
                                pdfUrl = "https://portal-d.example";
                                break;
                            case 99:
                                _printDocument = new eCargo_dsk.ReportManager.GrPrintHariTransportPrePrint(_dsPrint);
                                pdfUrl = "https://portal-e.example";
                                break;
                            case 152:
                                _printDocument = new eCargo_dsk.ReportManager.GrPrint_MarutiMotors_eGR(_dsPrint);
                                pdfUrl = "https://portal-f.example";
                                break;
                            case 153:
                                _printDocument = new eCargo_dsk.ReportManager.GRPrintDGSLogistics(_dsPrint);
                                pdfUrl = "https://portal-g.example";
                                break;
                            case 154: //Amritsar : Branch id-2366 & Model Town(Ludhiana) : Branch id-138
                                // Unlike org 46, the raw cell is passed with no try around it.
                                // Branch 2366 or 138 selects the first layout and any other
                                // nonzero branch the second. Branch 0 selects neither, so the
                                // fallback applies, but pdfUrl is still set below.
                                long branchId = UtilityUI.ToInt64(_dsPrint.Tables[0].Rows[0]["BranchId"], 0);
                                if ((branchId == 2366) || (branchId == 138))
                                {
                                    _printDocument = new eCargo_dsk.ReportManager.GRPrintKapoorFreight_Britainnia(_dsPrint);
                                }
                                else if(branchId != 0)
                                {
                                    _printDocument = new eCargo_dsk.ReportManager.GRPrintKapoorFreightNew(_dsPrint);
                                }
                                pdfUrl = "https://portal-h.example";
                                break;
                            case 165:
                                _printDocument = new eCargo_dsk.ReportManager.GRPrintPanditCargo_eGR(_dsPrint);
                                pdfUrl = "https://portal-i.example";
                                break;
                            case 166:
                                _printDocument = new eCargo_dsk.ReportManager.GrPrintAutoTransportNewWitTC_BI(_dsPrint);
                                pdfUrl = "https://portal-j.example";
                                break;
                            case 184:
                                _printDocument = new eCargo_dsk.ReportManager.GRPrint_KrishnaCargo_eGR(_dsPrint);
                                pdfUrl = "https://portal-k.example";
                                break;
                            case 191:
                                _printDocument = new eCargo_dsk.ReportManager.GrPrint_VandanaRoadLines_eGR(_dsPrint);
                                pdfUrl = "https://portal-l.example";
                                break;
                            case 205:
                                _printDocument = new eCargo_dsk.ReportManager.GrPrint_NSTLogistics_eGR(_dsPrint);
                                pdfUrl = "https://portal-m.example";
                                break;
                            case 211:
                                _printDocument = new eCargo_dsk.ReportManager.GrPrint_KiranExpressTransportServices_eGR(_dsPrint);
                                pdfUrl = "https://portal-n.example";
                                break;
                            case 218:
                                _printDocument = new eCargo_dsk.ReportManager.GRPrint_SwastikRoadline_eGR(_dsPrint);
                                pdfUrl = "https://portal-o.example";
                                break;
                            case 19:
                                _printDocument = new eCargo_dsk.ReportManager.GRPrint_NRTC(_dsPrint);
                                pdfUrl = "https://portal-p.example";
                                break;
                            case 265:
                                _printDocument = new eCargo_dsk.ReportManager.GrPrint_Chhatreshwary_eGRNew(_dsPrint);
                                pdfUrl = "https://portal-q.example/";
                                break;
                            case 109:
                                _printDocument = new eCargo_dsk.ReportManager.GRPrint_DhanLaxmiEGR(_dsPrint);
                                pdfUrl = "https://portal-r.example";
                                break;
                            // Orgs 291 and 296 use classes from the eCargo_dsk_Print namespaces
                            // rather than eCargo_dsk.ReportManager.
                            case 291:
                                _printDocument = new eCargo_dsk_Print.ReportManagerNew.GRPrint_RHKLogistics(_dsPrint);
                                pdfUrl = "https://portal-r.example";
                                break;
                            // Orgs 117 and 283 share one report class and differ only in pdfUrl.
                            case 117:
                                _printDocument = new eCargo_dsk.ReportManager.eGRPrint_SantoshRoadways(_dsPrint);
                                pdfUrl = "https://portal-s.example";
                                break;
                            case 283:
                                _printDocument = new eCargo_dsk.ReportManager.eGRPrint_SantoshRoadways(_dsPrint);
                                pdfUrl = "https://portal-t.example";
                                break;
                            case 57:
                                _printDocument = new eCargo_dsk.ReportManager.eGRPreviewGTCarrier(_dsPrint);
                                pdfUrl = "https://portal-u.example";
                                break;
                            case 296:
                                _printDocument = new eCargo_dsk_Print.ReportManager.GRPrint_KPreview(_dsPrint);
                                pdfUrl = "https://portal-v.example";
                                break;
                            case 288:
                                _printDocument = new eCargo_dsk.ReportManager.GRPrint_AvtarFreightCarriers(_dsPrint);
                                pdfUrl = "https://portal-w.example/";
                                break;
                            // Orgs 39 and 220 pass an extra argument of 1 to their report
                            // constructors.
                            case 39:
                                _printDocument = new eCargo_dsk.ReportManager.GRPrint_LalGolden_PrePrinted_VKI(_dsPrint, 1);
                                pdfUrl = "https://portal-x.example/";
                                break;
                            case 220:
                                _printDocument = new eCargo_dsk_Print.ReportManagerNew.GRPrint_VirendraCargoMoversNew(_dsPrint, 1);
                                pdfUrl = "https://portal-y.example/";
                                break;
                            case 274:
                                int ldCompanyId = 0;
                                long ldBranchId = 0;
                                try
                                {
                                    ldCompanyId = UtilityUI.ToInt32(_dsPrint.Tables[0].Rows[0]["CompanyId"].ToString(), 0);
                                }
                                catch (Exception ex)
                                {
                                    ldCompanyId = 0;
                                }
                                try
                                {
                                    ldBranchId = UtilityUI.ToInt64(_dsPrint.Tables[0].Rows[0]["BranchId"].ToString(), 0);
                                }
                                catch (Exception ex)
                                {
                                    ldBranchId = 0;
                                }
                                break;

                            // Any organisation without a case gets an empty ActiveReport and an
                            // empty pdfUrl.
                            default:
                                _printDocument = new ActiveReport();
                                pdfUrl = "";

                                break;
                            
                        }

                        // Covers org 46 without a matching pair, org 154 with branch 0 and every
                        // other path that set no layout, so Run always has a report.
                        if (_printDocument == null) _printDocument = new ActiveReport();
                        // Run generates the pages that saveAsPDF later reads through
                        // WebViewer1.Report.Document.
                        _printDocument.Run(true);
                        WebViewer1.Report = _printDocument;

                        // GRNo becomes "0" when the cell is empty; hdngrno then feeds the label,
                        // the page title and the file name.
                        hdngrno.Value = UtilityUI.ToString(_dsPrint.Tables[0].Rows[0]["GRNo"], "0");
                        lblGR.Text = "eGRNo. " + hdngrno.Value;
                        this.Page.Title = "eGR - " + hdngrno.Value;
                        // The name has no timestamp, so each GR number always maps to one file
                        // name, for example eGR_123.pdf for GR number 123.
                        hdnfname.Value = string.Format("eGR_{0}.pdf", hdngrno.Value);
                        // The document is passed through the viewer's Report, so it must be set on
                        // WebViewer1 before this call.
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
                // These disposals run after saveAsPDF has returned, so the document is no longer
                // needed.
                if (_dsPrint != null) { _dsPrint.Dispose(); }
                if (_printDocument != null)
                {
                    _printDocument.Dispose();
                    WebViewer1.Visible = false;
                }
            }
        }

        
        /// <summary>
        /// Builds a timestamped file name from the GRNo query value, falling back to hdngrno when
        /// the query gives "0" or an empty string. For GR number 123 the result has the form
        /// eGR_123_yyyyMMddTHHmmss.pdf.
        /// </summary>
        private string getFileName()
        {
            string GRNo = UtilityUI.ToString(Request.QueryString["GRNo"], "0");
            if (GRNo.Equals("0")||GRNo.Equals(""))
            {
                GRNo = hdngrno.Value;
            }
            string fname = string.Format("eGR_{0}_{1}.pdf", GRNo, DateTime.Now.ToString("yyyyMMddTHHmmss"));
            return fname;
        }

        /// <summary>
        /// Failures are reported through sendError instead of being thrown, so the caller's finally
        /// still runs. Temporary files are deleted in every case.
        /// </summary>
        private void saveAsPDF(DataDynamics.ActiveReports.Document.Document document)
        {
            try
            {
                // With the download flag set, nothing is saved and the viewer URL and link are
                // left unset.
                if (exportpdf)
                {
                    UtilityUI.downloadAsPDF(document, hdnfname.Value, this);
                }
                else
                {
                    // hdnfname must already hold the file name, because the viewer URL and the
                    // download link both reuse it.
                    string status = UtilityUI.savePDF(document, hdnfname.Value, this);
                    if (status == "OK")
                    {
                        // Example: a pdfUrl of P and a file eGR_123.pdf give the Google Docs
                        // viewer the address P/PDF/eGR_123.pdf.
                        string val = "https://docs.google.com/gview?embedded=true&url=" + pdfUrl + "/PDF/" + hdnfname.Value;
                        hdngrurl.Value = val;
                        // The script reads the URL from the hidden field by its rendered client
                        // ID, so hdngrurl must stay inside ContentPlaceHolder1. Assigning
                        // iframe.src to itself makes the frame load again.
                        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "loadpdfJsFunc", "document.getElementById('pdfviewer').src = document.getElementById('ContentPlaceHolder1_hdngrurl').value;" + "var iframe = document.getElementById('pdfviewer');" + "iframe.src = iframe.src;", true);
                        // The download link is a site-relative path to the same saved file.
                        btndownload.HRef = "/PDF/" + hdnfname.Value;
                    }
                    else
                    {
                        // Any status other than "OK" falls back to streaming the document
                        // directly.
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
        /// Loads the print data set for a GR id, consignor and consignee through a stored
        /// procedure. An ApplicationException is rethrown with only its message, and the command is
        /// disposed on every path.
        /// </summary>
        public DataSet GRPrintForPortalNew_Laser(long GRId, long CrId, long CeId)
        {
            SqlCommand _cmd = null;
            try
            {
                _cmd = DataManager.getCommandSP("GRPrintByGRNo_Laser_Portal");
                _cmd.Parameters.AddWithValue("@GRId", GRId);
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
