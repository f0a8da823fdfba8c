/*
 * Creates a pickup request and its GR record from the entry form. Page_Load fills the date and the
 * station and package lists once. On submit, the form is copied into a PickupDTO, a random OTP is
 * made, PickupRequestAddwithGRAdd stores the request, and GRAddByPickup creates the GR. If the
 * second step fails, the request is deleted again, so only requests that have a GR are kept.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using System.Data;
using System.Data.SqlClient;
using CustomerPortal_NewBS4.Class;

namespace CustomerPortal_NewBS4
{
    public partial class PickupRequestEntry : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                txtPickupFromTime.Text= System.DateTime.Now.ToString("dd/MM/yyyy");
                // Each station list gets its own DestinationForDdl call, so each is filled from a
                // separate result.
                UtilityUI.ddlFillByDataReader(ddlStationFrom, DataManager.DestinationForDdl(), "DestinationName", "DestinationId");
                UtilityUI.ddlFillByDataReader(ddlStationTo, DataManager.DestinationForDdl(), "DestinationName", "DestinationId");
                UtilityUI.ddlFillByDataTable(ddlPackage, DataManager.PackageForDDL(), "PackageName", "PackageId");
                // Both station lists start on their first item after filling.
                ddlStationTo.SelectedIndex =ddlStationFrom.SelectedIndex=0;
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            PickupDTO pickupDTO = null;
            try
            {
                pickupDTO = new PickupDTO();
                pickupDTO.PartyId = Convert.ToInt64(Session["ID"]);
                // Start and end of the pickup window both come from the same text box.
                pickupDTO.PickupFrom = Convert.ToDateTime(txtPickupFromTime.Text.Trim());
                pickupDTO.PickupUpto = Convert.ToDateTime(txtPickupFromTime.Text.Trim());
                pickupDTO.PickupAddress = txtPickupAddress.Text.Trim();
                pickupDTO.PickupCity = ddlStationFrom.SelectedItem.Text;
                pickupDTO.PickupPincode = "";
                pickupDTO.PickupStationFrom =Convert.ToInt64(ddlStationFrom.SelectedValue);
                pickupDTO.PickupMobileNoFrom =txtMobileNoFrom.Text;
                pickupDTO.DeliveryAddress = txtDeliveryAddress.Text.Trim();
                pickupDTO.DeliveryCity =  ddlStationTo.SelectedItem.Text;
                pickupDTO.DeliveryPincode = "";
                pickupDTO.DeliveryStationTo=Convert.ToInt64(ddlStationTo.SelectedValue);
                pickupDTO.DeliveryMobileNoTo =txtMobileNoTo.Text;
                pickupDTO.ItemContent = txtContent.Text.Trim();
                pickupDTO.PackageId=Convert.ToInt32(ddlPackage.SelectedValue);
                pickupDTO.PackageName =  ddlPackage.SelectedItem.Text.Trim();
                // Weight, quantity and invoice value are parsed directly, so empty or non-numeric
                // text throws FormatException. That message is shown in an alert.
                pickupDTO.ItemWeight = Convert.ToDouble(txtWeight.Text.Trim());
                pickupDTO.ItemQuantity = Convert.ToInt32(txtQuantity.Text.Trim());
                pickupDTO.EWBN = txtEWBNo.Text.Trim();
                pickupDTO.InvoiceNo = txtInvoiceNo.Text.Trim();
                pickupDTO.InvoiceValue =Convert.ToDouble(txtInvoiceValue.Text.Trim());
                pickupDTO.PONumber = txtPONumber.Text;
                pickupDTO.SpecialInstruction = txtRemark.Text.Trim();
                int PickupOTP;
                using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
                {
                    byte[] otpBytes = new byte[4];
                    rng.GetBytes(otpBytes);
                    // Maps four random bytes into 123456 to 987653, because the modulus is 864198.
                    // For example, if the bytes read as 1000000, then 1000000 % 864198 = 135802,
                    // and the OTP is 259258.
                    PickupOTP = 123456 + (int)(BitConverter.ToUInt32(otpBytes, 0) % (uint)(987654 - 123456));
                }
                string RequestNo = "";
                long PickupId = 0;
                string Result = PickupDAO.PickupRequestAddwithGRAdd(pickupDTO, PickupOTP, out RequestNo, out PickupId);
                // The request counts as stored only when the result is "OK", an ID came back and a
                // request number is present.
                if (Result == "OK" && PickupId > 0 && RequestNo != "")
                {
                   long  ID = 0;
                    string RefNo = "";
                    string Message = PickupDAO.GRAddByPickup(PickupId, out RefNo, out ID);
                    if (Message == "OK"&& ID>0 && RefNo != "")
                        UtilityUI.ShowAlert(this, "Request No : " + RequestNo + " with GR Ref. No. " + RefNo + "", "PickupRequest.aspx");
                    else
                    {
                        // Undoes the first insert when GR creation fails, then shows
                        // GRAddByPickup's message.
                        PickupDAO.PickupRequestDelete(PickupId);
                        UtilityUI.ShowAlert(this, Message);
                    }
                }
                else
                    UtilityUI.ShowAlert(this, Result);
            }
            catch (Exception ex)
            {
                UtilityUI.ShowAlert(this, ex.Message);
            }
            finally
            {
                pickupDTO = null;
            }
        }
    }
}
