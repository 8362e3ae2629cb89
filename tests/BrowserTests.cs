using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Obsalin;
using Obsalin.Axs;
using Xunit;

namespace Tests;

/// <summary>
/// Exercises AxBrowser against a local HTTP server, the nested Site class, which serves a fixed set
/// of HTML pages on a free loopback port and counts requests per path so tests can assert how many
/// loads happened. Each test starts a browser through Start, which gives it a fresh session folder,
/// lets the test attach handlers, then waits for InitBrowser and InitDriver. Continuations posted
/// to the installed WindowsFormsSynchronizationContext only run while messages are pumped, so Pump
/// drives Application.DoEvents until a condition holds or time runs out, and Wait builds on it to
/// block on tasks. Dispose tears the browsers down, stops the server and restores the previous
/// context.
/// </summary>
public class BrowserTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance of this class for every test, so each test gets its own server,
    /// port and hit counts.
    /// </summary>
    readonly Site _site = new Site();
    /// <summary>
    /// Captured before the constructor replaces the context, so Dispose can put the caller's
    /// context back.
    /// </summary>
    readonly SynchronizationContext _old = SynchronizationContext.Current;
    readonly List<AxBrowser> _browsers = new();

    public BrowserTests() => SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());

    public void Dispose()
    {
        // Browsers go first so none is still loading from the server when it stops.
        _browsers.ForEach(b => b.DisposeBrowser());
        _site.Dispose();
        SynchronizationContext.SetSynchronizationContext(_old);
    }

    /// <summary>
    /// The condition is checked before each DoEvents, so a condition that is already true returns
    /// at once. On timeout it returns silently; callers that need the condition assert afterwards.
    /// With () =&gt; false it is a fixed wait, e.g. Pump(() =&gt; false, 300) pumps for about 300
    /// ms.
    /// </summary>
    static void Pump(Func<bool> done, int ms = 15000)
    {
        for (var end = DateTime.UtcNow.AddMilliseconds(ms); !done() && DateTime.UtcNow < end; Thread.Sleep(10)) Application.DoEvents();
    }

    static T Wait<T>(Task<T> task) { Wait((Task)task); return task.Result; }

    /// <summary>
    /// GetResult rethrows the task's own exception rather than an AggregateException, so ThrowsAny
    /// and test failures see the real error.
    /// </summary>
    static void Wait(Task task) { Pump(() => task.IsCompleted); task.GetAwaiter().GetResult(); }

    /// <summary>
    /// The tests read the page's text as the text of the WebView's first child control.
    /// </summary>
    static string Shown(AxBrowser b) => b.WebView.Controls[0].Text;

    AxBrowser Start(string path = "", Action<AxBrowser> hook = null)
    {
        // A GUID in the folder name keeps sessions of different tests and runs apart; OpeningUrl
        // is the server base plus the given path.
        var b = new AxBrowser(new ObsalinBrowserConfig { SessionFolder = Path.Combine(Path.GetTempPath(), "axb-" + Guid.NewGuid()), OpeningUrl = _site.Base + path });
        _browsers.Add(b);
        // The hook runs before InitBrowser so handlers are attached before initialization raises
        // its events.
        hook?.Invoke(b);
        Wait(b.InitBrowser());
        Wait(b.InitDriver());
        return b;
    }

    [Fact]
    public void InitBrowser_RaisesInitiatedThenReady_AndShowsThePage_Even404()
    {
        // The second case requests a path the server answers with 404 and its "Nothing here" body,
        // which must still be shown.
        foreach (var (path, text) in new[] { ("", "Home page"), ("missing", "Nothing here") })
        {
            var events = new List<string>();
            var b = Start(path, x =>
            {
                x.BrowserInitiated += () => events.Add("initiated:" + (x.WebView.CoreWebView2 != null));
                x.BrowserReady += () => events.Add("ready");
            });
            // Initiated must come first and already see a CoreWebView2, then ready, each exactly
            // once.
            Assert.Equal(new[] { "initiated:True", "ready" }, events);
            Assert.True(Directory.Exists(b.Cfg.SessionFolder));
            Assert.Contains(text, Shown(b));
        }
    }

    [Fact]
    public void NavigateAndWait_ResolvesRelativeAddress_AndEmptyReloads()
    {
        var b = Start();
        // The relative address is expected to resolve against the current page, the server base.
        Wait(b.NavigateAndWaitAsync("page-2/", 10000));
        Assert.Contains("Second page", Shown(b));
        // An empty address reloads the current page: the address stays on page-2/ and the server
        // sees a second request, 2 hits in all.
        Wait(b.NavigateAndWaitAsync("", 10000));
        Assert.Equal(_site.Base + "page-2/", b.WebView.Source.AbsoluteUri);
        Assert.Equal(2, _site.Hits("/page-2/"));
    }

    [Fact]
    public void FindElementSafe_CssAndXPath_NullWhenMissingOrInvalid()
    {
        var d = Start().Driver;
        // Two waits: the first gives the element, the second its text, which is "A" from the first
        // of the two div.item elements.
        Assert.Equal("A", Wait(Wait(d.FindElementSafe("div.item", true)).GetTextContentAsync()));
        // The data-js attribute is only set by the home page's own script, so finding it shows
        // scripts ran.
        Assert.NotNull(Wait(d.FindElementSafe("h1[data-js='ran']", true)));
        Assert.NotNull(Wait(WebView2Helper.FindElementSafe(d, "//li[@class='next']/a/span[contains(text(),'Next Page')]", true)));
        // No match, invalid CSS, an XPath matching nothing, invalid XPath and an empty selector
        // must all give null instead of throwing.
        foreach (var sel in new[] { "div.none", "div[", "//section", "//div[", "" })
            Assert.Null(Wait(d.FindElementSafe(sel, true)));
        Assert.Null(Wait(WebView2Helper.FindElementSafe(null, "div", true)));
        Assert.Equal(2, Wait(d.WaitElementsSafe("div.item", true, 1000)).Length);
        // With no match the wait ends after its timeout with an empty array, not null.
        Assert.Empty(Wait(d.WaitElementsSafe("div.none", true, 600)));
    }

    [Fact]
    public void Scripts_GetElementFirst_AndExecuteScriptGivesJson()
    {
        var b = Start();
        var p = Wait(b.Driver.FindElementSafe("p", true));
        // The element comes first, then the extra arguments: "UG" from the span plus "!".
        Assert.Equal("UG!", Wait(p.EvaluateFunctionAsync<string>("(e, x) => e.querySelector('span').textContent + x", "!")));
        // An HtmlElement argument must reach the script as the page's element, so its tagName is
        // "P".
        Assert.Equal("P", Wait(p.EvaluateFunctionAsync<string>("function (sender, same) { return same.tagName; }", p)));
        Assert.ThrowsAny<Exception>(() => Wait(p.EvaluateFunctionAsync<string>("def (sender){ return 1; } ", p)));
        // The result is the value as JSON text: 1 + 2 becomes 3 and document.title is "Home".
        Assert.Equal("{\"a\":[3,\"Home\"]}", Wait(b.WebView.CoreWebView2.ExecuteScriptAsync("({a: [1 + 2, document.title]})")));
        // A script that throws gives the string "null", not a faulted task.
        Assert.Equal("null", Wait(b.WebView.CoreWebView2.ExecuteScriptAsync("throw new Error('x')")));
    }

    [Fact]
    public void ClickInsideLink_FollowsTheLink()
    {
        var b = Start();
        // The click lands on the span inside the anchor, and the link must still be followed.
        Wait(Wait(b.Driver.FindElementSafe("//li/a/span", true)).EvaluateFunctionAsync("e => e.click()"));
        Pump(() => Shown(b).Contains("Second page"));
        Assert.Equal(_site.Base + "page-2/", b.WebView.Source.AbsoluteUri);
        Wait(Wait(b.Driver.FindElementSafe("#back", true)).EvaluateFunctionAsync("a => a.click()"));
        Pump(() => Shown(b).Contains("Home page"));
        // A short fixed wait lets any extra load reach the server before counting; two hits are
        // the first load and the way back.
        Pump(() => false, 300);
        Assert.Equal(2, _site.Hits("/")); // a click on the anchor itself loads once
    }

    [Fact]
    public void InitFilterUrl_BlocksMatchingPage_AndRaisesResponseFiltered()
    {
        var b = Start();
        var filtered = new List<string>();
        b.ResponseFiltered += (s, e) => filtered.Add(e.Url);
        // The list holds an empty pattern beside the wildcard one, and the blocked address must
        // still be reported exactly once.
        b.InitFilterUrl(new[] { "", "*/blocked/*" }, CoreWebView2WebResourceContext.All);
        bool? success = null;
        b.WebView.CoreWebView2.NavigationCompleted += (s, e) => success = e.IsSuccess;
        Wait(b.NavigateAndWaitAsync("blocked/x", 5000));
        Pump(() => filtered.Count > 0, 2000);
        Assert.Equal(new[] { _site.Base + "blocked/x" }, filtered);
        // Zero hits means the request never left the browser, and the navigation reports failure.
        Assert.Equal(0, _site.Hits("/blocked/x"));
        Assert.False(success);
        Assert.Null(Wait(b.Driver.FindElementSafe("h1", true))); // an empty page, not the one shown before
    }

    [Fact]
    public void Images_RequestedOnlyWhileAllowed()
    {
        var b = Start();
        var loaded = 0;
        b.WebView.CoreWebView2.NavigationCompleted += (s, e) => loaded++;
        foreach (var allowed in new[] { false, true })
        {
            // The setting changes between loads with no reload by the browser itself; the next
            // navigation must honour it.
            b.Cfg.IsAllowImages = allowed; // as the "Load images" box does, with no navigation of the browser's own
            var before = loaded;
            b.WebView.Source = new Uri(_site.Base + "images/"); // as a double-clicked result opens its page
            // While images are not allowed the image hit count stays 0 and this condition never
            // holds, so the wait is cut to 1000 ms and runs to its end.
            Pump(() => loaded > before && _site.Hits("/images/pic.png") > 0, allowed ? 5000 : 1000);
            Assert.True(loaded > before);
            Assert.Equal(allowed ? 1 : 0, _site.Hits("/images/pic.png"));
        }
    }

    [Fact]
    public void TwoScriptRunsInAFreshPageAtOnce_EachGetTheirAnswer()
    {
        var b = Start();
        // Forty rounds give a race between the two calls room to show up.
        for (int i = 0; i < 40; i++)
        {
            Wait(b.NavigateAndWaitAsync(_site.Base + "page-2/", 5000));
            var h1 = Wait(b.Driver.FindElementSafe("h1", true));
            // let sData would fail if declared twice in one global scope, so each navigation must
            // give the script a fresh page. Both tasks start before either is awaited, so they run
            // at once.
            var script = b.WebView.CoreWebView2.ExecuteScriptAsync("let sData = 1; sData + 1");
            var tag = h1.EvaluateFunctionAsync<string>("e => e.tagName");
            Assert.Equal("2", Wait(script));
            Assert.Equal("H1", Wait(tag));
        }
    }

    [Fact]
    public void DisposeBrowser_RemovesControl_AndLaterSourceIsIgnored()
    {
        var b = Start();
        // The panel is the parent, so removing the control can be seen in pane.Controls.
        var pane = new Panel { Controls = { b.WebView } };
        b.DisposeBrowser();
        Assert.Empty(pane.Controls);
        // After disposal, setting Source must not reach the server.
        b.WebView.Source = new Uri(_site.Base + "page-2/");
        Pump(() => false, 300);
        Assert.Equal(0, _site.Hits("/page-2/"));
    }

    sealed class Site : IDisposable
    {
        readonly HttpListener _listener = new();
        readonly Thread _thread;
        readonly ConcurrentDictionary<string, int> _hits = new();
        /// <summary>
        /// Keys are request paths without query. The home page holds two div.item, a span in a p, a
        /// link to page-2/ wrapped around a span, and a script that marks the h1; page-2/ links
        /// back with "../".
        /// </summary>
        readonly Dictionary<string, string> _pages = new()
        {
            ["/"] = "<title>Home</title><h1 id=t>Home page</h1><div class=item>A</div><div class=item>B</div><p><span>UG</span></p><li class=next>" +
                    "<a href='page-2/'><span>Next Page</span></a><script>document.getElementById('t').setAttribute('data-js', 'ran')</script>",
            ["/page-2/"] = "<h1>Second page</h1><a id=back href='../'>Back</a>",
            ["/blocked/x"] = "Blocked",
            ["/images/"] = "<h1>Pictures</h1><img src='pic.png'>",
        };

        public Site()
        {
            // Port 0 lets the system pick a free port, which is read and then released for
            // HttpListener to bind.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Base = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            // HttpListener accepts only prefixes that end with "/", which Base does.
            _listener.Prefixes.Add(Base);
            _listener.Start();
            _thread = new Thread(() =>
            {
                // GetContext blocks until a request comes; after Stop it throws, the catch
                // swallows it and IsListening ends the loop.
                while (_listener.IsListening)
                    try
                    {
                        var c = _listener.GetContext();
                        // Every request is counted before it is answered, including ones for
                        // unknown paths.
                        _hits.AddOrUpdate(c.Request.Url.AbsolutePath, 1, (_, n) => n + 1);
                        var found = _pages.TryGetValue(c.Request.Url.AbsolutePath, out var html);
                        c.Response.StatusCode = found ? 200 : 404;
                        c.Response.ContentType = "text/html";
                        // The body is written and the response closed in one call; false means it
                        // does not block until sending completes.
                        c.Response.Close(Encoding.UTF8.GetBytes(found ? html : "Nothing here"), false);
                    }
                    catch { /* stopped */ }
            }) { IsBackground = true };
            _thread.Start();
        }

        public string Base { get; }

        /// <summary>
        /// A path that was never requested counts 0.
        /// </summary>
        public int Hits(string path) => _hits.TryGetValue(path, out var n) ? n : 0;

        public void Dispose()
        {
            // Stop releases the thread waiting in GetContext, so the Join below can finish.
            _listener.Stop();
            _listener.Close();
            _thread.Join(5000); // Mono may crash unloading the test domain while a thread waits in GetContext
        }
    }
}
