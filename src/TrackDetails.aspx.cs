/*
 * Shows tracking details for the GrNo query value in a repeater, loading them only on the first,
 * non-postback request.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
namespace CustomerPortal_NewBS4
{
    public class TrackDetails : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Repeater rptTrackDetails;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
                trackConsignment();
        }

        private void trackConsignment()
        {
            try
            {
                // The GrNo value goes to DataManager.grsearch unchanged, together with -1.
                rptTrackDetails.DataSource = DataManager.grsearch(Request.QueryString["GrNo"], -1);
                rptTrackDetails.DataBind();
                // With no items an alert is shown and the repeater's visibility stays as set in
                // markup; otherwise the repeater is made visible.
                if (rptTrackDetails.Items.Count == 0)
                {
                    UtilityUI.ShowAlert(this, "Details Not Available");
                }
                else
                {
                    rptTrackDetails.Visible = true;
                }
            }
            catch (ApplicationException ae)
            {
                // Only ApplicationException is turned into an alert; any other exception
                // propagates out of the page.
                UtilityUI.ShowAlert(this, ae.Message);
            }
        }
    }
}
