/*
 * Forwards every request to /TrackShipment.aspx, carrying over the cs query value when there is
 * one.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;


namespace CustomerPortal_NewBS4
{
    public class Track : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                 // When cs is absent, calling ToString on null throws and the catch redirects
                 // without the value. Passing false here leaves the response running instead of
                 // ending it.
                 Response.Redirect("/TrackShipment.aspx?cs=" + Request.QueryString["cs"].ToString(), false);
            }
            catch (Exception)
            {
                Response.Redirect("/TrackShipment.aspx");
            }
            
        }
        private void trackConsignment()
        {
        }
        protected void btnTrack_Click(object sender, EventArgs e)
        {

        }
    }
}
