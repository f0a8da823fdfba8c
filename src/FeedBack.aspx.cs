/*
 * Collects feedback from a logged-in customer and emails it as an HTML message. The name box is
 * filled from the session on first load, and on submit the other fields are HTML-encoded into the
 * body and sent through UtilityUI.SendEmailForFeedback.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace CustomerPortal_NewBS4
{
    public partial class WebForm1 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Only fills the name on first load, so anything typed into the box survives
                // postbacks.
                if (!IsPostBack)
                {
                    txtName.Text = Session["prtnm"].ToString();
                }
            }
            catch (Exception ex) { UtilityUI.sendError(ex); }        
            }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                // Every user value is HTML-encoded before it goes into the HTML body. The subject
                // line itself is passed unencoded as the mail subject.
                UtilityUI.SendEmailForFeedback(txtEmailId.Text.Trim(), txtSubject.Text.Trim(), "<h4>Feedback By :- </h4> <h3> " + HttpUtility.HtmlEncode(txtName.Text.Trim().ToUpper()) + "</h3>" + "<br/>" + "<br/>" + "<b>Subject :- </b>" + HttpUtility.HtmlEncode(txtSubject.Text) + "<br/>" + "<b>Mobile No :- </b>" + HttpUtility.HtmlEncode(txtMobileNo.Text) + "<br/>" + "<b>Email :- </b>" + HttpUtility.HtmlEncode(txtEmailId.Text.Trim()) + "<br/>" + "</br>" + "<b>Message :- </b>" + HttpUtility.HtmlEncode(txtMessage.Text.Trim()) + "<br/>");
                // Clearing runs only after the send returns, so if the send throws, the form keeps
                // its input for another try.
                Clear();
                UtilityUI.ShowAlert(this, "Thank You for Your Feedback");
            }
            catch (Exception ex) { UtilityUI.sendError(ex); }
        }

        public void Clear()
        {
            // The name box is not cleared, so it keeps the session value for the next message.
            txtSubject.Text = txtMessage.Text = txtEmailId.Text = txtMobileNo.Text = "";
        }
        private void Feedback()
        {
        }
    }
}
