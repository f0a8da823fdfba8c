/*
 * Looks up shipments by the e-way bill number typed into the text box and lists them in a
 * repeater, limited to the party whose ID is in the session. The submit handler calls grsearch,
 * which runs a stored procedure, then either binds the rows or shows a message through setError.
 * The export handler sends the repeater's current contents to UtilityUI.ExportRepeter, so a search
 * must come first.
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
    public partial class EWayBillNoWise : System.Web.UI.Page
    {
        private const string errorMsg = @"Somthing Went Wrong.Please Try Again Later.";
        private const string errorInvalidConsignment = "Invalid EWay Bill No.";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Page_Load also runs on every postback, so the cursor goes back to the search box
            // after each request.
            txtGrNo.Focus();
            
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Clears any earlier message first, so a successful search does not leave an old error
            // on screen.
            setError("", false);
            DataTable dt = null;
            try
            {
                dt = grsearch();
                // With no rows, the repeater is not rebound and keeps whatever it showed before,
                // and only the invalid-number message appears.
                if (dt.Rows.Count > 0)
                {
                    Repeater1.DataSource = dt;
                    Repeater1.DataBind();
                }
                else
                {
                    setError(errorInvalidConsignment, true);
                }
            }
            catch (Exception ex)
            {
                setError(errorMsg, true);
            }
            finally
            {
                txtGrNo.Focus();
                // DataBind has already built the repeater items, so the table can be disposed here
                // whether the search worked or not.
                if (dt != null)
                    dt.Dispose();
            }
        }
        private void setError(String error, Boolean visible)
        {
            try
            {
                lblerror.Text = error;
                lblerror.Visible = visible;

            }
            catch (Exception ex) { }
        }
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Needs Session["prtnm"], which is set at login; if it is missing, ToString throws.
            UtilityUI.ExportRepeter(Repeater1, Session["prtnm"].ToString() + " - E-Way Bill No. Wise Report");
        }
        public DataTable grsearch()
        {
            SqlCommand cmd = null;
            try
            {
                cmd = DataManager.getCommandSP("rptGRTrack_EWBNoWise");
                cmd.Parameters.AddWithValue("@EWBNo", txtGrNo.Text);
                // Convert.ToInt64 turns a missing session ID into 0, so the procedure gets party 0
                // and no null.
                cmd.Parameters.AddWithValue("@PartyId", Convert.ToInt64(Session["ID"]));
                return DataManager.GetDataSetwithCommand(cmd).Tables[0];
            }
            catch (ApplicationException ae)
            {
                // Only the message is carried over; exceptions of other types pass up unchanged to
                // the caller's catch.
                throw new ApplicationException(ae.Message);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
        }
        /// <summary>
        /// The empty override stops the base check that throws when a server control is rendered
        /// outside the page's server form.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
            /* Verifies that the control is rendered */
        }
    }
}
