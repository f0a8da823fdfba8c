/*
 * Checks the mails the portal sends by reading the message files kept under run/mail/new, not by
 * speaking SMTP. Mails appends the decoded text of each base64 part to the raw message, so plain
 * Contains checks work on encoded bodies. MailTo returns the last matching file in
 * directory-listing order, or null when none matches. The tests cover the forgotten-password and
 * feedback forms and three scheduled pages that write .xls and log files under src and mail them
 * out.
 */
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    public class MailTests
    {
        // Every message the SMTP stand-in kept, with base64 parts decoded.
        static List<string> Mails()
        {
            // No folder yet means no mail has been kept, so every lookup finds nothing.
            var dir = Path.Combine(Browser.Root, "run", "mail", "new");
            if (!Directory.Exists(dir))
                return new List<string>();
            return Directory.GetFiles(dir).Select(f =>
            {
                var raw = File.ReadAllText(f);
                // Each base64 body after its header and blank line is stripped of whitespace,
                // decoded as UTF-8 and appended; a message without such parts is returned
                // unchanged.
                return raw + string.Concat(Regex.Matches(raw, "Content-Transfer-Encoding: base64\\s*\\n\\s*\\n([A-Za-z0-9+/=\\s]+)")
                    .Select(m => Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Replace(m.Groups[1].Value, "\\s", "")))));
            }).ToList();
        }

        /// <summary>
        /// The address may follow anything on the X-RcptTo: line and is escaped, so its dots match
        /// only dots.
        /// </summary>
        static bool SentTo(string mail, string address) => Regex.IsMatch(mail, "X-RcptTo: .*" + Regex.Escape(address));

        /// <summary>
        /// A null result is how tests show that no mail was sent.
        /// </summary>
        static string MailTo(string address, string subject) => Mails().LastOrDefault(m => SentTo(m, address) && m.Contains(subject));

        [Fact]
        public void ForgetPassword_MailsTheLogin_UnknownAddressRefused()
        {
            var b = new Browser();
            var page = b.Post(b.Get("ForgetPassword.aspx"), "btnSubmit", new Dictionary<string, string> { ["txtEmailId"] = "forgetful@co.example" });
            Assert.Equal("UserName and Password hasbeen sent to email", page.Text("Label1"));
            Assert.Contains("UserName:forgetfulPassword:secret77", MailTo("forgetful@co.example", "Notice Mail"));
            page = b.Post(page, "btnSubmit", new Dictionary<string, string> { ["txtEmailId"] = "nobody@nowhere.example" });
            Assert.Equal("Invalid Email Address!", page.Text("Label1"));
            // With SmtpPort changed for this block only, the send fails, and the label shows the
            // error text instead of the success message.
            using (new Setting("SmtpPort", "2599"))
            {
                page = b.Post(b.Get("ForgetPassword.aspx"), "btnSubmit", new Dictionary<string, string> { ["txtEmailId"] = "forgetful@co.example" });
                Assert.StartsWith("Could not send the e-mail - error: ", page.Text("Label1"));
            }
        }

        [Fact]
        public void FeedBack_MailsTheSenderAndTheCompany()
        {
            var b = Browser.LoggedIn();
            var page = b.Get("FeedBack.aspx");
            // The form comes prefilled with the logged-in party's name.
            Assert.Contains("value=\"Demo Traders\"", page.Html);
            page = b.Post(page, "btnSubmit", new Dictionary<string, string> { ["txtEmailId"] = "buyer@traders.example", ["txtSubject"] = "Late truck", ["txtMobileNo"] = "9833333333", ["txtMessage"] = "Arrived late & < 5 kg" });
            Assert.Equal("Thank You for Your Feedback", page.Alert);
            var mail = MailTo("buyer@traders.example", "Late truck");
            Assert.True(SentTo(mail, "info@transport.example"));
            // The message text reaches the mail HTML-encoded, so & and < appear as entities.
            Assert.Contains("Arrived late &amp; &lt; 5 kg", mail);
            // A session that ends before the post sends nothing.
            page = b.Get("FeedBack.aspx");
            b.Get("Logout.aspx");
            page = b.Post(page, "btnSubmit", new Dictionary<string, string> { ["txtEmailId"] = "buyer@traders.example", ["txtSubject"] = "After logout", ["txtMessage"] = "x" });
            Assert.Equal("/TrackShipment.aspx", page.Url.AbsolutePath);
            Assert.Null(MailTo("buyer@traders.example", "After logout"));
        }

        static void Scheduled(string url, string folder, string log, string[] valid, string invalid, string admin, string row)
        {
            var page = new Browser().Get(url);
            Assert.Equal(System.Net.HttpStatusCode.OK, page.Status);
            // Files and mails are checked only after a fixed two-second pause.
            Thread.Sleep(2000);
            var dir = Path.Combine(Browser.Root, "src", folder);
            foreach (var address in valid)
            {
                var xls = Path.Combine(dir, address.Replace('@', '_').Replace('.', '_') + ".xls");
                Assert.True(File.Exists(xls), xls);
                Assert.NotNull(MailTo(address, Path.GetFileName(xls)));
            }
            Assert.Contains(row, File.ReadAllText(Path.Combine(dir, valid[0].Replace('@', '_').Replace('.', '_') + ".xls")));
            var logText = File.ReadAllText(Path.Combine(dir, log + DateTime.Today.ToString("ddMMyyyy") + ".txt"));
            Assert.Contains("invalid email id" + invalid, logText);
            Assert.NotNull(MailTo(admin, log + DateTime.Today.ToString("ddMMyyyy") + ".txt"));
        }

        [Fact]
        public void SendMIS_MailsEachAddressItsConsignments_AndTheLogToTheAdmin()
        {
            Scheduled("SendMIS.aspx", "sendmis", "automis", new[] { "forgetful@co.example", "demo@traders.example" }, "not-an-email", "mis.admin@portal-host.example", "<td>MIS1</td>");
        }

        [Fact]
        public void SendPendingDelievery_MailsEachBranchItsPendingDeliveries()
        {
            Scheduled("SendPendingDelievery.aspx", "sendpendingDelivery", "PendingDilevery", new[] { "mumbai.branch@transport.example", "delhi.branch@transport.example" }, "bad branch mail", "dev@portal-host.example", "<td>HC2</td>");
            // DL1001 must not be among Mumbai's pending deliveries.
            Assert.DoesNotContain("<td>DL1001</td>", File.ReadAllText(Path.Combine(Browser.Root, "src", "sendpendingDelivery", "mumbai_branch_transport_example.xls")));
        }

        [Fact]
        public void SendPendingPODAuto_MailsEachBranchItsPendingPODs()
        {
            Scheduled("SendPendingPODAuto.aspx", "sendpendingPOD", "PendingPOD", new[] { "mumbai.branch@transport.example", "delhi.branch@transport.example" }, "bad branch mail", "mis.admin@portal-host.example", "<td>DL1003</td>");
        }
    }
}
