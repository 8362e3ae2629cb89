// Stand-in for the WebView2 control (Microsoft.Web.WebView2.WinForms.WebView2), written from this project's callers;
// loads pages with AngleSharp and shows the current address and the page's text in a read-only child TextBox.
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : Control
    {
        private readonly TextBox _view = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
        private Uri _source;

        static WebView2() => CoreWebView2.GuardDefaultCodePage();

        public WebView2()
        {
            Controls.Add(_view);
        }

        /// <summary>The browser core; null until <see cref="EnsureCoreWebView2Async"/> ran.</summary>
        public CoreWebView2 CoreWebView2 { get; private set; }

        /// <summary>Creates the browser core (on the calling thread, which gets its notices).</summary>
        public Task EnsureCoreWebView2Async()
        {
            if (IsDisposed) throw new ObjectDisposedException(nameof(WebView2));
            if (CoreWebView2 == null)
            {
                CoreWebView2 = new CoreWebView2(this);
                CoreWebView2.NavigationCompleted += (s, e) => ShowPage();
            }
            return Task.CompletedTask;
        }

        /// <summary>Address of the page shown; setting it navigates (and does nothing once the control is disposed).</summary>
        public Uri Source
        {
            get => CoreWebView2 != null && Uri.TryCreate(CoreWebView2.Source, UriKind.Absolute, out var u) && u.Scheme != "about" ? u : _source;
            set
            {
                if (value == null || IsDisposed || Disposing) return;
                _source = value;
                EnsureCoreWebView2Async();
                CoreWebView2.Navigate(value.AbsoluteUri);
            }
        }

        private void ShowPage()
        {
            var doc = CoreWebView2?.Document;
            if (doc == null || IsDisposed) return;
            var text = (doc.Body ?? doc.DocumentElement)?.TextContent ?? "";
            text = Regex.Replace(text, @"\s*\n\s*", "\r\n").Trim();
            if (text.Length > 20000) text = text.Substring(0, 20000);
            _view.Text = doc.Url + "\r\n\r\n" + text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) CoreWebView2?.Close();
            base.Dispose(disposing);
        }
    }
}
