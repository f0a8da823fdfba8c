/*
 * Checks sign-in against the running portal: the counts on Home for the signed-in party, the
 * message for a bad password, that logout drops the session, that pages without a session go to
 * TrackShipment.aspx with a ReturnUrl, and that a ReturnUrl pointing to another site is ignored.
 */
using Xunit;

namespace Portal.Tests
{
    public class LoginTests
    {
        [Fact]
        public void Login_ShowsThatPartysCountsOnHome()
        {
            var b = new Browser();
            var home = b.Login("home", "home123");
            Assert.Equal("/Home.aspx", home.Url.AbsolutePath);
            // These counts depend on the shipments stored for the home account.
            Assert.Equal("1", home.Text("lblTodaysShipments"));
            Assert.Equal("2", home.Text("lblYesterdayShipments"));
            Assert.Equal("4", home.Text("lblTotalShipments"));
            Assert.Equal("1", home.Text("lblTotalBookedShipments"));
            Assert.Equal("1", home.Text("lblTotalInTransitShipments"));
            Assert.Equal("2", home.Text("lblTotalDeliveredShipments"));
        }

        [Fact]
        public void WrongPassword_SaysInvalid()
        {
            var page = new Browser().Login("demo", "wrong");
            Assert.Equal("/Login.aspx", page.Url.AbsolutePath);
            Assert.Contains("Invalid UserName Or Password!", page.Html);
        }

        [Fact]
        public void Logout_EndsTheSession()
        {
            var b = Browser.LoggedIn();
            Assert.Equal("/Login.aspx", b.Get("Logout.aspx").Url.AbsolutePath);
            // After logout, the same cookie jar no longer reaches Home.aspx.
            Assert.Equal("/TrackShipment.aspx", b.Get("Home.aspx").Url.AbsolutePath);
        }

        [Fact]
        public void PortalPageWithoutSession_GoesToTrackShipmentWithReturnUrl()
        {
            var b = new Browser();
            Assert.Equal("/TrackShipment.aspx", b.Get("Home.aspx").Url.PathAndQuery);
            var page = b.Get("UploadPOD.aspx?GRNo=DL1001");
            // The ReturnUrl carries the requested path and query URL-encoded: %2f, %3f and %3d
            // stand for /, ? and =.
            Assert.Equal("/TrackShipment.aspx?ReturnUrl=%2fUploadPOD.aspx%3fGRNo%3dDL1001", page.Url.PathAndQuery);
        }

        [Fact]
        public void LoginWithReturnUrl_GoesThere_AnOffSiteOneGoesHome()
        {
            var b = new Browser();
            var page = b.Login("demo", "demo123", "Login.aspx?ReturnUrl=%2fViewPod.aspx");
            Assert.Equal("/ViewPod.aspx", page.Url.AbsolutePath);
            // A fresh Browser, so the first login's session plays no part; an absolute ReturnUrl
            // to another host lands on this site's Home.aspx.
            page = new Browser().Login("demo", "demo123", "Login.aspx?ReturnUrl=http%3a%2f%2foutside.example%2fViewPod.aspx");
            Assert.Equal("http://127.0.0.1:8080/Home.aspx", page.Url.ToString());
        }
    }
}
