/*
 * Looks up a consignment number, taken from the text box or from the cs query value, and shows
 * either a list of matches or one consignment's details. trackConsignment calls
 * rptGRTrackWebNewDetailed. If table 0 has several rows, they fill grdViewTrackMultiple and open a
 * modal through the client function openModal, and btnTrackByGRNo_Command then reruns the lookup
 * with a four-part argument. A single result goes to fillDataTable, which fills the labels from
 * table 0 and the history grid from table 1. reset hides all result controls before a new search,
 * and every error message goes through showError into lblerror.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace CustomerPortal_NewBS4
{
    public class TrackShipment1 : System.Web.UI.Page
    {
        /// <summary>
        /// Text shown in lblerror for unexpected failures and for an empty lookup result.
        /// </summary>
        private const string errorMsg = "Somthing Went Wrong.Please Try Again Later.";
        private const string errorInvalidConsignment = "Invalid Consignment No.";

        protected System.Web.UI.WebControls.TextBox txtTrackingNo;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.Button btnSubmit;
        protected System.Web.UI.WebControls.Label lblerror;
        protected System.Web.UI.HtmlControls.HtmlTable tblDetails;
        protected System.Web.UI.WebControls.Label lblGRNo;
        protected System.Web.UI.WebControls.Label lblEWBNo;
        protected System.Web.UI.WebControls.Label lblDate;
        protected System.Web.UI.WebControls.Label lblStationFrom;
        protected System.Web.UI.WebControls.Label lblStationTo;
        protected System.Web.UI.HtmlControls.HtmlTableRow consr;
        protected System.Web.UI.WebControls.Label lblConsinorName;
        protected System.Web.UI.HtmlControls.HtmlTableRow consee;
        protected System.Web.UI.WebControls.Label lblPartyName;
        protected System.Web.UI.HtmlControls.HtmlTableRow txtPrivateMarka;
        protected System.Web.UI.WebControls.Label lblPrivateMarka;
        protected System.Web.UI.WebControls.Label lblStatus;
        protected System.Web.UI.WebControls.GridView grdViewTrackSingle;
        protected System.Web.UI.WebControls.Repeater RepeatInformation;
        protected System.Web.UI.WebControls.GridView grdViewTrackMultiple;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Redirect without the false flag ends the response, so the tracking code never
                // runs for this organisation id.
                if (UtilityUI.OrgId() == 152)
                {
                    Response.Redirect("https://admin.partner-portal.example");
                }
                
                if (!IsPostBack)
                {
                    // A cs value pre-fills the box and runs the lookup without a button press.
                    if (Request.QueryString["cs"] != null)
                    {
                        txtTrackingNo.Text = Request.QueryString["cs"];
                        trackConsignment();
                    }
                }
            }
            catch (Exception)
            {
                showError(errorMsg);
            }
        }

        protected void btnTrack_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears the previous result first, so a failed lookup does not leave old details
                // on screen.
                reset();
                trackConsignment();
            }
            catch (Exception)
            {
                showError(errorMsg);
            }
        }

        private void trackConsignment()
        {
            DataSet ds = null;
            DataTable dt = null;
            try
            {
                // Lookup by the typed number with the current time and zeros as the remaining
                // arguments.
                ds = DataManager.rptGRTrackWebNewDetailed(txtTrackingNo.Text, System.DateTime.Now, 0, 0);

                // A null DataSet leaves the page unchanged, with no message.
                if (ds != null)
                {
                    if (ds.Tables.Count == 0)
                        showError(errorInvalidConsignment);
                    else
                    {
                        dt = ds.Tables[0];
                        // More than one row opens the selection list. Exactly one row, or none,
                        // goes to fillDataTable; with none, reading gr.Rows[0] there throws and
                        // errorMsg is shown.
                        if (dt.Rows.Count > 1)
                        {
                            fillGridView(grdViewTrackMultiple, dt);
                            ClientScript.RegisterStartupScript(this.GetType(), "Popup", "openModal();", true);
                        }
                        else
                        {
                            fillDataTable(ds);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The message is prefixed with the table count when ds exists. For example, two
                // tables and an index error give "2" followed by the exception text.
                showError(ds?.Tables.Count.ToString() + ex.Message);
            }
            finally
            {
                if (ds != null)
                    ds = null;
                if (dt != null)
                    dt = null;
            }
        }

        private void fillDataTable(DataSet ds)
        {
            // Expects table 0 to hold the consignment's fields and table 1 its history, with an
            // Activity column. Table 2 is read only for one organisation.
            DataTable gr = null, track = null, InvoiceDetails = null;
            try
            {
                reset();

                gr = ds.Tables[0];
                track = ds.Tables[1];

                if (UtilityUI.OrgId() == 4015)
                {
                    InvoiceDetails = ds.Tables[2];
                    RepeatInformation.DataSource = InvoiceDetails;
                    RepeatInformation.DataBind();
                    RepeatInformation.Visible = true;
                }




                // Adds a computed Status column whose expression is the quoted Activity of the
                // first history row, so every row shows the same text. Doubling quotes keeps an
                // activity containing ' a valid expression literal.
                gr.Columns.Add(new DataColumn("Status", typeof(string)));
                gr.Columns["Status"].Expression = "'" + track.Rows[0]["Activity"].ToString().Replace("'", "''") + "'";

                lblGRNo.Text = UtilityUI.ToString(gr.Rows[0]["GRNo"], "");
                // Optional columns are read inside their own try. A missing column throws and
                // blanks the label, and its table row is made visible only when the read succeeds.
                try
                {
                    lblEWBNo.Text = UtilityUI.ToString(gr.Rows[0]["EWBNo"], "");
                }
                catch (Exception)
                {
                    lblEWBNo.Text = "";
                }
                lblDate.Text = UtilityUI.ToString(gr.Rows[0]["GRDate"], "");
                lblStationFrom.Text = UtilityUI.ToString(gr.Rows[0]["StationFrom"], "");
                lblStationTo.Text = UtilityUI.ToString(gr.Rows[0]["StationTo"], "");
                lblStatus.Text = UtilityUI.ToString(gr.Rows[0]["Status"], "");
                try
                {
                    lblPartyName.Text = UtilityUI.ToString(gr.Rows[0]["ConsigneeName"], "");
                    consee.Visible = true;
                }
                catch
                {
                    lblPartyName.Text = "";
                }
                try
                {
                    lblConsinorName.Text = UtilityUI.ToString(gr.Rows[0]["ConsignorName"], "");
                    consr.Visible = true;
                }
                catch
                {
                }

                try
                {
                    lblPrivateMarka.Text = UtilityUI.ToString(gr.Rows[0]["PrivateMarka"], "");

                    txtPrivateMarka.Visible = true;
                }
                catch (Exception)
                {
                }
                tblDetails.Visible = true;
                // Binds the full history table beneath the details.
                fillGridView(grdViewTrackSingle, track);
            }
            catch (Exception)
            {
                showError(errorMsg);
            }
            finally
            {
                if (ds != null)
                    ds = null;
                if (gr != null)
                    gr = null;
                if (track != null)
                    track = null;
            }
        }

        /// <summary>
        /// CommandArgument is expected as "number|date|n|n". A missing part or a value that will
        /// not convert throws, and errorMsg is shown.
        /// </summary>
        protected void btnTrackByGRNo_Command(object sender, CommandEventArgs e)
        {
            DataSet ds = null;
            try
            {
                string[] arrArguments = e.CommandArgument.ToString().Split('|');                
                 ds = DataManager.rptGRTrackWebNewDetailed(arrArguments[0], Convert.ToDateTime(arrArguments[1]), Convert.ToInt64(arrArguments[2]), Convert.ToInt64(arrArguments[3]));


                if (ds != null)
                {
                    if (ds.Tables.Count == 0)
                        showError(errorInvalidConsignment);
                    else
                    {
                        fillDataTable(ds);
                    }
                }
            }
            catch (Exception)
            {
                showError(errorMsg);
            }
            finally
            {
                if (ds != null)
                    ds = null;
            }
        }

        /// <summary>
        /// Binds dt and shows the grid; a binding failure shows errorMsg instead.
        /// </summary>
        private void fillGridView(GridView grdView, DataTable dt)
        {
            try
            {
                grdView.DataSource = dt;
                grdView.DataBind();
                grdView.Visible = true;
            }
            catch (Exception)
            {
                showError(errorMsg);
            }
            finally
            {
                if (dt != null)
                    dt = null;
            }
        }

        /// <summary>
        /// Hides every result control and unbinds both grids. showError("") briefly makes lblerror
        /// visible, so the next line has to hide it again.
        /// </summary>
        private void reset()
        {
            try
            {
                showError("");
                lblerror.Visible = false;
                tblDetails.Visible = grdViewTrackSingle.Visible = grdViewTrackMultiple.Visible = RepeatInformation.Visible = false;
                grdViewTrackSingle.DataSource = grdViewTrackMultiple.DataSource = null;
            }
            catch (Exception)
            {
                showError(errorMsg);
            }
        }

        /// <summary>
        /// Sets the label text and makes it visible; if that fails, it falls back to the generic
        /// message.
        /// </summary>
        private void showError(string errorText)
        {
            try
            {
                lblerror.Text = errorText;
                lblerror.Visible = true;
            }
            catch (Exception)
            {
                lblerror.Text = errorMsg;
            }
        }

        /// <summary>
        /// Builds a table with one row per column of dt, putting each column's name in the first
        /// cell, then binds it to gridView. Any exception is swallowed, and both tables, including
        /// the caller's dt, are disposed in finally.
        /// </summary>
        private void convert(GridView gridView, DataTable dt)
        {
            DataTable oDT = null;
            try
            {
                oDT = new DataTable();

                //for column names
                foreach (DataRow row in dt.Rows)
                {
                    oDT.Columns.Add();
                }

                //for rows
                int RowCount = 0;
                foreach (DataColumn clm in dt.Columns)
                {
                    oDT.Rows.Add();
                    oDT.Rows[RowCount][0] = dt.Columns[RowCount].ColumnName;
                    RowCount++;
                }

                //for column names value
                int ClmCount = 0;
                int ctrow = 0;
                foreach (DataColumn clm in dt.Columns)
                {
                        foreach (DataRow row in dt.Rows)
                        {
                            oDT.Rows[ClmCount][ctrow + 1] = dt.Rows[ctrow][ClmCount];
                            ctrow++;
                        }
                        ClmCount++;
                }

                gridView.DataSource = oDT;
                gridView.DataBind();
                gridView.Visible = true;
            }
            catch (Exception)
            {
            }
            finally
            {
                if (dt != null)
                    dt.Dispose();
                if (oDT != null)
                    oDT.Dispose();
            }
        }
    }
}
