/*
 * Drives the running portal over HTTP the way a user's browser would, for the integration tests.
 * Each Browser sends its requests through one HttpClient with its own cookie jar. It follows 301
 * and 302 responses by hand so that each hop is recorded in Page.Redirects, and it returns a Page
 * holding the final address, status, raw bytes and UTF-8 text. Post rebuilds the form from a
 * Page's HTML and sends it back to that page's URL, so a test posts only pages fetched by the same
 * Browser. Setting edits Web.config around a test, and parallel test runs are disabled for the
 * whole assembly because such edits and files on disk are shared.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Portal.Tests
{
    // A page as the browser got it: its address, status, headers and HTML.
    public class Page
    {
        public Uri Url;
        public HttpStatusCode Status;
        public string Html;
        public byte[] Body;
        public HttpResponseMessage Response;
        public List<string> Redirects = new List<string>();

        public string Alert => Regex.Match(Html, @"showAlert\('((?:[^'\\]|\\.)*)'").Groups[1].Value.Replace("\\u0027", "'");

        /// <summary>
        /// Matches any element whose id ends with the given id, so txtGrNo finds
        /// ctl00_ContentPlaceHolder1_txtGrNo, and returns its HTML-decoded text up to the next tag;
        /// the id goes into the pattern unescaped, and a missing element gives an empty string.
        /// </summary>
        public string Text(string id) => WebUtility.HtmlDecode(Regex.Match(Html, "id=\"[^\"]*" + id + "\"[^>]*>([^<]*)<").Groups[1].Value);
    }

    // A browser over HTTP: keeps cookies, follows redirects, posts forms back with their hidden fields.
    public class Browser
    {
        /// <summary>
        /// Computed once per test run; tests and Setting build their src and run paths under it.
        /// </summary>
        public static readonly string Root = FindRoot();
        public const string Site = "http://127.0.0.1:8080/";
        readonly HttpClient http;

        public Browser()
        {
            // Redirects are off so that Send can record each hop; the cookie container keeps the
            // session across one Browser's requests, and every new Browser starts without a
            // session.
            http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() })
            { BaseAddress = new Uri(Site), Timeout = TimeSpan.FromMinutes(3) };
        }

        static string FindRoot()
        {
            var dir = AppContext.BaseDirectory;
            // Climbs from the test binaries' folder to the first parent that holds portal.sh.
            while (!File.Exists(Path.Combine(dir, "portal.sh")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        public Page Get(string url) => Send(() => new HttpRequestMessage(HttpMethod.Get, url));

        /// <summary>
        /// Only 301 and 302 are followed, and each hop is fetched with GET whatever the first
        /// method was; any other status, including 303 or 307, is returned as the page itself.
        /// </summary>
        Page Send(Func<HttpRequestMessage> request)
        {
            var page = new Page();
            var response = http.Send(request());
            while ((int)response.StatusCode == 302 || (int)response.StatusCode == 301)
            {
                var next = new Uri(response.RequestMessage.RequestUri, response.Headers.Location);
                page.Redirects.Add(next.PathAndQuery);
                response = http.Send(new HttpRequestMessage(HttpMethod.Get, next));
            }
            page.Url = response.RequestMessage.RequestUri;
            page.Status = response.StatusCode;
            page.Response = response;
            // Blocks on the body so that tests stay synchronous; Body keeps the exact bytes for
            // binary downloads, and Html is their UTF-8 reading.
            page.Body = response.Content.ReadAsByteArrayAsync().Result;
            page.Html = Encoding.UTF8.GetString(page.Body);
            return page;
        }

        // Posts the page's form back as the browser would: hidden fields, text boxes and selected options,
        // overridden by the given fields, with the named button (or an __EVENTTARGET for a link button).
        public Page Post(Page page, string button, Dictionary<string, string> fields = null, (string name, string file, byte[] data)? upload = null)
        {
            // Starts from every value the page would post by default, so __VIEWSTATE and other
            // hidden fields go back unchanged.
            var values = FormValues(page.Html);
            foreach (var f in fields ?? new Dictionary<string, string>())
                values[Name(page.Html, f.Key)] = f.Value;
            // A leading $ marks a link button: it is identified through __EVENTTARGET, and no
            // button value is posted; for example, "$DownloadLink".
            if (button.StartsWith("$"))
                values["__EVENTTARGET"] = Name(page.Html, button.Substring(1));
            else
                values[Name(page.Html, button)] = "x";
            return Send(() =>
            {
                HttpContent content;
                if (upload == null)
                    content = new FormUrlEncodedContent(values);
                else
                {
                    // Every field becomes a multipart part as soon as a file is attached.
                    var multipart = new MultipartFormDataContent();
                    foreach (var v in values)
                        multipart.Add(new StringContent(v.Value), v.Key);
                    var file = new ByteArrayContent(upload.Value.data);
                    // The content type is chosen from the file name alone: .pdf gives
                    // application/pdf, and anything else gives image/jpeg.
                    file.Headers.ContentType = new MediaTypeHeaderValue(upload.Value.file.EndsWith(".pdf") ? "application/pdf" : "image/jpeg");
                    multipart.Add(file, Name(page.Html, upload.Value.name), upload.Value.file);
                    content = multipart;
                }
                return new HttpRequestMessage(HttpMethod.Post, page.Url) { Content = content };
            });
        }

        // The form name of a control, given the end of its id (ctl00_ContentPlaceHolder1_txtGrNo for txtGrNo).
        static string Name(string html, string id)
        {
            // The first input, select, textarea or anchor in the document whose id equals the
            // given id, optionally after a prefix ending in an underscore, wins.
            var m = Regex.Match(html, "<(?:input|select|textarea|a)[^>]*id=\"((?:[^\"]*_)?" + Regex.Escape(id) + ")\"[^>]*>");
            if (!m.Success)
                return id;
            var name = Regex.Match(m.Value, "name=\"([^\"]*)\"");
            // Prefers the element's name attribute; without one, the id's underscores become
            // dollars, so ctl00_ContentPlaceHolder1_DownloadLink gives
            // ctl00$ContentPlaceHolder1$DownloadLink.
            return name.Success ? name.Groups[1].Value : m.Groups[1].Value.Replace('_', '$');
        }

        /// <summary>
        /// Collects inputs other than submit and file inputs, the chosen option of each select and
        /// the text of each textarea; a later control with the same name overwrites an earlier one.
        /// </summary>
        static Dictionary<string, string> FormValues(string html)
        {
            var values = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(html, "<input[^>]*>"))
            {
                // A missing attribute reads as an empty string, so an input without a type is kept
                // and one without a name is skipped.
                string Attr(string a) => WebUtility.HtmlDecode(Regex.Match(input.Value, a + "=\"([^\"]*)\"").Groups[1].Value);
                var type = Attr("type");
                if (type == "submit" || type == "file" || Attr("name") == "")
                    continue;
                values[Attr("name")] = Attr("value");
            }
            foreach (Match select in Regex.Matches(html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                // Only the exact markup <option selected="selected" value=...> counts as chosen;
                // otherwise the first option that has a value is used, and a select with no
                // options posts an empty string.
                var option = Regex.Match(select.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                if (!option.Success)
                    option = Regex.Match(select.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"");
                values[select.Groups[1].Value] = WebUtility.HtmlDecode(option.Groups[1].Value);
            }
            foreach (Match area in Regex.Matches(html, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
                values[area.Groups[1].Value] = WebUtility.HtmlDecode(area.Groups[2].Value.TrimStart('\r', '\n'));
            return values;
        }

        public Page Login(string user, string password, string url = "Login.aspx")
        {
            // Fetches the login page first so that the post carries its hidden state; the result
            // is wherever the redirects end, which is Home.aspx on success.
            return Post(Get(url), "btnLogin", new Dictionary<string, string> { ["txtUserName"] = user, ["txtPassword"] = password });
        }

        public static Browser LoggedIn(string user = "demo", string password = "demo123")
        {
            var b = new Browser();
            var home = b.Login(user, password);
            // Fails the calling test at once if the login did not land on Home.aspx.
            Assert.EndsWith("/Home.aspx", home.Url.AbsolutePath);
            return b;
        }
    }

    // Sets an appSetting in src/Web.config for one test and puts the file back; Mono reloads the application on the change.
    public sealed class Setting : IDisposable
    {
        static readonly string File_ = Path.Combine(Browser.Root, "src", "Web.config");
        readonly string original;

        public Setting(string key, string value)
        {
            original = File.ReadAllText(File_);
            // The key goes into the pattern unescaped, and only the value of a matching key="..."
            // value="..." pair changes; an unknown key leaves the file as it was, but the wait
            // still happens.
            File.WriteAllText(File_, Regex.Replace(original, "(key=\"" + key + "\" value=\")[^\"]*\"", "${1}" + value + "\""));
            WaitForReload();
        }

        static void WaitForReload()
        {
            // Gives the server time to notice the change; the request then blocks until the
            // application answers, so later requests see the new setting.
            Thread.Sleep(1500);
            new Browser().Get("Login.aspx");
        }

        public void Dispose()
        {
            // Writes back the exact text read in the constructor, then waits again for the reload.
            File.WriteAllText(File_, original);
            WaitForReload();
        }
    }
}
