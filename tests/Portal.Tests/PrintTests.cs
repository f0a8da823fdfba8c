/*
 * Checks the printable documents: the eGR and eDR pages, the dispatch challan and bills render the
 * report chosen for the company set by OrgId, and some of them save a PDF under src/PDF. SavedPdf
 * reads a saved PDF as Latin-1, so every byte maps to one character and strings in the file can be
 * found with Contains. SavedPdfOf first requests the page that writes the file. The checks look
 * for PDF text strings in parentheses followed by the ' show-text operator.
 */
using System.Text;
using Xunit;

namespace Portal.Tests
{
    public class PrintTests
    {
        static string SavedPdf(string name)
        {
            var path = Path.Combine(Browser.Root, "src", "PDF", name);
            // Fails with the file's name when the page did not write the PDF.
            Assert.True(File.Exists(path), name + " saved");
            return Encoding.Latin1.GetString(File.ReadAllBytes(path));
        }

        [Fact]
        public void EGR_SavesThePDFOfTheBranchsReportAndLinksIt()
        {
            // No login is needed; GR selects the record, and the page writes the PDF as a side
            // effect.
            var page = new Browser().Get("CustomerPortal_BriteZoNew/eGR.aspx?GR=10&Cr=1&Ce=2");
            Assert.Equal("eGRNo. EG4001", page.Text("lblGR"));
            Assert.Contains("href=\"/PDF/eGR_EG4001.pdf\"", page.Html);
            var pdf = SavedPdf("eGR_EG4001.pdf");
            Assert.StartsWith("%PDF", pdf);
            Assert.Contains("(GRPrintKapoorFreight_Britainnia) '", pdf);
            Assert.Contains("(GRNo: EG4001) '", pdf);
            // Another GR is printed with a different report.
            Assert.Contains("(GRPrintKapoorFreightNew) '", SavedPdfOf("CustomerPortal_BriteZoNew/eGR.aspx?GR=11", "eGR_EG4002.pdf"));
        }

        static string SavedPdfOf(string url, string name)
        {
            new Browser().Get(url);
            return SavedPdf(name);
        }

        [Fact]
        public void EGR_DownloadSendsThePDF_UnknownGRShowsNothing()
        {
            // On Mono, downloadAsPDF's catch (Exception) now and then keeps the ThreadAbort of Response.End from being
            // raised again, and the page's HTML follows the PDF's %%EOF (readers skip it); it always did with compilation debug on.
            var download = new Browser().Get("CustomerPortal_BriteZoNew/eGR.aspx?GR=11&download=true");
            // Only the start and the %%EOF marker are checked, so HTML after the PDF does not fail
            // the test.
            Assert.Equal("application/pdf", download.Response.Content.Headers.ContentType.MediaType);
            Assert.StartsWith("%PDF", download.Html);
            Assert.Contains("(GRNo: EG4002) '", download.Html);
            Assert.Contains("%%EOF\n", download.Html);
            var unknown = new Browser().Get("CustomerPortal_BriteZoNew/eGR.aspx?GR=999");
            // An unknown GR leaves the label empty and neither saves nor links a PDF.
            Assert.Equal("", unknown.Text("lblGR"));
            Assert.DoesNotContain("eGR_", unknown.Html);
        }

        [Fact]
        public void EGRAndEDR_Org46_PrintTheCompanyBranchsReports()
        {
            // Under OrgId 46, eGR and eDR each use that company's own booked or delivered report.
            using (new Setting("OrgId", "46"))
            {
                Assert.Contains("(GrPrint_GatimanCargo_Booked_eGR) '", SavedPdfOf("CustomerPortal_BriteZoNew/eGR.aspx?GR=12", "eGR_EG4003.pdf"));
                var page = new Browser().Get("CustomerPortal_BriteZoNew/eDR.aspx?GR=1");
                Assert.Equal("eDRNo. DR5001", page.Text("lblDR"));
                // The eDR's PDF is saved with an eGR_ prefix and the DR number.
                var pdf = SavedPdf("eGR_DR5001.pdf");
                Assert.Contains("(GrPrint_GatimanCargo_Delivered_eGR) '", pdf);
                Assert.Contains("(GRNo: EG4003) '", pdf);
                Assert.Contains("getElementById('ContentPlaceHolder1_hdndrurl')", page.Html);
                // A company and branch with no report of their own get the plain report.
                Assert.Equal("eGRNo. DL1001", new Browser().Get("CustomerPortal_BriteZoNew/eGR.aspx?GR=1").Text("lblGR"));
                Assert.Equal("eDRNo. DR5002", new Browser().Get("CustomerPortal_BriteZoNew/eDR.aspx?GR=2").Text("lblDR"));
                // An unknown eDR record leaves the label empty.
                Assert.Equal("", new Browser().Get("CustomerPortal_BriteZoNew/eDR.aspx?GR=77").Text("lblDR"));
            }
        }

        [Fact]
        public void EChallan_Org99_ShowsTheChallanAndSavesItsPDF()
        {
            using (new Setting("OrgId", "99"))
            {
                // Every challan parameter comes in the query string; with download=false the page
                // shows the challan and saves its PDF.
                var page = new Browser().Get("eChallan.aspx?CId=1&CNo=CH6001&BAId=0&SFId=1&STId=2&VId=0&DId=0&dmobileno=9811111111&download=false");
                Assert.Equal("eDispatchChallan - CH6001", page.Text("lblGR"));
                Assert.Contains("<div>DormetoChallanPrint_PrePrinted</div>", page.Html);
                Assert.Contains("<div>GRNo: DL1002</div>", page.Html);
                Assert.Contains("(ChallanNo: CH6001) '", SavedPdf("eDispatchChallan_CH6001.pdf"));
                // CId=0 renders no report page.
                Assert.DoesNotContain("report-page", new Browser().Get("eChallan.aspx?CId=0").Html);
                Assert.Contains("(GrPrintHariTransportPrePrint) '", SavedPdfOf("CustomerPortal_BriteZoNew/eGR.aspx?GR=1", "eGR_DL1001.pdf"));
            }
        }

        [Fact]
        public void ViewBill_ShowsThePartysBill_OthersGoBack()
        {
            // Without a session, the first redirect goes to the site root.
            Assert.Equal("/", new Browser().Get("ViewBill.aspx?Id=1").Redirects[0]);
            var b = Browser.LoggedIn();
            var page = b.Get("ViewBill.aspx?Id=1");
            Assert.Contains("<div>rptBookingBill_ZenteVia</div>", page.Html);
            Assert.Contains("<div>BillNo: BL7001</div>", page.Html);
            Assert.Contains("<div>GRNo: DL1002</div>", page.Html);
            // A bill that the test expects the logged-in party not to see sends the user to
            // BillReport.aspx instead.
            Assert.Equal("/BillReport.aspx", b.Get("ViewBill.aspx?Id=2").Url.AbsolutePath);
        }
    }
}
