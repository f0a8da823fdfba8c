/*
 * Shows a logged-in party's shipment counts on the dashboard. Page_Load loads the figures only
 * when a party ID is in the session. loadDashboard passes the current server time and that ID to
 * getDashboard, which runs rptDashboard, and copies the first row's six totals into labels.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace CustomerPortal_NewBS4
{
    public partial class Home : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Without a session ID nothing is queried, and the labels keep their markup
                // values.
                if (Session["ID"] != null)
                {
                    loadDashboard();
                }
            }
            catch (Exception ex)
            {

            }
        }

        private void loadDashboard()
        {
            DataTable dt = null;
            try
            {
                // The server clock decides what counts as today and yesterday for the procedure.
                DateTime dtDateToday = System.DateTime.Now;
                Int64 partyID = UtilityUI.ToInt64(Convert.ToInt64(Session["ID"]), 0);
                dt = getDashboard(dtDateToday, partyID);
                // Only row 0 is read. An empty table, including the one getDashboard returns on
                // failure, leaves the labels unchanged.
                if (dt.Rows.Count > 0)
                {
                    // Each column name must match the procedure's output exactly, or the indexer
                    // throws and the catch below silently skips every label after that one.
                    lblTodaysShipments.Text = dt.Rows[0]["TotalTodaysShipments"].ToString();
                    lblYesterdayShipments.Text = dt.Rows[0]["TotalYesterdayShipments"].ToString();
                    lblTotalShipments.Text = dt.Rows[0]["TotalShipments"].ToString();
                    lblTotalBookedShipments.Text = dt.Rows[0]["TotalBookedShipments"].ToString();
                    lblTotalInTransitShipments.Text = dt.Rows[0]["TotalInTransitShipments"].ToString();
                    lblTotalDeliveredShipments.Text = dt.Rows[0]["TotalDeliveredShipments"].ToString();
                }
            }
            catch (Exception ex)
            {

            }
            finally
            {
                if (dt != null)
                {
                    dt.Dispose();
                }
            }
        }

        public DataTable getDashboard(DateTime todaydate, Int64 PartyId)
        {
            SqlCommand cmd = null;
            try
            {
                cmd = DataManager.getCommandSP("rptDashboard");
                cmd.Parameters.AddWithValue("@DateToday", todaydate);
                cmd.Parameters.AddWithValue("@PartyId", PartyId);
                return DataManager.GetDataSetwithCommand(cmd).Tables[0];
            }
            catch (ApplicationException ae)
            {
                // On an ApplicationException, this returns an empty table so the caller's row
                // check treats it as "no data". Other exception types still propagate.
                return new DataTable();
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }

        }
    }
}
