using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using WebView2.DevTools.Dom;

namespace Obsalin.Axs
{
    /// <summary>
    /// The window's browser: a WebView2 control (Dock = Fill, for the window to add to a pane), start-up, navigation
    /// with waiting, a URL filter and the DevTools context (Driver). Events are raised on the control's (UI) thread.
    /// </summary>
    public class AxBrowser
    {
        private readonly List<string> _filters = new List<string>();
        private CoreWebView2WebResourceContext _filterContext = CoreWebView2WebResourceContext.All;
        private CoreWebView2 _core;

        public AxBrowser(ObsalinBrowserConfig cfg)
        {
            Cfg = cfg ?? new ObsalinBrowserConfig();
            WebView = new Microsoft.Web.WebView2.WinForms.WebView2 { Dock = DockStyle.Fill };
        }

        public ObsalinBrowserConfig Cfg { get; }

        public Microsoft.Web.WebView2.WinForms.WebView2 WebView { get; }

        /// <summary>The DevTools context made by <see cref="InitDriver"/>.</summary>
        public WebView2DevToolsContext Driver { get; private set; }

        public event Action BrowserInitiated, BrowserReady, DriverInitiated;

        /// <summary>A load was refused by <see cref="InitFilterUrl"/>; Url is its address.</summary>
        public event EventHandler<ObsalinEventArgs> ResponseFiltered;

        /// <summary>Creates the session folder, starts the browser (BrowserInitiated), opens Cfg.OpeningUrl, then BrowserReady.</summary>
        public async Task InitBrowser()
        {
            if (!string.IsNullOrEmpty(Cfg.SessionFolder)) Directory.CreateDirectory(Cfg.SessionFolder);
            await EnsureCore();
            Raise(BrowserInitiated);
            if (!string.IsNullOrWhiteSpace(Cfg.OpeningUrl)) await NavigateAndWaitAsync(Cfg.OpeningUrl, 60000);
            Raise(BrowserReady);
        }

        /// <summary>Creates <see cref="Driver"/>, then DriverInitiated.</summary>
        public async Task InitDriver()
        {
            await EnsureCore();
            Driver = await _core.CreateDevToolsContextAsync();
            Raise(DriverInitiated);
        }

        /// <summary>Opens url (resolved against the current page; empty reloads it); returns once loaded or after timeoutMs.</summary>
        public async Task NavigateAndWaitAsync(string url, int timeoutMs)
        {
            await EnsureCore();
            var core = _core;
            var loaded = new TaskCompletionSource<bool>();
            var id = core.CurrentNavigationId + 1;
            EventHandler<CoreWebView2NavigationCompletedEventArgs> onCompleted = (s, e) => { if (e.NavigationId >= id) loaded.TrySetResult(true); };
            core.NavigationCompleted += onCompleted;
            try
            {
                core.Navigate(url);
                await Task.WhenAny(loaded.Task, Task.Delay(Math.Max(0, timeoutMs)));
            }
            finally
            {
                core.NavigationCompleted -= onCompleted;
            }
        }

        /// <summary>From now on pages whose whole address matches a pattern ('*' = any text; empty ones ignored) are not loaded.</summary>
        public void InitFilterUrl(string[] patterns, CoreWebView2WebResourceContext context)
        {
            _filterContext = context;
            foreach (var pattern in patterns ?? new string[0])
            {
                if (string.IsNullOrWhiteSpace(pattern)) continue;
                _filters.Add(pattern);
                _core?.AddRequestFilter(pattern, context);
            }
        }

        /// <summary>Releases the page and the context, takes the control out of its pane and disposes it.</summary>
        public void DisposeBrowser()
        {
            Driver?.DisposeAsync();
            Driver = null;
            if (_core != null) _core.RequestFiltered -= OnRequestFiltered;
            if (WebView.IsDisposed) return;
            WebView.Parent?.Controls.Remove(WebView);
            WebView.Dispose();
        }

        /// <summary>Starts the control's core if needed; each page it opens loads images as <see cref="ObsalinBrowserConfig.IsAllowImages"/> is then.</summary>
        private async Task EnsureCore()
        {
            await WebView.EnsureCoreWebView2Async();
            if (_core == WebView.CoreWebView2) return;
            _core = WebView.CoreWebView2;
            _core.NavigationStarting += (s, e) => ((CoreWebView2)s).IsImageLoadingEnabled = Cfg.IsAllowImages;
            _core.RequestFiltered += OnRequestFiltered;
            foreach (var pattern in _filters) _core.AddRequestFilter(pattern, _filterContext);
        }

        private void OnRequestFiltered(object sender, CoreWebView2RequestFilteredEventArgs e) =>
            Raise(() => ResponseFiltered?.Invoke(this, new ObsalinEventArgs(e.Uri)));

        private void Raise(Action handler)
        {
            if (handler == null) return;
            if (WebView.InvokeRequired && !WebView.IsDisposed) WebView.BeginInvoke(handler);
            else handler();
        }
    }
}
