/*
 * These tests drive the portal's tracking, search, report and account pages over HTTP through
 * Browser and check what each page renders. Most tests Get a page, Post it back with the name of
 * the button to press and a dictionary of field values, then assert on a label's text, the raw
 * HTML, an alert, the status or the final URL. Pages behind a login start from Browser.LoggedIn,
 * which takes other credentials when a different party is needed. The expected values assume fixed
 * records such as DL1001, DL1002 and MX2001. Datewise and Day build date-range posts relative to
 * today, so the date-based tests do not depend on the day they run.
 */
using System.Net;
using Xunit;

namespace Portal.Tests
{
    public class TrackingTests
    {
        /// <summary>
        /// Returns a new one-entry form dictionary on every call, for posts that fill a single box.
        /// </summary>
        static Dictionary<string, string> Field(string name, string value) => new Dictionary<string, string> { [name] = value };

        [Fact]
        public void TrackShipment_ShowsTheGRAndItsTracking()
        {
            var b = new Browser();
            // The page is fetched first so the post goes back to that page with the tracking
            // number filled in and btnSubmit pressed.
            var page = b.Post(b.Get("TrackShipment.aspx"), "btnSubmit", Field("txtTrackingNo", "DL1002"));
            Assert.Equal("DL1002", page.Text("lblGRNo"));
            Assert.Equal("EWB444555666", page.Text("lblEWBNo"));
            Assert.Equal("Ludhiana", page.Text("lblStationTo"));
            Assert.Equal("Dispatched", page.Text("lblStatus"));
            Assert.Contains("Other Mills", page.Text("lblPartyName"));
            // When one GR matches and no OrgId is set here, the invoices block must not appear in
            // the markup at all.
            Assert.DoesNotContain("id=\"invoices\"", page.Html);
        }

        [Fact]
        public void TrackShipment_UnknownNumber_SaysInvalid()
        {
            var page = new Browser().Get("TrackShipment.aspx?cs=NOSUCH1");
            Assert.Contains("Invalid Consignment No.", page.Html);
            // The missing lblGRNo shows that the detail section is left out entirely, not just
            // left blank.
            Assert.DoesNotContain("lblGRNo", page.Html);
        }

        [Fact]
        public void TrackShipment_SeveralGRsWithOneNumber_OpensTheModalThenShowsThePickedOne()
        {
            var b = new Browser();
            var page = b.Get("TrackShipment.aspx?cs=MX2001");
            Assert.Contains("openModal();", page.Html);
            // The pattern captures each button's whole name attribute, whatever prefix the page
            // puts in front of btnTrackByGRNo. Two matches means two GRs share MX2001, and posting
            // the second name should show the Delhi, Delivered one.
            var buttons = System.Text.RegularExpressions.Regex.Matches(page.Html, "name=\"([^\"]*btnTrackByGRNo)\"");
            Assert.Equal(2, buttons.Count);
            var picked = b.Post(page, buttons[1].Groups[1].Value);
            Assert.Equal("MX2001", picked.Text("lblGRNo"));
            Assert.Equal("Delhi", picked.Text("lblStationTo"));
            Assert.Equal("Delivered", picked.Text("lblStatus"));
        }

        [Fact]
        public void TrackShipment_Org4015_ShowsInvoices_Org152_SendsAwayAndHidesLoginsButton()
        {
            // The assertions inside each block are the ones meant to run under that OrgId value.
            using (new Setting("OrgId", "4015"))
            {
                var page = new Browser().Get("TrackShipment.aspx?cs=DL1001");
                Assert.Contains("id=\"invoices\"", page.Html);
                Assert.Contains("INV-501", page.Html);
            }
            using (new Setting("OrgId", "152"))
            {
                // Automatic redirects are turned off so the test sees the 302 itself and can read
                // its Location header.
                var response = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }).GetAsync(Browser.Site + "TrackShipment.aspx").Result;
                Assert.Equal(HttpStatusCode.Found, response.StatusCode);
                // Checks that the redirect leaves this site instead of pointing back at the
                // loopback host.
                Assert.DoesNotContain("127.0.0.1", response.Headers.Location.ToString());
                Assert.DoesNotContain("btnTrackShipment", new Browser().Get("Login.aspx").Html);
            }
        }

        [Fact]
        public void Track_RedirectsToTrackShipment()
        {
            // Url is the address after Browser has followed the redirect. The cs query carries
            // over when given, and without it no query string is added.
            Assert.Equal("/TrackShipment.aspx?cs=DL1001", new Browser().Get("Track.aspx?cs=DL1001").Url.PathAndQuery);
            Assert.Equal("/TrackShipment.aspx", new Browser().Get("Track.aspx").Url.PathAndQuery);
        }

        [Fact]
        public void TrackDetails_ShowsAnyPartysGR_UnknownAlerts()
        {
            var page = new Browser().Get("TrackDetails.aspx?GrNo=DL1003");
            Assert.Contains("<td>DL1003</td>", page.Html);
            Assert.Contains("Delivered", page.Html);
            // An unknown GR gives no empty grid but an alert with this text.
            Assert.Equal("Details Not Available", new Browser().Get("TrackDetails.aspx?GrNo=NOSUCH").Alert);
        }

        [Fact]
        public void CheckServices_FindsStationsAndODA_UnknownPincodeRefuses()
        {
            var b = Browser.LoggedIn();
            // 110001 should resolve to Delhi and 400099 to Mumbai, with the destination marked
            // ODA.
            var page = b.Post(b.Get("CheckServices.aspx"), "btnSubmit", new Dictionary<string, string> { ["txtPincodeFrom"] = "110001", ["txtPincodeTo"] = "400099" });
            Assert.Equal("Delhi", page.Text("lblPincodeFrom"));
            Assert.Equal("Mumbai", page.Text("lblPincodeTo"));
            Assert.Equal("ODA", page.Text("lblPincodeToIsODA"));
            Assert.Equal("Services available on this route.", page.Text("lblerror"));
            // Posting back the result page reuses its form. With 999999 the destination is
            // reported as not found and the route as unserved.
            page = b.Post(page, "btnSubmit", new Dictionary<string, string> { ["txtPincodeFrom"] = "110001", ["txtPincodeTo"] = "999999" });
            Assert.Equal("Pincode not found", page.Text("lblPincodeTo"));
            Assert.Equal("Services not available on this route.", page.Text("lblerror"));
        }

        /// <summary>
        /// Each InlineData row runs on its own. The five search pages take different boxes and
        /// values, but each must list DL1001 and not DL1002.
        /// </summary>
        [Theory]
        [InlineData("Index.aspx", "txtGrNo", "DL1001")]
        [InlineData("EWayBillNoWise.aspx", "txtGrNo", "EWB111222333")]
        [InlineData("InvoiceNoWise.aspx", "txtInvoiceNo", "INV-501")]
        [InlineData("PartNameWise.aspx", "txtPartNo", "Brake")]
        [InlineData("PrivateMarkaWise.aspx", "txtPrivateMarka", "PM-RED")]
        public void Searches_FindTheDocket(string url, string box, string value)
        {
            var b = Browser.LoggedIn();
            var page = b.Post(b.Get(url), "btnSubmit", Field(box, value));
            Assert.Contains("<td>DL1001</td>", page.Html);
            Assert.DoesNotContain("<td>DL1002</td>", page.Html);
        }

        [Fact]
        public void Searches_OnlyTheLoggedInPartysDockets_UnknownEWayBillSaysInvalid()
        {
            // The party behind this login should not see DL1001, so the search must be limited to
            // the logged-in party's own dockets.
            var b = Browser.LoggedIn("home", "home123");
            Assert.DoesNotContain("<td>DL1001</td>", b.Post(b.Get("Index.aspx"), "btnSubmit", Field("txtGrNo", "DL1001")).Html);
            Assert.Contains("Invalid EWay Bill No.", b.Post(b.Get("EWayBillNoWise.aspx"), "btnSubmit", Field("txtGrNo", "EWB000")).Html);
        }

        [Fact]
        public void RepeaterExport_GivesAnXlsWithTheRows()
        {
            var b = Browser.LoggedIn();
            var page = b.Post(b.Get("Index.aspx"), "btnSubmit", Field("txtGrNo", "DL1001"));
            // Pressing btnExport on the results page gives back a file, not a page. Its name
            // starts with the party's name, and its body still holds the same table rows.
            var export = b.Post(page, "btnExport");
            Assert.Equal("application/vnd.ms-excel", export.Response.Content.Headers.ContentType.MediaType);
            Assert.Contains("Demo Traders - Docket No. Wise Report.xls", export.Response.Content.Headers.GetValues("Content-Disposition").First());
            Assert.Contains("<td>DL1001</td>", export.Html);
        }

        /// <summary>
        /// Opens the date-wise report and submits btnGet with the given from and to strings, which
        /// may be blank.
        /// </summary>
        internal static Page Datewise(Browser b, string from, string to)
        {
            return b.Post(b.Get("Datewisereportnew.aspx"), "btnGet", new Dictionary<string, string> { ["txtFromDate"] = from, ["txtToDate"] = to });
        }

        /// <summary>
        /// Formats today plus offset days as dd/MM/yyyy. For example, Day(-5) is five days before
        /// today and Day(0) is today.
        /// </summary>
        internal static string Day(int offset) => DateTime.Today.AddDays(offset).ToString("dd/MM/yyyy");

        [Fact]
        public void Datewise_ListsTheDatesGRsWithEGRLinkAndPOD_NoRowsSaysNotFound()
        {
            var b = Browser.LoggedIn();
            var page = Datewise(b, Day(-5), Day(-5));
            Assert.Contains("<td>DL1003</td>", page.Html);
            Assert.DoesNotContain("<td>DL1001</td>", page.Html);
            // The ampersands are HTML-encoded because the eGR link sits inside an attribute.
            Assert.Contains("CustomerPortal_BriteZoNew/eGR.aspx?GR=3&amp;Cr=1&amp;Ce=2", page.Html);
            // A window more than a year back should hold no GRs and show the not-found text.
            Assert.Contains("Gr Not Found", Datewise(b, Day(-400), Day(-399)).Html);
            // A blank from date must still return a normal 200 page.
            Assert.Equal(HttpStatusCode.OK, Datewise(b, "", Day(0)).Status);
        }

        [Fact]
        public void Datewise_EGRColumnHiddenWhenDisabled_ExportGivesTheGrid()
        {
            // With eGR turned off, the grid still lists DL1003 but must not contain any eGR link.
            using (new Setting("eGREnable", "false"))
            {
                var b = Browser.LoggedIn();
                var page = Datewise(b, Day(-5), Day(0));
                Assert.Contains("<td>DL1003</td>", page.Html);
                Assert.DoesNotContain("eGR.aspx", page.Html);
                var export = b.Post(page, "btnExport");
                Assert.Equal("application/vnd.ms-excel", export.Response.Content.Headers.ContentType.MediaType);
                Assert.Contains("<td>DL1003</td>", export.Html);
            }
        }

        [Fact]
        public void Undelivered_ListsOpenGRsOfTheStation()
        {
            var b = Browser.LoggedIn();
            var page = b.Get("UndeliveredConsignment.aspx");
            // Station option values are read from the dropdown by their visible name instead of
            // being fixed in the test.
            var ludhiana = System.Text.RegularExpressions.Regex.Match(page.Html, "<option value=\"(\\d+)\">Ludhiana</option>").Groups[1].Value;
            page = b.Post(page, "btnGet", new Dictionary<string, string> { ["ddlStationTo"] = ludhiana });
            Assert.Contains("<td>DL1002</td>", page.Html);
            Assert.DoesNotContain("<td>DL1001</td>", page.Html);
            var chennai = System.Text.RegularExpressions.Regex.Match(page.Html, "<option value=\"(\\d+)\">Chennai</option>").Groups[1].Value;
            Assert.Contains("Gr Not Found", b.Post(page, "btnGet", new Dictionary<string, string> { ["ddlStationTo"] = chennai }).Html);
        }

        [Fact]
        public void BillReport_ListsThePartysBillsWithLinks_InvertedDatesFailTheValidator()
        {
            var b = Browser.LoggedIn();
            var page = b.Post(b.Get("BillReport.aspx"), "btnGet", new Dictionary<string, string> { ["txtFromDate"] = Day(-3), ["txtToDate"] = Day(0) });
            Assert.Contains("<td>BL7001</td>", page.Html);
            Assert.DoesNotContain("BL7002", page.Html);
            Assert.Contains("ViewBill.aspx?Id=1", page.Html);
            page = b.Post(page, "btnGet", new Dictionary<string, string> { ["txtFromDate"] = Day(0), ["txtToDate"] = Day(-3) });
            // Matches the CompareValidator1 span only when its attributes contain no "hidden",
            // followed by its message, so the validator must be showing for the inverted range.
            Assert.Matches("<span[^>]*CompareValidator1\"(?![^>]*hidden)[^>]*>To date must not be before from date", page.Html);
            page = b.Post(page, "btnGet", new Dictionary<string, string> { ["txtFromDate"] = "", ["txtToDate"] = Day(0) });
            Assert.Equal(HttpStatusCode.OK, page.Status);
        }

        [Fact]
        public void ChangePassword_ChangesIt_WrongOldPasswordRefused()
        {
            var b = Browser.LoggedIn("changer", "old123");
            var page = b.Post(b.Get("ChangePassword.aspx"), "btnSubmit", new Dictionary<string, string> { ["txtOldPassword"] = "nope", ["txtNewPassword"] = "new456", ["txtConfirmPassword"] = "new456" });
            Assert.Equal("Old password does not match.", page.Text("Label1"));
            page = b.Post(page, "btnSubmit", new Dictionary<string, string> { ["txtOldPassword"] = "old123", ["txtNewPassword"] = "new456", ["txtConfirmPassword"] = "new456" });
            Assert.Equal("Password changed successfully.", page.Text("Label1"));
            // A new Browser logging in with the new password must reach /Home.aspx, which shows
            // the change was saved.
            Assert.Equal("/Home.aspx", new Browser().Login("changer", "new456").Url.AbsolutePath);
        }
    }
}
