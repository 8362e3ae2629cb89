// Stand-in for the WebView2 control's CoreWebView2, written from this project's callers; loads pages with
// AngleSharp (scripts run by AngleSharp.Js in Jint). Notices are raised on the thread that created it (the UI thread).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AngleSharp;
using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using AngleSharp.Html.Dom;
using AngleSharp.Io;
using AngleSharp.Scripting;
using Jint;
using Jint.Native;

namespace Microsoft.Web.WebView2.Core
{
    /// <summary>What a request filter applies to: Document = page loads only, anything else = every load.</summary>
    public enum CoreWebView2WebResourceContext { All, Document, Image, Script, Other }

    public class CoreWebView2NavigationCompletedEventArgs : EventArgs
    {
        public bool IsSuccess { get; internal set; }
        public int HttpStatusCode { get; internal set; }
        public ulong NavigationId { get; internal set; }
    }

    public class CoreWebView2NavigationStartingEventArgs : EventArgs { }

    public class CoreWebView2RequestFilteredEventArgs : EventArgs
    {
        public string Uri { get; internal set; }
    }

    public class CoreWebView2
    {
        private readonly Control _owner;
        private readonly SynchronizationContext _sync = SynchronizationContext.Current;
        private readonly IBrowsingContext _context;
        private readonly List<(Regex Pattern, bool DocumentsOnly)> _filters = new List<(Regex, bool)>();
        private volatile IDocument _document;
        private volatile bool _closed;
        private long _navigationId;

        private static bool _guarded;

        // Mono: AngleSharp registers CodePagesEncodingProvider (on first use of Configuration.Default), whose answer
        // for code page 0 calls a Windows-only function and throws, e.g. inside HttpListener. A provider placed
        // before it answers code page 0.
        internal static void GuardDefaultCodePage()
        {
            if (_guarded || Type.GetType("Mono.Runtime") == null) return;
            _guarded = true;
            Encoding fallback;
            try { fallback = Encoding.Default; } catch { fallback = new UTF8Encoding(false); }
            var guard = new DefaultCodePage(fallback);
            Encoding.RegisterProvider(guard);
            try
            {
                var providers = typeof(EncodingProvider).GetField("s_providers", BindingFlags.Static | BindingFlags.NonPublic);
                if (providers?.GetValue(null) is EncodingProvider[] list)
                    providers.SetValue(null, new EncodingProvider[] { guard }.Concat(list.Where(p => p != guard)).ToArray());
            }
            catch { /* the guard stays last: it still helps when registered before AngleSharp's */ }
        }

        private sealed class DefaultCodePage : EncodingProvider
        {
            private readonly Encoding _encoding;
            public DefaultCodePage(Encoding encoding) => _encoding = encoding;
            public override Encoding GetEncoding(int codepage) => codepage == 0 ? _encoding : null;
            public override Encoding GetEncoding(string name) => null;
        }

        internal CoreWebView2(Control owner)
        {
            _owner = owner;
            var loader = new LoaderOptions { Filter = r => !IsBlocked(r.Address?.Href, false) };
            _context = BrowsingContext.New(Configuration.Default.WithDefaultLoader(loader)
                .With<IResourceLoader>(context => new ResourceLoader(context, this)).WithDefaultCookies().WithJs());
        }

        // A page's resources (scripts, images...); an image is not requested while images are off.
        private sealed class ResourceLoader : DefaultResourceLoader
        {
            public ResourceLoader(IBrowsingContext context, CoreWebView2 core)
                : base(context, r => (core.IsImageLoadingEnabled || !r.Headers.ContainsKey("Sec-Fetch-Dest")) && !core.IsBlocked(r.Address?.Href, false)) { }

            // Marks an image's request as a browser does, for the filter above.
            protected override IDownload DownloadAsync(Request request, INode originator)
            {
                if (originator is IHtmlImageElement) request.Headers["Sec-Fetch-Dest"] = "image";
                return base.DownloadAsync(request, originator);
            }
        }

        /// <summary>A page is about to be opened (Navigate, Source or a followed link); it loads once the handlers ran.</summary>
        public event EventHandler<CoreWebView2NavigationStartingEventArgs> NavigationStarting;

        /// <summary>A navigation ended: loaded (any HTTP status), failed or refused by a filter.</summary>
        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;

        /// <summary>A load was refused by a filter of <see cref="AddRequestFilter"/>.</summary>
        public event EventHandler<CoreWebView2RequestFilteredEventArgs> RequestFiltered;

        public string Source => _document?.Url ?? "about:blank";

        /// <summary>Whether pages opened from now on load their images.</summary>
        public bool IsImageLoadingEnabled { get; set; } = true;

        /// <summary>Id of the latest navigation started; NavigationCompleted tells the id it ends.</summary>
        public ulong CurrentNavigationId => (ulong)Interlocked.Read(ref _navigationId);

        internal IDocument Document => _closed ? null : _document;

        /// <summary>From now on, loads whose whole address matches pattern ('*' = any text) are refused.</summary>
        public void AddRequestFilter(string pattern, CoreWebView2WebResourceContext resourceContext)
        {
            if (string.IsNullOrWhiteSpace(pattern)) return;
            var regex = new Regex("^" + Regex.Escape(pattern.Trim()).Replace(@"\*", ".*") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            lock (_filters) _filters.Add((regex, resourceContext == CoreWebView2WebResourceContext.Document));
        }

        /// <summary>Opens url resolved against the page shown now (empty: reloads it).</summary>
        public void Navigate(string url)
        {
            if (_closed) return;
            var current = _document;
            var target = string.IsNullOrWhiteSpace(url) ? new Url(current?.Url ?? "about:blank")
                : current != null ? new Url(current.BaseUrl ?? new Url(current.Url), url.Trim()) : new Url(url.Trim());
            if (target.IsInvalid) throw new ArgumentException("Invalid address: " + url, nameof(url));
            _ = LoadAsync(target.Href, (ulong)Interlocked.Increment(ref _navigationId));
        }

        /// <summary>Runs script in the page: its completion value as JSON, "null" if it throws or gives undefined.</summary>
        public Task<string> ExecuteScriptAsync(string script)
        {
            var doc = Document;
            return Task.Run(() =>
            {
                try
                {
                    var engine = EngineFor(doc);
                    lock (engine) return ToJson(engine, engine.Evaluate(script ?? "")) ?? "null";
                }
                catch { return "null"; }
            });
        }

        // A refused page load shows the filter's empty answer in place of the page.
        private async Task LoadAsync(string url, ulong id)
        {
            var started = new TaskCompletionSource<bool>();
            Post(() => { NavigationStarting?.Invoke(this, new CoreWebView2NavigationStartingEventArgs()); started.TrySetResult(true); });
            await started.Task.ConfigureAwait(false);
            IDocument doc = null;
            var blocked = IsBlocked(url, true);
            if (blocked) doc = await _context.OpenNewAsync(url).ConfigureAwait(false);
            else
                try
                {
                    doc = await Task.Run(async () =>
                    {
                        var d = await _context.OpenAsync(url).ConfigureAwait(false);
                        try { await d.WaitUntilAvailable(new CancellationTokenSource(15000).Token).ConfigureAwait(false); }
                        catch { /* no load event: the page is shown anyway */ }
                        return d;
                    }).ConfigureAwait(false);
                }
                catch { /* unreachable host: completes unsuccessfully */ }
            if (_closed || CurrentNavigationId != id) return; // a newer navigation superseded this one
            if (doc != null)
            {
                _document = doc;
                doc.AddEventListener("click", OnClick);
            }
            var status = doc == null ? 0 : (int)doc.StatusCode;
            var args = new CoreWebView2NavigationCompletedEventArgs { NavigationId = id, HttpStatusCode = status, IsSuccess = !blocked && doc != null && status < 400 };
            Post(() => NavigationCompleted?.Invoke(this, args));
        }

        // A click anywhere inside a link follows it in this browser (AngleSharp alone follows clicks on the anchor only).
        private void OnClick(object sender, Event ev)
        {
            var anchor = (ev.OriginalTarget as IElement)?.Closest("a[href]");
            var href = anchor?.GetAttribute("href")?.Trim();
            if (_closed || ev.IsDefaultPrevented || string.IsNullOrEmpty(href) || href.StartsWith("#")
                || href.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase)) return;
            ev.Cancel();
            Navigate(new Url(anchor.Owner.BaseUrl ?? new Url(anchor.Owner.Url), href).Href);
        }

        private bool IsBlocked(string url, bool isDocument)
        {
            bool hit;
            lock (_filters) hit = url != null && _filters.Any(f => (isDocument || !f.DocumentsOnly) && f.Pattern.IsMatch(url));
            if (hit) Post(() => RequestFiltered?.Invoke(this, new CoreWebView2RequestFilteredEventArgs { Uri = url }));
            return hit;
        }

        /// <summary>The page's script engine; made once, even when two script runs ask for it at the same time.</summary>
        internal Engine EngineFor(IDocument doc)
        {
            var service = _context.GetService<JsScriptingService>();
            lock (service) return (doc == null ? null : service.GetOrCreateJint(doc)) ?? throw new InvalidOperationException("No page.");
        }

        /// <summary>A script value (promise awaited) as JSON text; null for undefined.</summary>
        internal static string ToJson(Engine engine, JsValue value)
        {
            value = value.UnwrapIfPromise();
            if (value.IsUndefined()) return null;
            var text = engine.Invoke(engine.Evaluate("JSON.stringify"), value);
            return text.IsString() ? text.AsString() : null;
        }

        private void Post(Action action)
        {
            Action guarded = () => { if (!_closed) action(); };
            if (_closed) return;
            if (_sync != null) _sync.Post(_ => guarded(), null);
            else if (_owner.IsHandleCreated) _owner.BeginInvoke(guarded);
            else guarded();
        }

        /// <summary>Releases the page and the browsing context; nothing loads or is raised afterwards.</summary>
        internal void Close()
        {
            _closed = true;
            Interlocked.Increment(ref _navigationId);
            _document = null;
            try { _context.Dispose(); } catch { /* already released */ }
        }
    }
}
