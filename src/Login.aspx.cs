/*
 * Signs a customer in against CUSTLOGIN_Web and starts their session. Page_Init turns off caching.
 * Page_Load sends an already logged-in user to Home and records any ReturnUrl. btnLogin_Click
 * stores the party's ID, name and contact number in both the session and a logCookie cookie, then
 * redirects. Because Page_Load runs before the click handler on a postback, returnURL is always
 * set by the time the login is checked.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using System.Data.SqlClient;

namespace CustomerPortal_NewBS4
{
    public partial class Login : System.Web.UI.Page
    {
        /// <summary>
        /// Set in Page_Load on every request, including postbacks, and read by btnLogin_Click.
        /// </summary>
        string returnURL = "";
        protected void Page_Init(object sender, EventArgs e)
        {
            // These three calls together keep the browser and proxies from serving a cached copy
            // of the login page after logout or Back.
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.Cache.SetExpires(DateTime.Now.AddSeconds(-1));
            Response.Cache.SetNoStore();
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            HttpCookie cookie = Request.Cookies["logCookie"];
            try
            {
                if (Session["ID"] != null)
                {
                    // Response.Redirect ends the response by default, so the rest of Page_Load
                    // does not run for a logged-in user.
                    Response.Redirect("Home.aspx");
                }
                if (Request.QueryString["ReturnUrl"] != null)
                {
                    returnURL = Request.QueryString["ReturnUrl"];
                }
                else
                {
                    returnURL = "";
                }

                // The track shipment button is hidden only when OrgId returns 152 and is shown for
                // every other value.
                if (UtilityUI.OrgId() == 152)
                {
                    btnTrackShipment.Visible = false;
                }
                else
                {
                    btnTrackShipment.Visible = true;
                }
            }
            catch (Exception ex)
            {
            }
        }
        protected void btnLogin_Click(object sender, EventArgs e)
        {
            msg.Text = "";
            msg.Visible = false;
            SqlDataReader reader = null;
            SqlCommand cmd = null;
            try
            {
                cmd = DataManager.getCommandSP("CUSTLOGIN_Web");
                cmd.Parameters.AddWithValue("@UserName",txtUserName.Text);
                cmd.Parameters.AddWithValue("@Password",txtPassword.Text);
                reader = DataManager.getReaderSP(cmd);
                // A row means the user name and password matched. Row 0 holds PartyId, PartyName
                // and optionally ContactNo.
                if (reader.HasRows)
                {
                    reader.Read();
                    Session["ID"] = Convert.ToInt64(reader["PartyId"].ToString());
                    try
                    {
                        HttpCookie userInfo = new HttpCookie("logCookie");
                        userInfo.Values["prtnm"] = reader["PartyName"].ToString();
                        userInfo.Values["ID"] = reader["PartyId"].ToString();
                        try
                        {
                            // The reader's indexer throws when the column is absent, so a result
                            // without ContactNo stores an empty string.
                            userInfo.Values["ContactNo"] = reader["ContactNo"].ToString();
                        }
                        catch
                        {
                            userInfo.Values["ContactNo"] = "";
                        }
                        userInfo.Values["UserName"] = txtUserName.Text;

                        Session["prtnm"] = reader["PartyName"].ToString();
                        Session["ID"] = Convert.ToInt64(reader["PartyId"].ToString());
                        try
                        {
                            Session["ContactNo"] = reader["ContactNo"].ToString();
                        }
                        catch
                        {
                            Session["ContactNo"] = "";
                        }
                        Response.Cookies.Add(userInfo);
                        if (returnURL.StartsWith("/") && !returnURL.StartsWith("//") && !returnURL.StartsWith("/\\"))
                            Response.Redirect(returnURL);
                        else
                            Response.Redirect("Home.aspx");
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    msg.Text = "Invalid UserName Or Password!";
                    msg.Visible = true;
                }

            }
            catch (ApplicationException ae)
            {
                // Only ApplicationException is shown to the user. Other exception types leave the
                // handler after the finally block runs.
                msg.Text = ae.Message;
                msg.Visible = true;
            }
            finally
            {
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

        protected void btnTrack_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/TrackShipment.aspx");
        }
    }
}
