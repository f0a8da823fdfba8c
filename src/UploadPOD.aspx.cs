/*
 * Lets a user look up a GR by number, see its details and attach a proof-of-delivery file.
 * getGRDetail fills the form and stores the GR id in the hidden field hfgrid. The update button
 * later reads that id, saves the file under ~/POD through uploadimage, and records the generated
 * file name with PODDAO.PodUpdate. Once a GR has a POD, the upload controls are hidden and a
 * download link to PODURL plus the file name is shown instead.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using CustomerPortal_NewBS4.Class;

namespace CustomerPortal_NewBS4
{
    public partial class UploadPOD : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // The size limit and unit are written to hidden fields on every request, postbacks
                // included.
                hdnPODUploadSize.Value = UtilityUI.ToString(UtilityUI.PODUploadSize(), UtilityUI.defaultPODUploadSizeUnit);
                hdnPODUploadSizeUnit.Value = UtilityUI.PODUploadSizeUnit();

                if (!IsPostBack)
                {
                    // The first query-string value is taken as the GR number, whatever its key.
                    // Any exception here is swallowed, and the page renders without a lookup.
                    if (Request.QueryString[0] != null)
                    {
                        txtGRNo.Text = Request.QueryString[0];
                        getGRDetail();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        protected void btnUpdatePOD_Click(object sender, EventArgs e)
        {
            long file_PODUploadSize = UtilityUI.PODUploadSize();
            string UploadSizeUnit = UtilityUI.PODUploadSizeUnit();            
            try
            {
                if (fuUpload.HasFile)
                {
                    // Strict less-than, so a file exactly at the limit is rejected.
                    if (fuUpload.PostedFile.ContentLength < file_PODUploadSize)
                    {
                        // The GUID keeps names unique, so repeated uploads for a GR never
                        // overwrite each other. For example, GR 123 with scan.PDF gives
                        // 123_POD_<guid>.PDF.
                        string filename = txtGRNo.Text.Trim() + "_POD_" + Guid.NewGuid().ToString() + Path.GetExtension(fuUpload.FileName);
                        if (uploadimage(filename) == true)
                        {
                            // The one delivery-date box feeds both dates and is parsed by
                            // Convert.ToDateTime under the server culture, so the text getGRDetail
                            // fills in must parse that way. A parse failure lands in the catch and
                            // shows the exception message.
                            string result = PODDAO.PodUpdate(Convert.ToInt64(hfgrid.Value), filename, Convert.ToDateTime(txtDRDate.Text), txtRemark.Text.Trim(), Convert.ToDateTime(txtDRDate.Text), 0);
                            if (result.ToUpper() == "OK")
                            {
                                // On success the controls switch to the same already-uploaded
                                // state getGRDetail produces, with the link pointing at the new
                                // file.
                                UtilityUI.ShowAlert(this, "Update Successfully", "UploadPOD.aspx");

                                viewPOD.Attributes.Add("href", UtilityUI.PODURL() + filename);
                                viewPOD.Visible = true;
                                fuUpload.Visible = false;
                                btnUpdatePOD.Visible = false;
                                viewPOD.Attributes.Add("download", "ePOD_GRNo_" + txtGRNo.Text.Trim());
                            }
                            else
                            {
                                UtilityUI.ShowAlert(this, result);
                            }
                        }
                        else
                        {
                            UtilityUI.ShowAlert(this, "Upload Error.Try Again");
                        }
                    }
                    else
                    {
                        UtilityUI.ShowAlert(this, string.Format("Please select file less than {0}.", UploadSizeUnit));
                    }
                }
                else
                {
                    UtilityUI.ShowAlert(this, string.Format("Please Select File To Upload. Limit Size {0}", UploadSizeUnit));
                }
            }
            catch (Exception ex)
            {
                UtilityUI.ShowAlert(this, ex.Message);
            }

        }
        private bool uploadimage(string filename)
        {
            bool result = false;
            try
            {
                string webdirectory = string.Format("~/POD/{0}", filename);
                string FileNameWithPath = "";
                string imageExt = Path.GetExtension(fuUpload.FileName).ToLower();
                string podFolder = Path.GetFullPath(Server.MapPath("~/POD/")).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                string targetPath = Path.GetFullPath(Server.MapPath(webdirectory));
                // The target must resolve directly inside the POD folder. A GR number whose
                // separators or .. segments place the file in another directory makes the method
                // return false before anything is written.
                if (!string.Equals(Path.GetDirectoryName(targetPath), podFolder, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
                /*============ If PDF ============*/
                if (imageExt == ".pdf")
                {
                    /*============ PDF ============*/
                    FileNameWithPath = Server.MapPath(webdirectory);
                    fuUpload.PostedFile.SaveAs(FileNameWithPath);
                    result = true;
                }
                /*============ If IMAGE ============*/
                if (imageExt == ".jpg" || imageExt == ".png" || imageExt == ".jpeg")
                {
                    /*============ jpg or png or jpeg ============*/
                    string dataString = Request.Form[hfImageData.UniqueID].Split(',')[1];
                    // Images are not taken from the posted file. The method decodes, as Base64,
                    // the text after the first comma of the hfImageData form value, as in a data
                    // URL; a value with no comma throws, and the method returns false.
                    byte[] data = Convert.FromBase64String(dataString);

                    FileNameWithPath = Server.MapPath(webdirectory);
                    File.WriteAllBytes(FileNameWithPath, data); //For Save Image On Disk

                    result = true;
                }
                // Other extensions match neither branch and write no local file. When isPODLocal
                // returns "0", the local file is passed to UploadFile for the POD folder and then
                // deleted, so the result becomes UploadFile's outcome.
                if (UtilityUI.isPODLocal() == "0")
                {
                    result = UtilityUI.UploadFile(FileNameWithPath, filename, "POD");
                    File.Delete(FileNameWithPath);
                }

            }
            catch (Exception ex)
            {
                result = false;
            }
            return result;
        }
        protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
        {
            try
            {
                // The validator passes only when the lookup finds the GR; errors go to sendError
                // instead.
                args.IsValid = getGRDetail();
            }
            catch (Exception ex)
            {
                UtilityUI.sendError(ex);
            }
        }
        /// <summary>
        /// Returns true only when the GR is found. lblerr shows "Docket Not found" for an unknown
        /// number, while exceptions return false with no message.
        /// </summary>
        private bool getGRDetail()
        {
            lblerr.Text = "";
            GRDTO dto = null;
            try
            {
                // The form is reset first, so a failed lookup never leaves the previous GR's
                // panel, link or id behind.
                panelpod.Visible = false;
                viewPOD.Visible = false;
                hfgrid.Value = "0";

                // The session ID is sent as the user id; Convert.ToInt64 turns a missing session
                // value into 0.
                dto = PODDAO.GetGRDetailForPODUpload(txtGRNo.Text.Trim(), Convert.ToInt64(Session["ID"]), 0, 0);

                if (dto != null)
                {
                    hfgrid.Value = dto.GRId.ToString();
                    grdate.InnerHtml = dto.GRDate;
                    stationto.InnerHtml = dto.StationTo;
                    consignor.InnerHtml = dto.Consignor;
                    consignee.InnerHtml = dto.Consignee;
                    // An empty delivery date is replaced by the current time, formatted dd/MM/yyyy
                    // hh:mm tt.
                    txtDRDate.Text = (dto.DeliveryDate == "") ? DateTime.Now.ToString("dd/MM/yyyy hh:mm tt") : (dto.DeliveryDate);
                    txtRemark.Text = dto.PODRemark;
                    if (dto.PODUrl.Length > 0)
                    {
                        viewPOD.Attributes.Add("href", UtilityUI.PODURL() + dto.PODUrl);
                        viewPOD.Visible = true;
                        fuUpload.Visible = false;
                        btnUpdatePOD.Visible = false;
                        viewPOD.Attributes.Add("download", "ePOD_GRNo_" + txtGRNo.Text.Trim());
                    }
                    else
                    {
                        viewPOD.Attributes.Remove("href");
                        viewPOD.Visible = false;
                        fuUpload.Visible = true;
                        btnUpdatePOD.Visible = true;
                    }
                    panelpod.Visible = true;
                    return true;
                }
                else
                {
                    lblerr.Text = "Docket Not found";
                    return false;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
            finally
            {
                dto = null;
            }

        }
        protected void btnGetGR_Click(object sender, EventArgs e)
        {
            getGRDetail();
        }
    }
}
