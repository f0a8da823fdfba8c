/*
 * Lists the logged-in party's undelivered consignments between two chosen stations and can export
 * the result. Page_Load fills both station lists on the first request. btnGet_Click runs grsearch
 * and binds the returned reader to Gridtrack, and Gridtrack_RowDataBound rewrites the last cell of
 * each row from PODAttachment. btnExport_Click exports the grid as it is bound, which needs the
 * empty VerifyRenderingInServerForm override.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace CustomerPortal_NewBS4
{
    public class UndeliveredConsignment : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.DropDownList ddlStationFrom;
        protected System.Web.UI.WebControls.DropDownList ddlStationTo;
        protected System.Web.UI.WebControls.Button btnGet;
        protected System.Web.UI.WebControls.Button btnExport;
        protected System.Web.UI.WebControls.Label errormsg;
        protected System.Web.UI.WebControls.GridView Gridtrack;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // DestinationForDdl is called once per list, because each returned reader is
                // consumed by a single fill.
                UtilityUI.ddlFillByDataReaderWithAll(ddlStationFrom, DataManager.DestinationForDdl(), "DestinationName", "DestinationId");
                UtilityUI.ddlFillByDataReaderWithAll(ddlStationTo, DataManager.DestinationForDdl(), "DestinationName", "DestinationId");
                ddlStationTo.SelectedIndex = ddlStationFrom.SelectedIndex = 0;
            }
        }

        public SqlDataReader grsearch()
        {
            try
            {
                SqlCommand cmds = DataManager.getCommandSP("rptUndeliveredConsignment");
                // The party id comes from Session["ID"]; a missing session value converts to 0.
                // The station values must parse as integers, or a FormatException escapes past the
                // ApplicationException handler.
                cmds.Parameters.AddWithValue("@PartyId", Convert.ToInt64(Session["ID"]));
                cmds.Parameters.AddWithValue("@StationFrom",Convert.ToInt32(ddlStationFrom.SelectedValue));
                cmds.Parameters.AddWithValue("@StationTo", Convert.ToInt32(ddlStationTo.SelectedValue));
                return DataManager.getReaderSP(cmds);
            }
            catch (ApplicationException ae)
            {
                throw new ApplicationException(ae.Message);
            }
        }

        protected void btnGet_Click(object sender, EventArgs e)
        {
            errormsg.Text = "";
            SqlDataReader reader = null;
            try
            {
                reader = grsearch();
                // DataBind reads the whole reader, so closing it in finally afterwards loses no
                // rows.
                Gridtrack.DataSource = reader;
                Gridtrack.DataBind();
                if (Gridtrack.Rows.Count == 0)
                {
                    errormsg.Text = "Gr Not Found";
                }
            }
            catch (ApplicationException ae)
            {
                // Writes the message straight into the response output rather than into errormsg.
                Response.Write(ae.Message);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
            }
        }

        protected void Gridtrack_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            int NoOfCells = e.Row.Cells.Count;
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // A PODAttachment value longer than 10 characters replaces the text of the row's
                // last cell. A null or short value leaves the cell as bound.
                if (DataBinder.Eval(e.Row.DataItem, "PODAttachment").ToString().Length > 10)
                {
                    e.Row.Cells[NoOfCells - 1].Text = DataBinder.Eval(e.Row.DataItem, "PODAttachment").ToString();
                }
            }
        }

        protected void btnExport_Click(object sender, EventArgs e)
        {
            // The export title starts with the party name stored in Session["prtnm"], or nothing
            // if it is absent.
            UtilityUI.ExportGrid(Gridtrack, Session["prtnm"]?.ToString() + " - Undelivered Consignment");
        }

        /// <summary>
        /// Left empty so that ASP.NET does not throw when the grid is rendered outside the form
        /// during export.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
        }

    }
}
