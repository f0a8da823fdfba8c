/*
 * Builds a spreadsheet of the previous day's report rows for each recipient and emails it, and
 * only does so on the first, non-postback request. Page_Load calls GetMIS and gets two tables:
 * table 1 lists recipient address strings, and table 0 holds report rows tagged with consignor and
 * consignee addresses. For each recipient, the matching rows are filtered, stripped of the address
 * columns, sorted by DocketDate and passed to export on a new thread. Progress and failures go
 * through createLog into a dated text file under ~/sendmis/, and the finally block mails that log
 * once the loop ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using System.IO;

namespace CustomerPortal_NewBS4
{
    public class SendMIS : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// Path of the day's log. It is assigned at the start of Page_Load and read later by
        /// createLog and by the export threads, so it has to be set before any thread starts.
        /// </summary>
        string logfile = "";
        /// <summary>
        /// Counts the export threads started; it is only ever incremented.
        /// </summary>
        int counter = 0;
        /// <summary>
        /// Starts at -1 and goes up by one for each thread started. The thread lambda resets it to
        /// 0 once it exceeds 2 before passing it to export as mcount.
        /// </summary>
        int mailcount = -1;
        protected void Page_Load(object sender, EventArgs e)
        {
            
            DataSet p = null;
            DataTable tmpdt = null;
            
            try
            {
                if (!IsPostBack)

                {
                        // One log per calendar day. AppendAllText creates the file or appends to
                        // it, so repeated runs on the same day share one file.
                        logfile = Server.MapPath("~/sendmis/") + "automis" 
                            + System.DateTime.Today.ToString("ddMMyyyy") + ".txt";
                        System.IO.File.AppendAllText(logfile, Environment.NewLine + Environment.NewLine + Environment.NewLine + "MIS Send Mail Start "
                            + DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss tt"));
                        p = GetMIS();
                        // One iteration per row of table 1. emailid may hold several
                        // comma-separated addresses: only the first is validated and used for the
                        // file name, but the whole string is passed to export as the recipient
                        // list.
                        foreach (DataRow dr in p.Tables[1].Rows)
                        {
                            // Frees the filtered table from the previous recipient. The worker
                            // thread holds its own copy, so this never disposes data a thread is
                            // using.
                            tmpdt?.Dispose();
                            try
                            {
                                if (UtilityUI.IsValidEmail(dr["emailid"].ToString().Split(',')[0]))
                                    {
                                        // Single quotes are doubled so that an address containing
                                        // ' stays a valid Select literal. CopyToDataTable throws
                                        // when no rows match; the inner catch then reports it and
                                        // the loop moves on to the next recipient.
                                        tmpdt = p.Tables[0].Select("consignoremailid='" + dr["emailid"]?.ToString().Replace("'", "''")
                                        + "' or consigneeemailid='" + dr["EmailId"]?.ToString().Replace("'", "''") + "'").CopyToDataTable();
                                        tmpdt.Columns.Remove("consignoremailid");
                                        tmpdt.Columns.Remove("consigneeemailid");
                                        // Select returns rows in no set order, so they are sorted
                                        // through DefaultView and ToTable. DocketDate is removed
                                        // only after the sort has used it.
                                        tmpdt.DefaultView.Sort = "DocketDate";
                                        tmpdt = tmpdt.DefaultView.ToTable();
                                        tmpdt.Columns.Remove("DocketDate");

                                    // Each @ and . in the first address becomes _. export later
                                    // appends .xls to this path.
                                    var filename = Server.MapPath("~/sendmis/") + dr["emailid"].ToString().Split(',')[0].Replace('@', '_').Replace('.', '_');

                                        // The thread gets its own copy because tmpdt is disposed
                                        // at the next iteration and in finally, while export
                                        // disposes the copy when it is done.
                                        DataTable rows = tmpdt.Copy();
                                        System.Threading.Thread thr = new System.Threading.Thread(() => export(rows, filename, this,
                                        dr["emailid"].ToString(), (mailcount > 2) ? (mailcount = 0) : mailcount));
                                        thr.Start();
                                        counter++;
                                        mailcount++;
                                        // Waits five seconds before the next recipient, so thread
                                        // starts are spaced at least that far apart.
                                        System.Threading.Thread.Sleep(5000);
                                    }
                                    else
                                        createLog("invalid email id" + dr["emailid"].ToString());
                            }
                            catch (Exception ex)
                            {
                                // Catching per recipient means one bad row or empty match does not
                                // stop the remaining recipients.
                                UtilityUI.sendError(ex);
                            }
                        }
                    
                }
            }
            catch(Exception ex)
            {
                createLog("error on Page load " + ex.Message);
                // The error is logged first and then rethrown with only its message; the finally
                // block still runs and mails the log.
                throw new Exception(ex.Message);

            }
            finally
            {
                p?.Dispose();
                tmpdt?.Dispose();
                try
                {
                    // Runs whether or not the load succeeded. It sends the log file with a subject
                    // naming the previous day. A failure here is only logged.
                    UtilityUI.SendEmailForMisNew("mis.admin@portal-host.example," + UtilityUI.Email, logfile, logfile, "MIS Dated " + System.DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy"), "MIS Dated " + System.DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy"));
                }
                catch (Exception)
                {
                    createLog(Environment.NewLine + "unable to send log mail ");
                }
            }
           
        }


        public DataSet GetMIS()
        {
            try
            {
                SqlCommand c = DataManager.getCommandSP("rptAutoMis");
                c.Parameters.AddWithValue("@FromDate", DateTime.Today.AddDays(-1));
                c.Parameters.AddWithValue("@ToDate", DateTime.Today.AddDays(-1));
                return DataManager.GetDataSetwithCommand(c);
            }
            catch (ApplicationException ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Runs on a worker thread. It saves dt through SaveToExcel under filename and mails
        /// filename plus .xls. Errors are logged rather than thrown, since nothing on the thread
        /// would catch them, and dt is always disposed.
        /// </summary>
        void export(DataTable dt,string filename,Page p,string emailid,int mcount)
        {
            try
            {
                UtilityUI.SaveToExcel(dt, filename, p);
                UtilityUI.SendEmailForMisNew(emailid, $"{filename}.xls", logfile, "MIS Dated " + System.DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy"), "MIS Dated " + System.DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy"));
            }
            catch (Exception e)
            {
                createLog("error in Export " + emailid + "   " + e.Message);
            }
            finally
            {
                dt?.Dispose();
            }
        }

        /// <summary>
        /// Appends the text after two blank lines and swallows every error, so a failed log write
        /// never interrupts the caller.
        /// </summary>
        void createLog(string logtext) {
            try
            {
                using (StreamWriter sw = new StreamWriter(this.logfile, true))
                {
                    sw.WriteLine(Environment.NewLine + Environment.NewLine + logtext);
                }
            }
            catch (Exception)
            { }
        }
    }
}
