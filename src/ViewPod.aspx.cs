/*
 * Lets a customer look up the proof of delivery for a GR number. Page_Load hides every result
 * control on each request. btnSubmit_Click calls GetPODDetailByGRNo with the session party id,
 * then shows the POD image, its date and a download link, or a message. checkPOD fetches the image
 * from the src that btnSubmit_Click set on Image1 and streams it back as a .jpg attachment.
 */
using CustomerPortal_NewBS4.HomeService;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace CustomerPortal_NewBS4
{
    public partial class ViewPod : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Image1.Visible = false;
            lblPOD.Visible = false;
            lblD.Visible = false;
            lblDate.InnerHtml = "";
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            PodDTO p = new PodDTO();
            try
            {
                // The lookup runs before the session check, with a missing session id turned into
                // 0 by Convert.ToInt64; its result is shown only when Session["ID"] is set.
                p = GetPODDetailByGRNo(txtGrNo.Text.Trim(), Convert.ToInt64(Session["ID"]));
                    if (Session["ID"] != null)
                {
                    // The src and download link are set before the attachment is checked, so with
                    // no attachment they point at the bare PODURL but stay hidden.
                    string imagepath = UtilityUI.PODURL() + p.PodAttachment.ToString();
                    Image1.Attributes.Add("src", imagepath);
                    btnmobile.Attributes.Add("href", imagepath);
                    btnmobile.Attributes.Add("download", "ePOD_GRNo_" + txtGrNo.Text.Trim());
                    if(p.PodAttachment.ToString()!="")
                        {
                            Image1.Visible = true;
                            lblD.InnerHtml = "POD Date :-";
                            lblD.Visible = true;
                            lblDate.InnerText = p.PodDate.ToString();
                       btnmobile.Visible = true;
                        }
                    else
                    {
                        // Only the exact "Invalid GR No" message is shown as is. "POD Not
                        // Available for this GR", exception text and any other message all display
                        // "POD Not Available".
                        lblPOD.InnerHtml = p.returnMessage == "Invalid GR No" ? p.returnMessage : "POD Not Available";
                       lblPOD.Visible = true;
                        btnmobile.Visible = false;
                    }
                  
                }
            }
            catch (Exception ex)
            {
                UtilityUI.sendError(ex);
            }
            finally
            {
               p = null;
            }
        }
        /// <summary>
        /// Mirrors Request.Browser.IsMobileDevice.
        /// </summary>
        public bool IsMobileBrowser()
        {
            HttpBrowserCapabilities brows = Request.Browser;
            if (brows.IsMobileDevice)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Reports an unauthenticated User, an unknown GR, an empty POD date and exceptions through
        /// returnMessage instead of throwing. returnMessage is "OK" only when a POD date is
        /// present.
        /// </summary>
        public PodDTO GetPODDetailByGRNo(string GRNo, long PartyId)
        {
            SqlDataReader reader = null;
            SqlCommand command = null;
            PodDTO r = new PodDTO();
            {
                try
                {
                    if (User == null)
                    {
                        r.returnMessage = "Error in Authentication";
                        return r;
                    }
                    command = DataManager.getCommandSP("GetPODDetailByGRNo_Android");
                    command.Parameters.AddWithValue("@GRNo", GRNo);
                    command.Parameters.AddWithValue("@PartyId", PartyId);
                    reader = DataManager.getReaderSP(command);
                    if (reader.HasRows)
                    {
                        // Only the first row is read; any later rows are ignored.
                        reader.Read();
                        r.PodDate = reader["PodDate"].ToString();
                        r.PodAttachment = reader["PODAttachment"].ToString();
                        if (r.PodDate != "")
                        {
                            r.returnMessage = "OK";
                        }
                        else
                        {
                            r.returnMessage = "POD Not Available for this GR";
                        }
                    }
                    else
                    {
                        r.returnMessage = "Invalid GR No";
                        r.PodDate = "";
                        r.PodAttachment = "";
                    }

                    return r;
                }
               catch(Exception ex)
                {
                    r.returnMessage = ex.Message;
                    return r;
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                        reader.Dispose();
                    }
                    if (command != null)
                    { command.Dispose(); }
                }
            }

        }
        public void checkPOD()
        {
            try
            {
                using (var client = new System.Net.WebClient())
                {
                    // Downloads whatever URL Image1's src attribute holds; any failure is
                    // swallowed by the empty catch.
                    var image = client.DownloadData(Image1.Attributes["src"]);

                    Response.Clear();
                    // The content type and .jpg name are fixed, whatever format the stored POD
                    // has. Content-Length uses the F0 format, so 48213 bytes is sent as "48213".
                    Response.ContentType = "image/jpg";
                    Response.AddHeader("Content-Disposition", string.Format("attachment; filename = {0}", txtGrNo.Text.Trim() + ".jpg"));
                    Response.AddHeader("Content-Length", image.Length.ToString("F0"));
                    Response.OutputStream.Write(image, 0, image.Length);
                    Response.End();
                }
            }
            catch (Exception ex)
            {

            }
        }

        protected void DownloadLink_Click(object sender, EventArgs e)
        {
            checkPOD();
        }
    }
}
