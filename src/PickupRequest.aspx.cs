/*
 * Lists a party's pickup requests between two dates. On first load both date boxes default to
 * today in dd/MM/yyyy form and the grid loads at once. The Get button reloads it with whatever
 * dates were typed, through PickupDAO.PickUpRequestAll.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using System.Data.SqlClient;
using CustomerPortal_NewBS4.Class;

namespace CustomerPortal_NewBS4
{
    public partial class PickupRequest : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Defaults are set only on first load, so dates the user typed survive the Get
                // postback.
                if (!IsPostBack)
                {
                    txtFromDate.Text = txtToDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
                    fillGrid();
                }
            }
            catch (Exception ee)
            {
                UtilityUI.sendError(ee);
            }            
        }

        private void fillGrid()
        {
            try
            {
                // Dates are passed as trimmed text, so their parsing is left to PickupDAO. The
                // last argument is always an empty string.
                Repeater1.DataSource =PickupDAO.PickUpRequestAll(Convert.ToInt64(Session["ID"]), txtFromDate.Text.Trim(), txtToDate.Text.Trim(), "");
                Repeater1.DataBind();               
            }
            catch (Exception ex)
            {
                UtilityUI.sendError(ex);
            }
        }

        protected void btnGet_Click(object sender, EventArgs e)
        {
            try
            {
                // fillGrid catches its own errors, so this catch only sees failures raised outside
                // it.
                fillGrid();
            }
            catch (Exception ex)
            {
                UtilityUI.sendError(ex);
            }
        }
    }
}
