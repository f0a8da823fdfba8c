/*
 * Logs the user out by clearing the session party ID and sending them to the login page. All of
 * this happens in Page_Init, with caching turned off so Back does not show a signed-in page. Only
 * the ID entry is cleared, and the logCookie cookie and other session values stay as they are.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


namespace CustomerPortal_NewBS4
{
    public partial class Logout : System.Web.UI.Page
    {
        protected void Page_Init(object sender, EventArgs e)
        {
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.Cache.SetExpires(DateTime.Now.AddSeconds(-1));
            Response.Cache.SetNoStore();
            if (Session["ID"] != null)
            {
                Session["ID"] = null;
            }
            // The redirect ends the response, so Page_Load never does any work here.
            Response.Redirect("Login.aspx");
        }
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
