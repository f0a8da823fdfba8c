/*
 * Shows a date-range report for the logged-in party. On the first load the two date boxes are
 * filled with today's date and both station lists are filled from DataManager.DestinationForDdl.
 * The Get button sends the dates, the stations and Session["ID"] to the rptGRTrackDTWise_New
 * procedure and binds the first result table to Gridtrack. Gridtrack_RowDataBound then rewrites
 * the last cell of a row when the row has a longer PODAttachment value. Export renders the grid as
 * an Excel download through UtilityUI.ExportGrid. VerifyRenderingInServerForm is overridden so
 * that this rendering is allowed.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;

namespace CustomerPortal_NewBS4
{
    public partial class Datewisereportnew : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // The dd/MM/yyyy text is read back by Convert.ToDateTime in grsearch under the
                // server's current culture, so this format and that culture must agree or the
                // search throws.
                txtFromDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                txtToDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                UtilityUI.ddlFillByDataReaderWithAll(ddlStationFrom, DataManager.DestinationForDdl(), "DestinationName", "DestinationId");
                UtilityUI.ddlFillByDataReaderWithAll(ddlStationTo, DataManager.DestinationForDdl(), "DestinationName", "DestinationId");
                // Both lists start on their first item. That item is "All" with value 0 only when
                // the lookup returned more than one row.
                ddlStationTo.SelectedIndex = ddlStationFrom.SelectedIndex = 0;
            }
            // This check runs on every request, not only the first one, so column 1 stays hidden
            // whenever the eGREnable setting is false, missing or not a boolean.
            if (!UtilityUI.eGREnable())
            {
                Gridtrack.Columns[1].Visible = false;
            }
        }
        /// <summary>
        /// Builds the procedure call from the current control values and returns only Tables[0].
        /// Only an ApplicationException is caught and rethrown with its message. Format errors from
        /// bad date text pass straight to btnGet_Click.
        /// </summary>
        public DataTable grsearch()
        {

            try
            {
                SqlCommand cmd = DataManager.getCommandSP("rptGRTrackDTWise_New");
                cmd.Parameters.AddWithValue("@FromDate", Convert.ToDateTime(txtFromDate.Text));
                cmd.Parameters.AddWithValue("@ToDate", Convert.ToDateTime(txtToDate.Text));
                // When Session["ID"] is null, Convert gives 0, so the procedure receives party 0.
                cmd.Parameters.AddWithValue("@PartyId", Convert.ToInt64(Session["ID"]));
                // Choosing "All" in a station list sends 0 here.
                cmd.Parameters.AddWithValue("@StationFrom", Convert.ToInt32(ddlStationFrom.SelectedValue));
                cmd.Parameters.AddWithValue("@StationTo", Convert.ToInt32(ddlStationTo.SelectedValue));
                return DataManager.GetDataSetwithCommand(cmd).Tables[0];
            }
            catch (ApplicationException e1)
            {
                throw new ApplicationException(e1.Message);
            }
        }


        protected void btnGet_Click(object sender, EventArgs e)
        {
            errormsg.Text = "";
            DataTable dt = null;
            try
            {
                dt = grsearch();
                // Adds the Remark and PrivateMarka columns as empty strings when the procedure
                // leaves them out, so that grid columns bound to these names still find them.
                if (!dt.Columns.Contains("Remark"))
                {
                    dt.Columns.Add("Remark", typeof(string));
                }

                if (!dt.Columns.Contains("PrivateMarka"))
                {
                    dt.Columns.Add("PrivateMarka", typeof(string));
                }
                Gridtrack.DataSource = dt;
                Gridtrack.DataBind();
                // Checks the bound grid rows, not dt, so an empty result shows the "Gr Not Found"
                // message.
                if (Gridtrack.Rows.Count == 0)
                {
                    errormsg.Text = "Gr Not Found";
                }
            }
            catch (Exception aex)
            {
                // Writes any failure, such as an invalid date, as raw text into the response.
                Response.Write(aex.Message);
            }
            finally
            {
                // The table is disposed only after DataBind has already built the grid rows from
                // it.
                if (dt != null)
                    dt.Dispose();
            }
        }

        protected void Gridtrack_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            int totcell = e.Row.Cells.Count;
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                // A PODAttachment value longer than 10 characters replaces the text of the row's
                // last cell. A DBNull value becomes "" and is left alone.
                if (DataBinder.Eval(e.Row.DataItem, "PODAttachment").ToString().Length > 10)
                {
                    e.Row.Cells[totcell - 1].Text = DataBinder.Eval(e.Row.DataItem, "PODAttachment").ToString();
                }
            }
        }

        protected void btnExport_Click(object sender, EventArgs e)
        {
            // When Session["prtnm"] is null, the file name is just " - MIS Report". ExportGrid
            // also strips characters that are not allowed in file names.
            UtilityUI.ExportGrid(Gridtrack, Session["prtnm"]?.ToString() + " - MIS Report");
        }

        /// <summary>
        /// Left empty so the page skips its check that a control sits inside a server form. Without
        /// this, RenderControl in ExportGrid would throw when it renders Gridtrack.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
        }
    }
}
