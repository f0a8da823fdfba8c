/*
 * Sends each branch a spreadsheet of its pending-POD rows and then mails the run log to an
 * administrative address. Page_Load calls PendingPODAuto, which passes no date parameters. It
 * loops over the branch addresses in table 1, filters table 0 by branchemail for each, and calls
 * export directly on the request thread, so branches are handled strictly one after another.
 * createLog writes to a dated file under ~/sendpendingPOD/.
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
    public class SendPendingPODAuto : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// Assigned in Page_Load before any call to createLog or export that would write to it.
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
                    logfile = Server.MapPath("~/sendpendingPOD/") + "PendingPOD"
                        + System.DateTime.Today.ToString("ddMMyyyy") + ".txt";
                    System.IO.File.AppendAllText(logfile, Environment.NewLine
                        + Environment.NewLine + Environment.NewLine + "Send Pending " +
                        "POD Mail Start " + DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss tt"));
                    p = PendingPODAuto();
                    // One pass per branch row in table 1.
                    foreach (DataRow dr in p.Tables[1].Rows)
                    {
                        tmpdt?.Dispose();
                        if (UtilityUI.IsValidEmail(dr["Branchemail"].ToString()))
                        {
                            // Doubling quotes keeps the filter literal valid. If no row matches,
                            // CopyToDataTable throws and the outer catch ends the whole run.
                            tmpdt = p.Tables[0].Select("branchemail='" + dr["Branchemail"]?.ToString().Replace("'", "''") + "'").CopyToDataTable();
                            tmpdt.Columns.Remove("Branchemail");
                            string filename = Server.MapPath("~/sendpendingPOD/") + dr["Branchemail"].ToString().Replace('@', '_').Replace('.', '_');
                            // export is called inline, so the response waits for every branch to
                            // be saved and mailed. A copy is passed because export disposes its
                            // argument.
                            export(tmpdt.Copy(), filename, this, dr["branchemail"].ToString());
                        }
                        else
                        {
                            createLog("invalid email id" + dr["BranchEmail"].ToString());
                        }

                    }
                }
                // Sits inside the try after the loop, so it is skipped when an earlier step
                // throws.
                UtilityUI.SendEmailForPending("mis.admin@portal-host.example" , logfile, logfile, "Pending POD " + System.DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy"), "Pending POD " + System.DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy"));
            }
            catch (Exception ex)
            {
                createLog("error on Page load " + ex.Message);
            }
            finally
            {
                p?.Dispose();
                tmpdt?.Dispose();
            }

        }
        

        /// <summary>
        /// Runs rptPendingPODAuto with no parameters. Page_Load expects at least two result tables.
        /// </summary>
        public DataSet PendingPODAuto()
        {
            try
            {

                SqlCommand c = DataManager.getCommandSP("rptPendingPODAuto");
                return DataManager.GetDataSetwithCommand(c);
            }
            catch (ApplicationException ex)
            {
                throw new ApplicationException(ex.Message);
            }

        }

        /// <summary>
        /// Saves dt as a spreadsheet under filename, then mails filename plus .xls. Failures are
        /// logged, and dt is disposed either way.
        /// </summary>
        void export(DataTable dt, string filename, Page p, string emailid)
        {
            try
            {
                UtilityUI.SaveToExcel(dt, filename, p);
                UtilityUI.SendEmailForPending(emailid, $"{filename}.xls", logfile, "Pending POD " + System.DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy"), "Pending POD " + System.DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy"));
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
        /// Appends the text after a blank line, opening and closing the file on each call, and
        /// discards any error.
        /// </summary>
        void createLog(string logtext)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(this.logfile, true))
                {
                    sw.WriteLine(Environment.NewLine + logtext);
                }
            }
            catch (Exception)
            { }
        }

        
    }

}
