/*
 * Changes the signed-in party's password by sending the session party ID, the old password and the
 * confirmation box text to a stored procedure, then showing the text result it returns in Label1.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace CustomerPortal_NewBS4
{
    public partial class ChangePassword : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            SqlCommand cmd = null;    
            try
            {
                cmd = DataManager.getCommandSP("changepass_web");
                cmd.Parameters.AddWithValue("@PartyId", Convert.ToInt64(Session["ID"]));
                cmd.Parameters.AddWithValue("@op", txtOldPassword.Text);
                cmd.Parameters.AddWithValue("@np", txtConfirmPassword.Text);
                Label1.Text= DataManager.WriteToDbWithResult(cmd);
            }
            catch (ApplicationException ex)
            {
                // Every ApplicationException from the call shows this same text, whatever caused
                // it.
                Label1.Text = "invalid old password";
            }
        }
    }
}
