/*
 * Sends a user their login name and password by email when the address they enter matches a
 * record. The forgetpass_web procedure is queried through a data reader, the first row is read,
 * and its UserName and PartyPassword columns are mailed over SMTP with SSL, using the server, port
 * and account from UtilityUI. Label1 reports success, a missing match, or the error text.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Net;
using System.Net.Mail;

namespace CustomerPortal_NewBS4
{
    public partial class ForgetPassword1 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        { 
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            SqlDataReader reader = null;
            SqlCommand cmd = null;
            try
            {
                cmd = DataManager.getCommandSP("forgetpass_web");
                cmd.Parameters.AddWithValue("@Email", txtEmailId.Text);

                reader = DataManager.getReaderSP(cmd);
                
                // HasRows is true only when the procedure found a record for this address. Read
                // then moves to the first row, so the column lookups below can work.
                if (reader.HasRows)
                {
                    reader.Read();
                    try
                    {
                        string Email = txtEmailId.Text;
                        if (Email.Length > 0)
                        {
                            MailMessage mail = new MailMessage();
                            SmtpClient SmtpServer = new SmtpClient(UtilityUI.SMTPServer());
                            mail.From = new MailAddress(UtilityUI.emailID());

                            mail.To.Add(Email);

                            mail.Subject = "Notice Mail";
                            // The reader must still be open here, because the values are read
                            // straight from the current row. It is closed only in the finally
                            // block.
                            mail.Body = "UserName:" + reader["UserName"].ToString() + "Password:" + reader["PartyPassword"].ToString();

                            // SMTPPort returns text that Convert.ToInt32 parses, and a non-numeric
                            // value throws FormatException, which the outer catch reports.
                            SmtpServer.Port = Convert.ToInt32(UtilityUI.SMTPPort());

                            SmtpServer.Credentials = new NetworkCredential(UtilityUI.emailID(), UtilityUI.emailPassword());
                            SmtpServer.EnableSsl = true;

                            SmtpServer.Send(mail);
                            Label1.Text = "UserName and Password hasbeen sent to email";
                        }
                    }
                    catch (ApplicationException ae)
                    {
                    }
                }
                else
                {
                    // Shown when the procedure returns no rows for the typed address.
                    Label1.Text = "Invalid Email Address!";
                }
            }
            catch (Exception ae)
            {
                // Network, SMTP and conversion errors all end up here, and the exception text is
                // shown on the page.
                Label1.Text = "Could not send the e-mail - error: " + ae.Message;
            }
            finally
            {
                // Closes the reader before disposing the command, because the reader was opened on
                // that command.
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
        }

    }
}
