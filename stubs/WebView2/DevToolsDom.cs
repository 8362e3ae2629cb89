// Stand-in for WebView2.DevTools.Dom, written from this project's callers; queries the page the AngleSharp-based
// CoreWebView2 stand-in shows now, and runs element scripts in that page's Jint engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using AngleSharp.Dom;
using Jint.Native;
using Jint.Native.Function;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;

namespace WebView2.DevTools.Dom
{
    public static class DevToolsContextExtensions
    {
        public static Task<WebView2DevToolsContext> CreateDevToolsContextAsync(this CoreWebView2 core) =>
            Task.FromResult(new WebView2DevToolsContext(core ?? throw new ArgumentNullException(nameof(core))));
    }

    /// <summary>Queries on the page the browser shows now; an invalid selector or XPath throws.</summary>
    public class WebView2DevToolsContext
    {
        private readonly CoreWebView2 _core;
        private bool _disposed;

        internal WebView2DevToolsContext(CoreWebView2 core) => _core = core;

        private IDocument Page => _disposed ? throw new ObjectDisposedException(nameof(WebView2DevToolsContext)) : _core.Document;

        public Task<HtmlElement> QuerySelectorAsync(string css) => Run(() => HtmlElement.Wrap(_core, Page?.QuerySelector(css)));

        public Task<HtmlElement[]> QuerySelectorAllAsync(string css) => Run(() => Wrap(Page?.QuerySelectorAll(css)));

        /// <summary>Elements the XPath selects (for a text or attribute node, its element).</summary>
        public Task<HtmlElement[]> XPathAsync(string xpath) => Run(() => Wrap(XPath(Page, xpath)));

        public Task DisposeAsync()
        {
            _disposed = true;
            return Task.CompletedTask;
        }

        private HtmlElement[] Wrap(IEnumerable<IElement> elements) => elements?.Select(e => HtmlElement.Wrap(_core, e)).ToArray() ?? new HtmlElement[0];

        internal static Task<T> Run<T>(Func<T> func)
        {
            try { return Task.FromResult(func()); }
            catch (Exception ex) { return Task.FromException<T>(ex); }
        }

        // Copies the DOM into an XmlDocument, keeping each XmlElement's AngleSharp element, and maps the result back.
        private static List<IElement> XPath(IDocument page, string xpath)
        {
            var xml = new XmlDocument();
            var map = new Dictionary<XmlNode, IElement>();
            if (page?.DocumentElement != null) xml.AppendChild(Copy(xml, page.DocumentElement, map));
            return xml.SelectNodes(xpath).Cast<XmlNode>()
                .Select(n => n is XmlAttribute a ? a.OwnerElement : n is XmlElement ? n : n.ParentNode)
                .Where(n => n != null && map.ContainsKey(n)).Select(n => map[n]).Distinct().ToList();
        }

        private static XmlElement Copy(XmlDocument xml, IElement element, Dictionary<XmlNode, IElement> map)
        {
            XmlElement copy;
            try { copy = xml.CreateElement(element.LocalName); } catch (XmlException) { copy = xml.CreateElement("unknown"); }
            map[copy] = element;
            foreach (var attr in element.Attributes.Where(a => a.Name != "xmlns" && !a.Name.Contains(":")))
                try { copy.SetAttribute(attr.Name, attr.Value); } catch (XmlException) { /* not an XML name */ }
            foreach (var child in element.ChildNodes)
                if (child is IElement e) copy.AppendChild(Copy(xml, e, map));
                else if (child is IText t) copy.AppendChild(xml.CreateTextNode(t.Data));
            return copy;
        }
    }

    public class HtmlElement
    {
        private readonly CoreWebView2 _core;
        private readonly IElement _element;

        private HtmlElement(CoreWebView2 core, IElement element) { _core = core; _element = element; }

        internal static HtmlElement Wrap(CoreWebView2 core, IElement element) => element == null ? null : new HtmlElement(core, element);

        /// <summary>
        /// Does nothing in this stub, unlike WebView2.DevTools.Dom, which scrolls the element into
        /// view in the browser.
        /// </summary>
        public Task ScrollIntoViewIfNeededAsync() => Task.CompletedTask;

        public Task<string> GetOuterHtmlAsync() => Task.FromResult(_element.OuterHtml);

        public Task<string> GetTextContentAsync() => Task.FromResult(_element.TextContent);

        public Task<HtmlElement> QuerySelectorAsync(string css) => WebView2DevToolsContext.Run(() => Wrap(_core, _element.QuerySelector(css)));

        /// <summary>Calls the JS function expression with this element, then args; the result converted to T via JSON.</summary>
        public Task<T> EvaluateFunctionAsync<T>(string script, params object[] args) => Task.Run(() =>
        {
            var json = Call(script, args, true);
            return json == null ? default(T) : JsonConvert.DeserializeObject<T>(json);
        });

        public Task EvaluateFunctionAsync(string script, params object[] args) => Task.Run(() => { Call(script, args, false); });

        private string Call(string script, object[] args, bool wantResult)
        {
            var doc = _element.Owner;
            var engine = _core.EngineFor(doc);
            lock (engine)
            {
                var function = engine.Evaluate("(" + script + "\n)") as Function ?? throw new ArgumentException("Not a JavaScript function: " + script);
                var values = new List<object> { ToJs(engine, doc, _element) };
                values.AddRange((args ?? new object[0]).Select(a => a is HtmlElement h ? ToJs(engine, doc, h._element) : JsValue.FromObject(engine, a)));
                var result = engine.Invoke(function, values.ToArray());
                return wantResult ? CoreWebView2.ToJson(engine, result) : null;
            }
        }

        // The page's own script object for the element, reached from the root element by the element's path.
        private static JsValue ToJs(Jint.Engine engine, IDocument doc, IElement element)
        {
            var path = new List<int>();
            for (var e = element; e != doc.DocumentElement; e = e.ParentElement)
                path.Insert(0, e?.ParentElement?.Children.Index(e) ?? throw new InvalidOperationException("The element is no longer in its page."));
            return engine.Evaluate("(function (p) { var n = document.documentElement; for (var i = 0; i < p.length; i++) { n = n.firstElementChild; " +
                                   "for (var k = 0; k < p[i]; k++) n = n.nextElementSibling; } return n; })([" + string.Join(",", path) + "])");
        }
    }
}
