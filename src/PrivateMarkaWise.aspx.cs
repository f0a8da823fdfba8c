/*
 * Searches shipments by private marka for the logged-in party and binds them to a repeater that
 * can be exported. grsearch sends the trimmed marka text and the session party ID to
 * rptGRTrack_PMWise and returns the first table.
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
    public partial class PrivateMarkaWise : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            txtPrivateMarka.Focus();
        }
        
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                // If grsearch throws, the bind is skipped and the focus call is not reached.
                Repeater1.DataSource = grsearch();
                Repeater1.DataBind();
                txtPrivateMarka.Focus();
            }
            catch (ApplicationException ae)
            {
                
            }
        }

        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Exports what is currently bound. This needs Session["prtnm"] to be set.
            UtilityUI.ExportRepeter(Repeater1, Session["prtnm"].ToString() + " - PM Wise Report");
        }
        public DataTable grsearch()
        {
            SqlCommand cmd = null;
            try
            {
                cmd = DataManager.getCommandSP("rptGRTrack_PMWise");
                // Leading and trailing spaces are removed, so " AB " searches as "AB".
                cmd.Parameters.AddWithValue("@PM", txtPrivateMarka.Text.Trim());
                cmd.Parameters.AddWithValue("@PartyId", Convert.ToInt64(Session["ID"]));
                return DataManager.GetDataSetwithCommand(cmd).Tables[0];
            }
            catch (ApplicationException ae)
            {
                // Only the message survives into the new exception.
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
        /// The empty override stops the base class from throwing when a control is rendered outside
        /// the form.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
            /* Verifies that the control is rendered */
        }
    }
}
