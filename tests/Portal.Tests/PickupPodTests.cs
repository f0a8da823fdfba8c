/*
 * Books pickup requests and uploads proofs of delivery through the pages, then checks where the
 * results appear: the request list, shipment tracking, the POD or FTP folders on disk, and the
 * View POD page. Entry fills the whole pickup form, choosing dropdown values by their visible
 * labels. Upload posts a remark with an optional file, and PodFiles finds saved files by GR
 * number. Each test uses its own GR numbers, POD3001 to POD3005, so that Single and Empty can
 * assert exactly what one upload left on disk.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    public class PickupPodTests
    {
        /// <summary>
        /// Returns the numeric value of the option whose visible text is exactly the given text;
        /// the text is used as a pattern, and a missing option gives an empty string.
        /// </summary>
        static string Option(Page page, string text) => Regex.Match(page.Html, "<option[^>]*value=\"(\\d+)\">" + text + "</option>").Groups[1].Value;

        static Page Entry(Browser b, string to, string weight, string content)
        {
            var page = b.Get("PickupRequestEntry.aspx");
            // Every box is set here, so only the destination, weight and content vary between
            // tests.
            return b.Post(page, "btnSubmit", new Dictionary<string, string>
            {
                ["ddlStationFrom"] = Option(page, "Delhi"), ["ddlStationTo"] = Option(page, to), ["ddlPackage"] = Option(page, "Bag"),
                ["txtPickupAddress"] = "7 Mall Road", ["txtMobileNoFrom"] = "9811111111", ["txtDeliveryAddress"] = "9 Park Street",
                ["txtMobileNoTo"] = "9822222222", ["txtContent"] = content, ["txtWeight"] = weight, ["txtQuantity"] = "3",
                ["txtEWBNo"] = "", ["txtInvoiceNo"] = "INV-9", ["txtInvoiceValue"] = "1500", ["txtPONumber"] = "PO-1", ["txtRemark"] = "Fragile",
            });
        }

        static string Requests(Browser b) => b.Get("PickupRequest.aspx").Html;

        [Fact]
        public void PickupEntry_BooksRequestAndGR_ListedOnPickupRequests()
        {
            var b = Browser.LoggedIn();
            var page = Entry(b, "Mumbai", "12.5", "Valves");
            // The success alert names the new request number and GR number and points back to
            // PickupRequest.aspx; both numbers are captured for the checks that follow.
            var alert = Regex.Match(page.Html, @"showAlert\('Request No : (PR-\d+) with GR Ref. No. (PU\d+)','PickupRequest.aspx'\)");
            // On failure, the assertion message shows whatever alert the page raised instead.
            Assert.True(alert.Success, page.Alert);
            var list = Requests(b);
            Assert.Contains("<td>" + alert.Groups[1].Value + "</td>", list);
            Assert.Contains("<td>" + alert.Groups[2].Value + "</td>", list);
            Assert.Contains("<td>Valves</td>", list);
            var track = b.Get("TrackShipment.aspx?cs=" + alert.Groups[2].Value);
            Assert.Equal(alert.Groups[2].Value, track.Text("lblGRNo"));
            Assert.Equal("Booked", track.Text("lblStatus"));
        }

        [Fact]
        public void PickupEntry_BadWeightSavesNothing_RefusedGRLeavesNoRequest()
        {
            var b = Browser.LoggedIn();
            // A weight that is not a number comes back as the parse error text in the alert, and a
            // route with no branch gives its own message.
            Assert.Equal("Input string was not in a correct format.", Entry(b, "Mumbai", "heavy", "Pumps").Alert);
            Assert.Equal("No branch serves this route.", Entry(b, "Chennai", "5", "Motors").Alert);
            var list = Requests(b);
            // Neither failed entry may leave a row; each is recognised by its distinct content.
            Assert.DoesNotContain("Pumps", list);
            Assert.DoesNotContain("Motors", list);
        }

        static readonly byte[] Jpg = { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3, 4, 5, 6, 7, 8, 0xFF, 0xD9 };

        static Page Upload(Browser b, string grNo, string file, byte[] data)
        {
            var page = b.Get("UploadPOD.aspx?GRNo=" + grNo);
            var fields = new Dictionary<string, string> { ["txtRemark"] = "Received in good order" };
            // Images also go in hfImageData as a base64 data URL, while PDFs are sent only as the
            // file part.
            if (file != null && !file.EndsWith(".pdf"))
                fields["hfImageData"] = "data:image/jpeg;base64," + Convert.ToBase64String(data);
            // A null file posts no file part at all, which triggers the missing-file message.
            return b.Post(page, "btnUpdatePOD", fields, file == null ? null : ("fuUpload", file, data));
        }

        /// <summary>
        /// Saved names start with the GR number followed by _POD_; a missing folder counts as no
        /// files.
        /// </summary>
        static string[] PodFiles(string folder, string grNo) => Directory.Exists(folder) ? Directory.GetFiles(folder, grNo + "_POD_*") : new string[0];

        [Fact]
        public void UploadPOD_PdfAndJpgLandInPOD_ThenTheGRShowsItsLink()
        {
            var b = Browser.LoggedIn();
            var pod = Path.Combine(Browser.Root, "src", "POD");
            var pdf = System.Text.Encoding.ASCII.GetBytes("%PDF-1.4 test pod");
            Assert.Equal("Update Successfully", Upload(b, "POD3001", "pod.pdf", pdf).Alert);
            // Single asserts that exactly one file was saved for this GR, and its bytes must equal
            // what was sent.
            Assert.Equal(pdf, File.ReadAllBytes(PodFiles(pod, "POD3001").Single()));
            var page = Upload(b, "POD3002", "pod.jpg", Jpg);
            Assert.Contains("showAlert('Update Successfully','UploadPOD.aspx')", page.Html);
            var saved = PodFiles(pod, "POD3002").Single();
            Assert.Equal(Jpg, File.ReadAllBytes(saved));
            var again = b.Get("UploadPOD.aspx?GRNo=POD3002");
            // Once a POD exists, the page links the file under /POD/ and no longer offers the
            // update button.
            Assert.Contains("href=\"http://127.0.0.1:8080/POD/" + Path.GetFileName(saved) + "\"", again.Html);
            Assert.DoesNotContain("btnUpdatePOD", again.Html);
            Assert.Equal("Delivered", b.Get("TrackShipment.aspx?cs=POD3002").Text("lblStatus"));
            // The page TrackingTests.Datewise returns for Day(-4) must carry a View POD link for
            // POD3002; the file behind it is then fetched and compared byte for byte.
            var link = Regex.Match(TrackingTests.Datewise(b, TrackingTests.Day(-4), TrackingTests.Day(-4)).Html, "<a href=\"(/POD/POD3002_POD_[^\"]*)\"[^>]*>View POD</a>");
            Assert.True(link.Success);
            Assert.Equal(Jpg, b.Get(link.Groups[1].Value.TrimStart('/')).Body);
        }

        [Fact]
        public void UploadPOD_NotLocal_GoesByFTP()
        {
            // With ispodlocal set to 0, the upload must land under run/ftp/POD and not under
            // src/POD.
            using (new Setting("ispodlocal", "0"))
            {
                var b = Browser.LoggedIn();
                Assert.Equal("Update Successfully", Upload(b, "POD3003", "pod.jpg", Jpg).Alert);
                Assert.Equal(Jpg, File.ReadAllBytes(PodFiles(Path.Combine(Browser.Root, "run", "ftp", "POD"), "POD3003").Single()));
                Assert.Empty(PodFiles(Path.Combine(Browser.Root, "src", "POD"), "POD3003"));
            }
        }

        [Fact]
        public void UploadPOD_NoFileTooBigOrUnknownDocket_SaySo()
        {
            var b = Browser.LoggedIn();
            Assert.Equal("Please Select File To Upload. Limit Size 500 KB", Upload(b, "POD3005", null, null).Alert);
            // 600000 bytes exceeds the 500 KB limit that the message states, and nothing may be
            // saved.
            Assert.Equal("Please select file less than 500 KB.", Upload(b, "POD3005", "big.pdf", new byte[600000]).Alert);
            Assert.Empty(PodFiles(Path.Combine(Browser.Root, "src", "POD"), "POD3005"));
            // btnGetGR looks up the GR typed into txtGRNo; an unknown one shows its error in
            // lblerr.
            var page = b.Post(b.Get("UploadPOD.aspx"), "btnGetGR", new Dictionary<string, string> { ["txtGRNo"] = "NOSUCH" });
            Assert.Equal("Docket Not found", page.Text("lblerr"));
        }

        [Fact]
        public void ViewPod_ShowsTheUploadedPODAndDownloadsIt_NoPODSaysSo()
        {
            var b = Browser.LoggedIn();
            Upload(b, "POD3004", "pod.jpg", Jpg);
            var page = b.Post(b.Get("ViewPod.aspx"), "btnSubmit", new Dictionary<string, string> { ["txtGrNo"] = "POD3004" });
            // The date is expected in dd/MM/yyyy form and is one day before the test runs.
            Assert.Equal(DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy"), page.Text("lblDate"));
            Assert.Matches("<img[^>]*src=\"http://127.0.0.1:8080/POD/POD3004_POD_[^\"]*\\.jpg\"", page.Html);
            // DownloadLink is a link button, so it is posted through __EVENTTARGET using the view
            // page's own form state.
            var download = b.Post(page, "$DownloadLink");
            Assert.Equal(Jpg, download.Body);
            var none = b.Post(b.Get("ViewPod.aspx"), "btnSubmit", new Dictionary<string, string> { ["txtGrNo"] = "DL1001" });
            Assert.Equal("POD Not Available", none.Text("lblPOD"));
        }
    }
}
