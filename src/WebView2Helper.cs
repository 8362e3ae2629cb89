using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    /// <summary>
    /// Element look-ups on the page the browser shows now: XPath when the selector starts with '/', CSS otherwise.
    /// They never throw: no driver, an empty or invalid selector or no match give null (an empty array for
    /// WaitElementsSafe). <c>safe</c> is kept for the callers; the look-ups are always safe.
    /// </summary>
    public static class WebView2Helper
    {
        public static async Task<HtmlElement> FindElementSafe(this WebView2DevToolsContext driver, string selector, bool safe) =>
            (await FindAll(driver, selector, true)).FirstOrDefault();

        /// <summary>Polls every 250 ms until an element matches; null after timeoutMs.</summary>
        public static async Task<HtmlElement> WaitElementSafe(this WebView2DevToolsContext driver, string selector, bool safe, int timeoutMs) =>
            (await WaitAll(driver, selector, true, timeoutMs)).FirstOrDefault();

        /// <summary>Polls every 250 ms until at least one element matches and returns all; an empty array after timeoutMs.</summary>
        public static Task<HtmlElement[]> WaitElementsSafe(this WebView2DevToolsContext driver, string selector, bool safe, int timeoutMs) =>
            WaitAll(driver, selector, false, timeoutMs);

        private static async Task<HtmlElement[]> WaitAll(WebView2DevToolsContext driver, string selector, bool first, int timeoutMs)
        {
            var watch = Stopwatch.StartNew();
            while (true)
            {
                var found = await FindAll(driver, selector, first);
                if (found.Length > 0 || driver == null || watch.ElapsedMilliseconds >= timeoutMs) return found;
                await Task.Delay(250);
            }
        }

        private static async Task<HtmlElement[]> FindAll(WebView2DevToolsContext driver, string selector, bool first)
        {
            if (driver == null || string.IsNullOrWhiteSpace(selector)) return new HtmlElement[0];
            try
            {
                if (selector.TrimStart().StartsWith("/")) return await driver.XPathAsync(selector);
                if (!first) return await driver.QuerySelectorAllAsync(selector);
                var element = await driver.QuerySelectorAsync(selector);
                return element == null ? new HtmlElement[0] : new[] { element };
            }
            catch
            {
                return new HtmlElement[0];
            }
        }
    }
}
