/*
 * Shows a customer's bill as an ActiveReports document. On the first request, once the session
 * check passes, Page_Load fetches the bill rows for the Id query value and the session party id.
 * It then picks a report layout by OrgId, runs the report and gives it to WebViewer1. The report
 * is disposed on the page's Unload event, which comes after the viewer has rendered it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Export.Pdf;
using DataDynamics.ActiveReports.Document;
using eCargo_dsk.ReportManager;
using CustomerPortal_NewBS4.Class;

namespace CustomerPortal_NewBS4
{
    public partial class ViewBill : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            DataTable dt = null;
            ActiveReport rptBookingBill = null;
            try
            {
                if (!UtilityUI.CheckSession())
                {
                    // Redirect with false does not end the request, so the return is what stops
                    // the rest of Page_Load.
                    Response.Redirect("~/", false);
                    return;
                }
                if (!IsPostBack)
                {
                    // A missing Id becomes 0 through Convert.ToInt64, while a non-numeric one
                    // throws and ends in the generic "Error" alert.
                    dt = rptBookingBillPrint_laserNew(Convert.ToInt64(Request.QueryString["Id"]), Convert.ToInt64(Session["ID"]));
                    if (dt.Rows.Count == 0)
                    {
                        // If there are no rows for this bill and party, the user is sent back to
                        // BillReport.aspx.
                        Response.Redirect("~/BillReport.aspx", false);
                        return;
                    }
                    int orgid = UtilityUI.OrgId();
                    switch (orgid)
                    {
                        case 154:
                            rptBookingBill = new rptBookingBill_ZenteVia(dt);
                            break;
                        case 152:
                            rptBookingBill = new rptBookingBill_SolnoVan(dt);
                            break;
                        case 12030:
                            rptBookingBill = new rptBookingBill_CaldeNix(dt);
                            break;
                        // An organisation without a dedicated layout gets an empty ActiveReport.
                        default:
                            rptBookingBill = new ActiveReport();
                            break;
                    }
                    rptBookingBill.Run(false);
                    WebViewer1.Report = rptBookingBill;
                }
            }
            catch (Exception ex)
            {
                UtilityUI.ShowAlert(this, "Error");
            }
            finally
            {
                if (dt != null) dt.Dispose();
                if (rptBookingBill != null)
                {
                    Unload += (s, a) => rptBookingBill.Dispose();
                    WebViewer1.Visible = true;
                }

            }
        }
        /// <summary>
        /// Returns the first table from rptBookingBillPrint_laserNew for the bill and party. Only
        /// ApplicationException is rewrapped, here with the original kept as the inner exception;
        /// other types pass through.
        /// </summary>
        public DataTable rptBookingBillPrint_laserNew(long BillId, long PartyId)
        {
            SqlCommand command = null;
            {
                try
                {
                    command = DataManager.getCommandSP("rptBookingBillPrint_laserNew");
                    command.Parameters.AddWithValue("@BillId", BillId);
                    command.Parameters.AddWithValue("@PartyID", PartyId);
                    return DataManager.GetDataSetwithCommand(command).Tables[0];
                }
                catch (ApplicationException ex)
                {
                    throw new ApplicationException(ex.Message, ex);
                }
                finally
                {
                    if (command != null)
                        command.Dispose();
                }
            }
        }
    }
}
