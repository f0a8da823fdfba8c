/*
 * Master page that sends visitors without a valid session to TrackShipment.aspx, carrying the page
 * they asked for. When the request has a query string, the path and query are URL-encoded into a
 * ReturnUrl parameter. For example, "/Index.aspx?id=5" becomes
 * "?ReturnUrl=%2fIndex.aspx%3fid%3d5".
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace CustomerPortal_NewBS4
{
    public partial class Master : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            string redirectStr = "";
            string recordData = "";
            string strWithQuery = "";
            String Url_Value;
            String str;
            string uri1 = System.Web.HttpContext.Current.Request.Url.AbsoluteUri;
            Uri uri = new Uri(uri1);
                
             Url_Value = uri.LocalPath;
            str = uri.Query;
            string TaskUrl = "";
            // Pages requested without a query string get no ReturnUrl, so after login the user
            // lands on the default page.
            if (str != "")
            {
                // LocalPath always starts with "/", which satisfies the path-only check Login
                // applies before following ReturnUrl.
                recordData = Url_Value+str;
                TaskUrl = System.Web.HttpUtility.UrlEncode(recordData);
                
                if (!(string.IsNullOrEmpty(TaskUrl)))
                {
                    redirectStr = "?ReturnUrl=" + TaskUrl;
                }
                else
                {
                    redirectStr = "";
                }
            }           
            // Runs on every request through this master, postbacks included, so content pages need
            // no session check of their own.
            if (!UtilityUI.CheckSession())
            {
                Response.Redirect( "~/TrackShipment.aspx" + redirectStr);
            }
       }
    }
}
