/*
 * Shared static helpers for the portal pages. It has tolerant value conversions, PDF export to the
 * response or to the ~/PDF folder with hourly cleanup, and typed readers for appSettings keys. It
 * also has FTP upload, HTML-table "Excel" exports, drop-down binding, SMTP mail sending, email
 * checking and client alert scripts. The mail settings SmtpServer, SmtpPort, Email and
 * EmailPassword are read once into static fields when the class is first touched, and several
 * senders use those cached values. Other settings are read again on every call. The export methods
 * write straight into HttpContext.Current.Response and end it, so nothing the page writes
 * afterwards reaches the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Net.Mail;
using DataDynamics.ActiveReports.Document;
using System.Web.Hosting;
using System.Net;
using System.Text.RegularExpressions;

namespace CustomerPortal_NewBS4
{
    /// <summary>
    /// Every member is static and works on the current HTTP context or on the Page passed in.
    /// </summary>
    public class UtilityUI
    {
        internal static Int64 ToInt64(Int64 value, Int64 defaultvalue)
        {
            try
            {
                return Convert.ToInt64(value);
            }
            catch (Exception)
            {
                return defaultvalue;
            }
        }
        /// <summary>
        /// Convert treats null as 0, so a missing value gives 0, not defaultvalue. For example,
        /// "12" gives 12, "abc" gives defaultvalue and null gives 0.
        /// </summary>
        internal static Int64 ToInt64(Object value, Int64 defaultvalue)
        {
            try
            {
                return Convert.ToInt64(value);
            }
            catch (Exception)
            {
                return defaultvalue;
            }
        }
        /// <summary>
        /// Same rules as ToInt64: null gives 0, and unparsable or overflowing input gives
        /// defaultvalue. A bool converts to 1 or 0.
        /// </summary>
        internal static int ToInt32(Object value, int defaultvalue)
        {
            try
            {
                return Convert.ToInt32(value);
            }
            catch (Exception)
            {
                return defaultvalue;
            }
        }
        /// <summary>
        /// Convert.ToString turns null into an empty string, so defaultvalue is returned only if
        /// the conversion itself throws.
        /// </summary>
        internal static String ToString(Object value, string defaultvalue)
        {
            try
            {
                return Convert.ToString(value);
            }
            catch (Exception)
            {
                return defaultvalue;
            }
        }
        /// <summary>
        /// null gives false. "true" and "False" parse in any letter case. Strings such as "1" or
        /// "yes" throw inside Convert and return defaultvalue.
        /// </summary>
        internal static Boolean ToBoolean(Object value, bool defaultvalue)
        {
            try
            {
                return Convert.ToBoolean(value);
            }
            catch (Exception)
            {
                return defaultvalue;
            }
        }
        /// <summary>
        /// Renders the report into memory and writes it to the response as a PDF attachment named
        /// filepathname. Response.End ends the request once the bytes are written. Failures before
        /// that are returned as the exception message instead of being thrown.
        /// </summary>
        public static string downloadAsPDF(Document dcmnt, string filepathname, Page p)
        {
            DataDynamics.ActiveReports.Export.Pdf.PdfExport PDf = null;
            System.IO.MemoryStream memoryStream = new MemoryStream();
            try
            {
                PDf = new DataDynamics.ActiveReports.Export.Pdf.PdfExport();
                PDf.Export(dcmnt, memoryStream);
                HttpContext.Current.Response.ContentType = "application/pdf";
                HttpContext.Current.Response.AppendHeader("Content-Disposition", "attachment; filename=" + filepathname);
                memoryStream.WriteTo(HttpContext.Current.Response.OutputStream);
                HttpContext.Current.Response.End();

                HttpContext.Current.Response.Flush();
                HttpContext.Current.Response.Close();
                return filepathname;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            finally
            {
                if (PDf != null)
                    PDf.Dispose();
                if (memoryStream != null)
                    memoryStream.Dispose();
            }
        }

        /// <summary>
        /// Exports the report and writes it to ~/PDF/filepathname, replacing any file with that
        /// name. It returns "OK" on success or the exception message, and callers compare the
        /// result against "OK".
        /// </summary>
        public static string savePDF(Document dcmnt, string filepathname, Page p)
        {
            DataDynamics.ActiveReports.Export.Pdf.PdfExport PDf = null;
            System.IO.MemoryStream memoryStream = new MemoryStream();
            try
            {
                PDf = new DataDynamics.ActiveReports.Export.Pdf.PdfExport();
                PDf.Export(dcmnt, memoryStream);
                byte[] bytesInStream = memoryStream.ToArray();

                String FileName = p.Server.MapPath("~/PDF/" + filepathname);
                File.WriteAllBytes(FileName, bytesInStream);

                return "OK";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            finally
            {
                if (PDf != null)
                    PDf.Dispose();
                if (memoryStream != null)
                    memoryStream.Dispose();
            }
        }

        /// <summary>
        /// Deletes files in ~/PDF whose creation time is more than one hour old. For example, a
        /// file created at 10:00 is removed by a call at 11:30 but kept by a call at 10:45. Any
        /// error, such as a missing folder or a locked file, stops the cleanup without notice.
        /// </summary>
        internal static void deleteTempFiles(Page p)
        {
            try
            {
                string ReceivedFilePath = p.Server.MapPath("~/PDF/");
                String[] imageFiles = Directory.GetFiles(ReceivedFilePath);

                foreach (string path in imageFiles)
                {
                    FileInfo file = new FileInfo(path);
                    if (file.CreationTime < DateTime.Now.AddHours(-1))
                        file.Delete();
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Returns the display text for the POD upload limit. Because ToString maps null to "", a
        /// missing key gives an empty string rather than the default.
        /// </summary>
        internal static string PODUploadSizeUnit()
        {
            try
            {
                return ToString(ConfigurationManager.AppSettings["PODUploadSizeUnit"], defaultPODUploadSizeUnit);
            }
            catch (Exception)
            {
                return defaultPODUploadSizeUnit;
            }
        }
        /// <summary>
        /// A missing key gives 0 through Convert, not the default. A non-numeric value gives
        /// 512000.
        /// </summary>
        internal static Int64 PODUploadSize()
        {
            try
            {
                return ToInt64(ConfigurationManager.AppSettings["PODUploadSizeInBytes"], defaultPODUploadSize);
            }
            catch (Exception)
            {
                return defaultPODUploadSize;
            }
        }

        /// <summary>
        /// Fallback values for the POD upload size and its display text.
        /// </summary>
        internal static Int64 defaultPODUploadSize = 512000;
        internal static string defaultPODUploadSizeUnit = "512 KB";

        /// <summary>
        /// This getter and the FTP getters below call ToString on the raw setting, so a missing key
        /// throws a NullReferenceException.
        /// </summary>
        internal static String isPODLocal()
        {
            return ConfigurationManager.AppSettings["ispodlocal"].ToString();
        }
        internal static string FTPServer()
        {
            return ConfigurationManager.AppSettings["ftpserver"].ToString();
        }
        internal static String FTPUsername()
        {
            return ConfigurationManager.AppSettings["ftpusername"].ToString();
        }
        internal static String FTPPassword()
        {
            return ConfigurationManager.AppSettings["ftppassword"].ToString();
        }
        /// <summary>
        /// Loads the reader into a table and removes each named column that exists, skipping null
        /// names and unknown names. It then hands off to the DataTable overload, which writes
        /// nothing when there are no rows.
        /// </summary>
        public static void ExportToExcelWithCustomColumns(Page p, SqlDataReader dr, string filename, String[] columstoremove)
        {
            DataTable dt = DataReadertoDataTable(dr);
            if (columstoremove != null)
            {
                foreach (string column in columstoremove)
                {
                    if (column != null && dt.Columns.Contains(column))
                        dt.Columns.Remove(column);
                }
            }
            ExportToExcelWithCustomColumns(p, dt, filename);
        }

        public static string PODURL()
        {
            return ConfigurationManager.AppSettings["podurl"].ToString();
        }

        /// <summary>
        /// Each of these getters throws when its key is missing.
        /// </summary>
        public static string companynm2()
        {
            return ConfigurationManager.AppSettings["cmpnm2"].ToString();
        }

        public static string grpnm()
        {
            return ConfigurationManager.AppSettings["groupnm1"].ToString();
        }

        public static string companynm1()
        {
            return ConfigurationManager.AppSettings["cmpnm1"].ToString();
        }
        public static string BookingInquiry()
        {
            return ConfigurationManager.AppSettings["query1"].ToString();
        }
        public static string DeliveryInquiry()
        {
            return ConfigurationManager.AppSettings["query2"].ToString();
        }

        public static string SMTPServer()
        {
            return ConfigurationManager.AppSettings["SmtpServer"].ToString();
        }
        public static string SMTPPort()
        {
            // Unlike the other getters, this one returns null for a missing key, and ToInt32 then
            // turns that into port 0.
            return ConfigurationManager.AppSettings["SmtpPort"];
        }
        public static string emailID()
        {
            return ConfigurationManager.AppSettings["Email"].ToString();
        }
        public static string emailPassword()
        {
            return ConfigurationManager.AppSettings["EmailPassword"].ToString();
        }
        public static Boolean SMTPEnableSSL()
        {
            return ToBoolean(ConfigurationManager.AppSettings["SMTPEnableSSL"], false);
        }

        public static string AppThemeColor()
        {
            return ToString(ConfigurationManager.AppSettings["AppThemeColor"], "#ff5500");
        }
        public static Boolean eGREnable()
        {
            return ToBoolean(ConfigurationManager.AppSettings["eGREnable"], false);
        }

        /// <summary>
        /// Reads the organisation number that eChallan switches on. A non-numeric value gives 200,
        /// while a missing key gives 0 because Convert maps null to 0.
        /// </summary>
        public static int OrgId()
        {
            try
            {
                return ToInt32(ConfigurationManager.AppSettings["OrgId"], 200);
            }
            catch(Exception)
            {
                return 200;
            }
            
        }

        /// <summary>
        /// These initializers run once, on first use of UtilityUI. A missing SmtpServer, Email or
        /// EmailPassword setting therefore makes every member of the class fail, including helpers
        /// that have nothing to do with mail.
        /// </summary>
        static int SmtpPort = ToInt32(SMTPPort(), 0);
        public static string Email = emailID();
        static string EmailPassword = emailPassword();
        static string SmtpServer = SMTPServer();

        /// <summary>
        /// Uploads a local file to FTPServer() + uploadDir + "/" + uploadFileName using the
        /// configured FTP credentials, in binary mode, with one connection per call. It returns
        /// true when the whole file was written. A failure after the file is opened is passed to
        /// sendError and returns false. A file that cannot be opened throws before the try block.
        /// </summary>
        internal static Boolean UploadFile(String filename, String uploadFileName, String uploadDir)
        {
            FileInfo fileInf = new FileInfo(filename);
            String uri = FTPServer() + uploadDir + "/" + uploadFileName;
            // Create FtpWebRequest object 
            FtpWebRequest reqFTP;
            reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri(uri));

            // Provide the WebPermission Credintials
            reqFTP.Credentials = new NetworkCredential(FTPUsername(), FTPPassword());

            // By default KeepAlive is true, where the control connection is 
            // not closed after a command is executed.
            reqFTP.KeepAlive = false;


            reqFTP.Method = WebRequestMethods.Ftp.UploadFile;

            // Set the data transfer type.
            reqFTP.UseBinary = true;

            // Set content length
            reqFTP.ContentLength = fileInf.Length;


            // Use 2KB Buffer
            int buffLength = 2048;
            byte[] buff = new byte[buffLength];

            // Each read returns how many bytes it filled, and 0 marks the end of the file, which
            // ends the loop.
            int contentLen;
            // Open a File Stream to Read the File for Upload
            FileStream fs = fileInf.OpenRead();


            try
            {
                // Stream to which the file to be upload is written
                Stream strm = reqFTP.GetRequestStream();

                // Read from the file stream 2KB at a time
                contentLen = fs.Read(buff, 0, buffLength);

                // Till Stream content ends
                while (contentLen != 0)
                {
                    // Write Content from the file stream to the FTP Upload Stream
                    strm.Write(buff, 0, contentLen);

                    // The last chunk may be shorter than 2048 bytes, so only contentLen bytes are
                    // written.
                    contentLen = fs.Read(buff, 0, buffLength);
                }

                // Close the file stream and the Request Stream
                strm.Close();
                fs.Close();
                return true;

            }
            catch (Exception ex)
            {
                sendError(ex);
                return false;
            }
            finally
            {
                fileInf = null;
                reqFTP = null;
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                }

            }

        }


        /// <summary>
        /// A null reader gives an empty table with no columns.
        /// </summary>
        private static DataTable DataReadertoDataTable(SqlDataReader dr)
        {
            DataTable dt = new DataTable();
            if (dr != null)
                dt.Load(dr);
            return dt;
        }

        /// <summary>
        /// Renders the table through a throwaway DataGrid styled with the page theme's "datagrid"
        /// skin. It sends the resulting HTML with an Excel content type under filename.xls. An
        /// empty table writes nothing and lets the page continue normally.
        /// </summary>
        public static void ExportToExcelWithCustomColumns(Page p, DataTable dt, string filename)
        {
            if (dt.Rows.Count > 0)
            {
                filename = filename + ".xls";
                System.IO.StringWriter tw = new System.IO.StringWriter();
                System.Web.UI.HtmlTextWriter hw = new System.Web.UI.HtmlTextWriter(tw);
                System.Web.UI.WebControls.DataGrid dgGrid = new System.Web.UI.WebControls.DataGrid();

                dgGrid.SkinID = "datagrid";
                dgGrid.ApplyStyleSheetSkin(p);
                dgGrid.DataSource = dt;
                dgGrid.DataBind();

                dgGrid.RenderControl(hw);
                HttpContext.Current.Response.ContentType = "application/vnd.ms-excel";
                HttpContext.Current.Response.AppendHeader("Content-Disposition", "attachment; filename=" + filename);
                // Switched off so that view state is not added to the page output that follows.
                p.EnableViewState = false;


                HttpContext.Current.Response.Write(tw.ToString());
                HttpContext.Current.Response.End();
            }
        }

        /// <summary>
        /// Sends the grid's rendered HTML as an .xls attachment and ends the response. It does
        /// nothing when the grid has no rows.
        /// </summary>
        public static void ExportGrid(GridView grd, string filename)
        {
            try
            {
                if (grd.Rows.Count > 0)
                {
                    var invalids = System.IO.Path.GetInvalidFileNameChars();
                    // Removes every character that is not allowed in file names. For example, "A/B
                    // - MIS Report" becomes "AB - MIS Report".
                    filename = invalids.Aggregate(filename, (current, c) => current.Replace(c.ToString(), string.Empty));

                    // The buffered page output is cleared first, so the download holds only the
                    // grid HTML.
                    HttpContext.Current.Response.Clear();
                    HttpContext.Current.Response.AddHeader("content-disposition", "attachment;filename=" + filename + ".xls");
                    HttpContext.Current.Response.Charset = "";
                    HttpContext.Current.Response.ContentType = "application/vnd.ms-excel";

                    System.IO.StringWriter sw = new System.IO.StringWriter();
                    HtmlTextWriter hw = new HtmlTextWriter(sw);

                    // A GridView inside a page only renders here when the page overrides
                    // VerifyRenderingInServerForm, as Datewisereportnew does.
                    grd.RenderControl(hw);
                    HttpContext.Current.Response.Write(sw.ToString());
                    HttpContext.Current.Response.Flush();
                    HttpContext.Current.Response.End();
                }
            }
            catch (ApplicationException aex)
            {
            }
        }

        /// <summary>
        /// Unlike ExportGrid, this writes even when the repeater is empty and keeps the file name
        /// as given.
        /// </summary>
        public static void ExportRepeter(Repeater rpt, string filename)
        {
            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.Buffer = true;
            HttpContext.Current.Response.AddHeader("content-disposition", "attachment;filename=" + filename + ".xls");
            HttpContext.Current.Response.Charset = "";
            HttpContext.Current.Response.ContentType = "application/vnd.ms-excel";
            System.IO.StringWriter sw = new System.IO.StringWriter();
            HtmlTextWriter hw = new HtmlTextWriter(sw);

            rpt.RenderControl(hw);
            HttpContext.Current.Response.Output.Write(sw.ToString());
            HttpContext.Current.Response.Flush();
            HttpContext.Current.Response.End();
        }

        /// <summary>
        /// Returns true only when Session["ID"] is set and converts to a number above 0. A
        /// non-numeric value throws instead of returning false.
        /// </summary>
        public static Boolean CheckSession()
        {
            if (HttpContext.Current.Session["ID"] != null && Convert.ToInt32(HttpContext.Current.Session["ID"]) > 0)
                return true;
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the table as Excel-styled HTML to the file path filename.xls on the server. An
        /// existing file is deleted first, so the append produces a file holding only this render.
        /// An empty table leaves any existing file untouched.
        /// </summary>
        public static void SaveToExcel(DataTable dt, string filename, Page p)
        {
            System.IO.StringWriter tw = null;
            System.Web.UI.HtmlTextWriter hw = null;
            System.Web.UI.WebControls.DataGrid dgGrid = null;

            try
            {
                if (dt.Rows.Count > 0)
                {
                    filename = filename + ".xls";
                    if (File.Exists(filename))
                        File.Delete(filename);
                    //write to file
                    tw = new System.IO.StringWriter();
                    hw = new System.Web.UI.HtmlTextWriter(tw);
                    dgGrid = new System.Web.UI.WebControls.DataGrid();

                    dgGrid.SkinID = "datagrid";
                    dgGrid.ApplyStyleSheetSkin(p);
                    dgGrid.DataSource = dt;
                    dgGrid.DataBind();

                    dgGrid.RenderControl(hw);

                    string contents = tw.ToString();
                    File.AppendAllText(filename, contents);
                }
            }
            catch (Exception ex)
            {
                // Rethrows with the message only, as a plain Exception.
                throw new Exception(ex.Message);
            }
            finally
            {
                if(tw != null)
                tw.Dispose();
                if (hw != null)
                hw.Dispose();
                if (dgGrid != null)
                dgGrid.Dispose();
                
            }
        }

        /// <summary>
        /// Binds the reader's rows to the drop-down. The reader is disposed here, so the caller
        /// must not use it afterwards.
        /// </summary>
        public static void ddlFillByDataReader(DropDownList cmb, SqlDataReader ds, string textField, string valueField)
        {
            DataTable dt = null;
            try
            {
                dt = new DataTable();
                dt.Load(ds);
                cmb.DataTextField = textField;
                cmb.DataValueField = valueField;
                cmb.DataSource = dt;
                cmb.DataBind();
            }
            catch (ApplicationException ex)
            {
                throw new ApplicationException(ex.Message, ex);
            }
            finally
            {
                if (ds != null)
                    ds.Dispose();
                if (dt != null)
                    dt = null;
            }
        }

        public static void ddlFillByDataTable(DropDownList cmb, DataTable dt, string textField, string valueField)
        {
            try
            {
                cmb.DataTextField = textField;
                cmb.DataValueField = valueField;
                cmb.DataSource = dt;
                cmb.DataBind();
            }
            catch (ApplicationException ex)
            {
                throw new ApplicationException(ex.Message, ex);
            }
            finally
            {
                if (dt != null)
                    dt = null;
            }
        }

        /// <summary>
        /// Like ddlFillByDataReader, but inserts an "All" item with value 0 at the top when more
        /// than one row came back. For example, three stations give four items with "All" first,
        /// while a single station gives just that station. The reader is disposed here.
        /// </summary>
        public static void ddlFillByDataReaderWithAll(DropDownList cmb, SqlDataReader ds, string textField, string valueField)
        {
            DataTable dt = null;
            try
            {
                dt = new DataTable();
                dt.Load(ds);
                if (dt.Rows.Count > 1)
                {
                    DataRow dr = dt.NewRow();
                    dr[textField] = "All";
                    // Assigning 0 relies on DataRow converting it to the column's type.
                    dr[valueField] = 0;
                    dt.Rows.InsertAt(dr, 0);
                }
                cmb.DataTextField = textField;
                cmb.DataValueField = valueField;
                cmb.DataSource = dt;
                cmb.DataBind();
            }
            catch (ApplicationException ex)
            {
                throw new ApplicationException(ex.Message, ex);
            }
            finally
            {
                if (ds != null)
                    ds.Dispose();
                if (dt != null)
                    dt = null;
            }
        }

        /// <summary>
        /// Sends one mail from the configured address using the server and port cached at type
        /// load, then appends a success line to logfile. Any failure, including a log write error
        /// after a successful send, is rethrown with the sender and recipient in the message. An
        /// empty filename sends the mail without an attachment.
        /// </summary>
        internal static void SendEmailForMisNew(string email, string filename, string logfile, string Subject, string Body)
        {
            MailMessage mail = null;
            Attachment att = null;

            try
            {
                mail = new MailMessage();
                mail.To.Add(email);
                mail.From = new MailAddress(emailID());

                mail.Subject = Subject;
                mail.Body = Body;
                if (filename.Length > 0)
                {
                    att = new Attachment(filename);
                    mail.Attachments.Add(att);
                }

                SmtpClient client = new SmtpClient();

                client.Host = SmtpServer;
                client.Port = SmtpPort;
                client.UseDefaultCredentials = false;
                client.Credentials = new NetworkCredential(emailID(), emailPassword());
                client.EnableSsl = SMTPEnableSSL();

                client.Send(mail);

                using (StreamWriter sw = new StreamWriter(logfile, true))
                {
                    sw.WriteLine(Environment.NewLine + Environment.NewLine + "Mail Sent from " + emailID() + Environment.NewLine + "Successfully to " + email + Environment.NewLine + "File: " + filename);
                }
            }
            catch (Exception ex)
            { throw new Exception("Error in sending mail from " + emailID() + " to " + email + ": " + ex.Message); }
            finally
            {
                mail?.Dispose();
                att?.Dispose();
            }
        }

        /// <summary>
        /// Reads the server and port fresh on every call and sends a blind copy to the sender
        /// address. A send failure is written to logfile and swallowed, while errors while building
        /// the message or writing the log are rethrown. A missing port setting becomes port 0.
        /// </summary>
        public static void SendEmailForMis(string email, string filename, string logfile, string Subject, string Body)
        {
            MailMessage mail = null;
            Attachment att = null;

            try
            {
                mail = new MailMessage();
                mail.To.Add(email);
                mail.Bcc.Add(emailID());
                mail.From = new MailAddress(emailID());

                mail.Subject = Subject;
                mail.Body = Body;
                if (filename.Length > 0)
                {
                    att = new Attachment(filename);
                    mail.Attachments.Add(att);
                }

                SmtpClient client = new SmtpClient();

                client.Host = SMTPServer();
                // Convert.ToInt32 turns a null port setting into 0.
                client.Port = Convert.ToInt32(SMTPPort());
                client.UseDefaultCredentials = false;
                client.Credentials = new NetworkCredential(emailID(), emailPassword());
                client.EnableSsl = SMTPEnableSSL();
                try
                {
                    client.Send(mail);
                    File.AppendAllText(logfile, Environment.NewLine + "Mail Sent Successfully in " + email + " File : " + filename);
                }
                catch (Exception ex)
                {
                    File.AppendAllText(logfile, Environment.NewLine + "Mail Sent Unsuccessfull in " + email + " File : " + filename + Environment.NewLine);
                }
            }
            catch (Exception ex)
            { throw new Exception("error in send mail " + email + "Error : " + ex.Message); }
            finally
            {
                if (mail != null)
                    mail.Dispose();
                if (att != null)
                    att.Dispose();
            }
        }

        /// <summary>
        /// Like SendEmailForMis, but a failed send throws instead of being logged. A failure to
        /// write the success log line is ignored, and the server and port come from the cached
        /// fields.
        /// </summary>
        public static void SendEmailForPending(string email, string filename, string logfile, string Subject, string Body)
        {
            string sendmail = emailID();
            string password = emailPassword();
            MailMessage mail = null;
            Attachment att = null;
            try
            {

                mail = new MailMessage();
                mail.To.Add(email);
                mail.Bcc.Add(emailID());
                mail.From = new MailAddress(sendmail);

                mail.Subject = Subject;
                mail.Body = Body;
                if (filename.Length > 0)
                {
                    att = new Attachment(filename);
                    mail.Attachments.Add(att);
                }

                SmtpClient client = new SmtpClient { Host = SmtpServer, Port = SmtpPort, UseDefaultCredentials = false, Credentials = new NetworkCredential(sendmail, password), EnableSsl = SMTPEnableSSL() };

                client.Send(mail);
                try
                {
                    using (StreamWriter sw = new StreamWriter(logfile, true))
                    {
                        sw.WriteLine(Environment.NewLine + "Mail Sent Successfully in " + email + " File : " + filename);
                    }
                }
                catch (Exception ex)
                {

                }
            }
            catch (Exception ex)
            { throw new Exception("error in send mail " + email + "Error : " + ex.Message); }
            finally
            {
                if (mail != null)
                    mail.Dispose();
                if (att != null)
                    att.Dispose();
            }
        }

        /// <summary>
        /// Sends an HTML-bodied message to both email and the sender address, with no attachment
        /// and no log.
        /// </summary>
        public static void SendEmailForFeedback(string email, string Subject, string Body)
        {
            MailMessage mail = null;

            try
            {

                mail = new MailMessage();
                // MailAddressCollection.Add splits this comma-joined text into two recipients.
                mail.To.Add(email + "," + emailID());
                mail.From = new MailAddress(emailID());

                mail.Subject = Subject;

                mail.IsBodyHtml = true;
                mail.Body = Body;

                SmtpClient client = new SmtpClient();

                client.Host = SmtpServer;
                client.Port = SmtpPort;
                client.UseDefaultCredentials = false;
                client.Credentials = new NetworkCredential(emailID(), emailPassword());
                client.EnableSsl = SMTPEnableSSL();

                client.Send(mail);
            }
            catch (Exception ex)
            { throw new Exception("error in send mail " + email + "Error : " + ex.Message); }
            finally
            {
                if (mail != null)
                    mail.Dispose();
            }
        }
        /// <summary>
        /// Requires the local part to start and end with a letter or digit. Each domain label
        /// before a dot must be at least two characters, and the final label must be 2 to 9
        /// letters, so a one-letter domain label fails. A null input throws from Regex.IsMatch.
        /// </summary>
        public static bool IsValidEmail(string email)
        {
            const string ls_Pattern = @"^([0-9a-zA-Z]([-\.\w]*[0-9a-zA-Z])*@([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,9})$";
            return Regex.IsMatch(email, ls_Pattern);
        }

        /// <summary>
        /// Registers a startup call to the client-side showAlert function with both strings
        /// JavaScript-encoded. Both overloads share the key "deletebro", so only the first alert
        /// registered in a request runs.
        /// </summary>
        public static void ShowAlert(Page p, string message, string callbackurl)
        {
            ScriptManager.RegisterStartupScript(p, p.GetType(),
            "deletebro", "showAlert('" + HttpUtility.JavaScriptStringEncode(message) + "','" + HttpUtility.JavaScriptStringEncode(callbackurl) + "');", true);

        }

        public static void ShowAlert(Page p, string message)
        {
            ScriptManager.RegisterStartupScript(p, p.GetType(),
            "deletebro", "showAlert('" + HttpUtility.JavaScriptStringEncode(message) + "','');", true);

        }

        public static void sendError(Exception ex)
        {
        }
    }
}
