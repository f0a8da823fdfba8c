/*
 * Emails each branch a spreadsheet of its pending-delivery rows for the previous day, and only
 * runs on a non-postback request. Page_Load calls GetPendingDelivery and gets two tables: table 1
 * lists branch addresses, and table 0 holds rows tagged with branchemail. Each valid address gets
 * its filtered rows, without the address column, passed to export on its own thread one second
 * apart. createLog appends notes to a dated log under ~/sendpendingDelivery/, and the finally
 * block mails that log whether or not the run succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;

namespace CustomerPortal_NewBS4
{
    public class SendPendingDelievery : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// Set once per run in Page_Load and read by createLog and the export threads.
        /// </summary>
        string logfile = "";
        protected void Page_Load(object sender, EventArgs e)
        {

            DataSet p = null;
            DataTable tmpdt = null;
            
            try
            {
                if (!IsPostBack)

                {
                    logfile = Server.MapPath("~/sendpendingDelivery/") + "PendingDilevery" 
                        + System.DateTime.Today.ToString("ddMMyyyy") + ".txt";
                    System.IO.File.AppendAllText(logfile, Environment.NewLine
                        + Environment.NewLine + Environment.NewLine + "Send Pending " +
                        "Delivery Mail Start " + DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss tt"));
                    p = GetPendingDelivery();
                        foreach (DataRow dr in p.Tables[1].Rows)
                        {
                            // Frees the previous branch's filtered table; the thread works on its
                            // own copy.
                            tmpdt?.Dispose();
                            // The whole Branchemail value must be one valid address, because it is
                            // used unsplit in the filter and the file name.
                            if (UtilityUI.IsValidEmail(dr["Branchemail"].ToString()))
                                {
                                    // Quotes are doubled to keep the Select literal valid. With no
                                    // matching rows, CopyToDataTable throws. There is no per-row
                                    // catch here, so that ends the loop for every remaining branch
                                    // and goes to the outer catch.
                                    tmpdt = p.Tables[0].Select("branchemail='" + dr["Branchemail"]?.ToString().Replace("'", "''") + "'").CopyToDataTable();
                                    tmpdt.Columns.Remove("Branchemail");
                                    string filename = Server.MapPath("~/sendpendingDelivery/") + dr["Branchemail"].ToString().Replace('@', '_').Replace('.', '_'); 

                                    // A private copy is handed to the thread because tmpdt is
                                    // disposed on the next iteration and in finally.
                                    DataTable rows = tmpdt.Copy();
                                    // The lowercase "branchemail" still resolves, because DataRow
                                    // column lookup falls back to a case-insensitive match.
                                    System.Threading.Thread thr = new System.Threading.Thread(() => export(rows, filename, this, dr["branchemail"].ToString()));
                                    thr.Start();
                                    // Starts threads at least one second apart.
                                    System.Threading.Thread.Sleep(1000);
                            }
                            else
                            createLog("invalid email id" + dr["BranchEmail"].ToString());
                            }

                }
            }
            catch (Exception ex)
            {
                // Logged and not rethrown, so the page completes and finally still sends the log.
                createLog("error on Page load " + ex.Message);
            }
            finally
            {
                p?.Dispose();
                tmpdt?.Dispose();
                string tempto = "dev@portal-host.example," + UtilityUI.Email;
                // Always runs. Only the disposals come before it, and an exception from this send
                // is not caught.
                UtilityUI.SendEmailForPending(tempto,logfile, logfile, "Pending Dilevery " + System.DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy"), "Pending Dilevery " + System.DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy"));
            }

        }


        /// <summary>
        /// Runs rptAutoPendingDeliveryReport for a one-day range, with both dates set to yesterday.
        /// </summary>
        public DataSet GetPendingDelivery()
        {
            try
            {
                SqlCommand c = DataManager.getCommandSP("rptAutoPendingDeliveryReport");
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
        /// Runs on a worker thread: it saves dt as a spreadsheet, then mails filename plus .xls.
        /// Errors are logged, and dt is disposed in every case.
        /// </summary>
        void export(DataTable dt, string filename, Page p, string emailid)
        {
            try
            {
                UtilityUI.SaveToExcel(dt, filename, p);
                UtilityUI.SendEmailForPending(emailid, $"{filename}.xls", logfile, "Pending Dilevery " + System.DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy"), "Pending Dilevery " + System.DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy"));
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
        /// Appends one line and ignores any failure, so logging cannot break a caller.
        /// </summary>
        void createLog(string logtext)
        {
            try
            {
                System.IO.File.AppendAllText(logfile, Environment.NewLine + logtext);
            }
            catch (Exception)
            { }
        }

    }
}
