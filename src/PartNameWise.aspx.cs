/*
 * Searches shipments by a part keyword for the logged-in party and shows them in an exportable
 * repeater. grsearch sends the trimmed keyword and the session party ID to rptGRTrack_PartWise and
 * returns its first table.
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
    public partial class PartNameWise : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            txtPartNo.Focus();
        }
        
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                // If the search throws an ApplicationException, the bind is skipped, so the
                // repeater keeps its previous rows.
                Repeater1.DataSource = grsearch();
                Repeater1.DataBind();
                txtPartNo.Focus();
            }
            catch (ApplicationException ae)
            {
                // Puts the message into the raw response ahead of the page markup.
                Response.Write(ae.Message);
            }
        }

        protected void btnExport_Click(object sender, EventArgs e)
        {
            UtilityUI.ExportRepeter(Repeater1, Session["prtnm"].ToString() + " - Part Wise Report");
        }
        public DataTable grsearch()
        {
            SqlCommand cmd = null;
            try
            {
                cmd = DataManager.getCommandSP("rptGRTrack_PartWise");
                // The keyword parameter name @Keyword suggests matching inside the procedure, and
                // only the trimmed text is sent.
                cmd.Parameters.AddWithValue("@Keyword", txtPartNo.Text.Trim());
                cmd.Parameters.AddWithValue("@PartyId", Convert.ToInt64(Session["ID"]));
                return DataManager.GetDataSetwithCommand(cmd).Tables[0];
            }
            catch (ApplicationException ae)
            {
                // Rewraps with the message alone, so the caller's catch still matches the type.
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
        /// The empty body disables the check that a control is rendered inside the server form.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
            /* Verifies that the control is rendered */
        }
    }
}
