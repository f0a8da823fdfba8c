/*
 * Shows a bill report for the signed-in party over a date range. The Get button calls grsearch,
 * which sends the two date boxes and the session party ID to a stored procedure and binds the
 * first result table to the grid. The Export button passes that same grid to a shared export
 * helper, so it exports whatever the last Get left in the grid. The empty
 * VerifyRenderingInServerForm override removes the page's check that a control being rendered sits
 * inside a server form.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using CustomerPortal_NewBS4.Class;

namespace CustomerPortal_NewBS4
{
    public partial class BillReport : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btnGet_Click(object sender, EventArgs e)
        {
            // Clear the previous message first so a "not found" from an earlier search does not
            // remain after a successful one.
            errormsg.Text = "";
            try
            {
                GridView1.DataSource = grsearch();
                GridView1.DataBind();
                // A query that returns no rows still binds; the only difference is that this
                // message is set.
                if (GridView1.Rows.Count == 0)
                {
                    errormsg.Text = "Gr Not Found";
                }
            }
            catch (Exception ex)
            {
                // A date box that cannot be parsed fails inside grsearch with a FormatException,
                // which ends up here and is written straight into the response.
                Response.Write(ex.Message);
            }
        }

        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Session["prtnm"] must be set before export, because nothing here catches a null.
            UtilityUI.ExportGrid(GridView1, Session["prtnm"].ToString() + " - Bill Report");
        }

        public DataTable grsearch()
        {
            SqlCommand cmd = null;
            try
            {
                cmd = DataManager.getCommandSP("Portal_rptBookingBill");
                // A FormatException from Convert.ToDateTime is not an ApplicationException, so the
                // catch below lets it pass up to btnGet_Click.
                cmd.Parameters.AddWithValue("@FromDate", Convert.ToDateTime(txtFromDate.Text.Trim()));
                cmd.Parameters.AddWithValue("@ToDate", Convert.ToDateTime(txtToDate.Text.Trim()));
                // Convert.ToInt64 turns a missing Session["ID"] into 0 instead of throwing.
                cmd.Parameters.AddWithValue("@PartyId", Convert.ToInt64(Session["ID"]));
                return DataManager.GetDataSetwithCommand(cmd).Tables[0];
            }
            catch (ApplicationException ex)
            {
                throw new ApplicationException(ex.Message);
            }
            finally { if (cmd != null) { cmd.Dispose(); } }
        }

        public override void VerifyRenderingInServerForm(Control control)
        {
        }
    }
}
