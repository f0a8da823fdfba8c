/*
 * Checks whether service runs between two pincodes. The Submit handler asks
 * PickupDAO.CheckPincodeService about the route, which returns a status and one value for each
 * end. An empty value means that pincode was not found. Otherwise the value is text: the part
 * before the first hyphen is shown as the found pincode, and the second hyphen-separated part, if
 * there is one, goes into that end's ODA label. The route is reported as available only when both
 * ends are found.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using CustomerPortal_NewBS4.Class;

namespace CustomerPortal_NewBS4
{
    public partial class CheckServices : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                // Reset every label and style first, so a result from a previous postback never
                // stays on screen when this one fails or takes another branch.
                lblerror.Text ="";
                string pfrom = "";
                string pto = "";
                lblPincodeFromIsODA.Text = "";
                lblPincodeToIsODA.Text = "";
                lblPincodeFrom.CssClass ="";
                lblPincodeTo.CssClass="";
                string status = PickupDAO.CheckPincodeService(txtPincodeFrom.Text, txtPincodeTo.Text, out pfrom, out pto);
                // Any status other than OK skips the per-pincode labels and shows only a generic
                // error.
                if (status == "OK")
                {
                    bool isServiceAllowed = true;
                    if (pfrom == "")
                    {
                        lblPincodeFrom.Text ="Pincode not found";
                        lblPincodeFrom.CssClass = "label label-danger";
                        isServiceAllowed = false;
                    }
                    else
                    {
                        // Example: a value "A-B" splits into {"A","B"}, so B goes to the ODA label
                        // and A to the main label. With no hyphen only sp[0] exists, and any part
                        // after a second hyphen is dropped.
                        string[] sp = pfrom.Split('-');
                        if (sp.Length > 1)
                        {
                            lblPincodeFromIsODA.Text = sp[1];
                            lblPincodeFromIsODA.CssClass = "label label-danger error";
                        }
                        lblPincodeFrom.Text = sp[0];
                        lblPincodeFrom.CssClass ="label label-success";
                    }

                    // The destination side follows the same rules as the origin, and each side
                    // sets its own labels whether or not the other side was found.
                    if (pto == "")
                    {
                        lblPincodeTo.Text = "Pincode not found";
                        lblPincodeTo.CssClass = "label label-danger";
                        isServiceAllowed = false;
                    }
                    else
                    {
                        string[] sp = pto.Split('-');
                        if (sp.Length > 1)
                        {
                            lblPincodeToIsODA.Text = sp[1];
                            lblPincodeToIsODA.CssClass = "label label-danger error";
                        }
                        lblPincodeTo.Text = sp[0];
                        lblPincodeTo.CssClass = "label label-success";
                    }

                    // Only a pincode that was not found clears this flag; an ODA part on a found
                    // pincode still counts as available.
                    if (isServiceAllowed)
                    {
                        lblerror.Text = "Services available on this route.";
                        lblerror.CssClass = "label label-success";
                    }
                    else
                    {
                        lblerror.Text = "Services not available on this route.";
                        lblerror.CssClass = "label label-danger";
                    }
                }
                else
                {
                    lblerror.Text = "Error occurred.";
                    lblerror.CssClass = "label label-danger";
                }
            }catch(ApplicationException ex)
            {
                lblerror.Text = "Error";
                lblerror.CssClass = "label label-danger";
            }
        }
    }
}
