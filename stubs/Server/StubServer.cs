// Stand-in for the tool's server and the listings site: an HttpListener on 127.0.0.1 that answers the
// "save to" list routes from the stored lists and serves the listings site from a folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Server
{
    public class StubServer : IDisposable
    {
        public const string BasePath = "/api/settings/ugandapropertycentrecom";
        static readonly Dictionary<string, string> Types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            [".html"] = "text/html; charset=utf-8", [".htm"] = "text/html; charset=utf-8", [".css"] = "text/css",
            [".js"] = "application/javascript", [".json"] = "application/json", [".txt"] = "text/plain; charset=utf-8",
            [".png"] = "image/png", [".jpg"] = "image/jpeg", [".jpeg"] = "image/jpeg", [".gif"] = "image/gif", [".svg"] = "image/svg+xml",
        };

        readonly HttpListener _listener = new HttpListener();
        Thread _thread;
        public int Port { get; }
        public string SiteFolder { get; }
        public CategoryStore Store { get; }
        /// <summary>The window's UrlUtama for this server.</summary>
        public string BaseUrl => $"http://127.0.0.1:{Port}{BasePath}";

        public StubServer(int port = 5080, string siteFolder = null, string dataFile = null)
        {
            Port = port;
            SiteFolder = Path.GetFullPath(string.IsNullOrEmpty(siteFolder) ? DefaultSiteFolder() : siteFolder);
            Store = new CategoryStore(!string.IsNullOrEmpty(dataFile) ? dataFile : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lists.json"));
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        /// <summary>The "site" folder next to the exe, else the nearest site / stubs/Server/site folder above it,
        /// else the site folder of the project this was built from.</summary>
        public static string DefaultSiteFolder()
        {
            var baseDir = AppDomain.CurrentDomain.BaseDirectory;
            for (var d = new DirectoryInfo(baseDir); d != null; d = d.Parent)
                foreach (var c in new[] { Path.Combine(d.FullName, "site"), Path.Combine(d.FullName, "stubs", "Server", "site") })
                    if (Directory.Exists(c)) return c;
            var built = Path.Combine(Path.GetDirectoryName(ThisFile()) ?? "", "site");
            return Directory.Exists(built) ? built : Path.Combine(baseDir, "site");
        }

        static string ThisFile([System.Runtime.CompilerServices.CallerFilePath] string f = "") => f;

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(Loop) { IsBackground = true, Name = "StubServer" };
            _thread.Start();
        }

        public void Dispose()
        {
            try { if (_listener.IsListening) _listener.Stop(); _listener.Close(); } catch (ObjectDisposedException) { }
        }

        void Loop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = _listener.GetContext(); }
                catch (Exception) { if (_listener.IsListening) continue; return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            try { Route(ctx); }
            catch (Exception ex)
            {
                try { Json(ctx, 500, new JObject { ["status"] = "-1", ["Message"] = "server error: " + ex.Message }); } catch { }
            }
            finally { try { ctx.Response.Close(); } catch { } }
        }

        void Route(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            var path = req.Url.AbsolutePath;
            bool underBase = path.Equals(BasePath, StringComparison.OrdinalIgnoreCase) || path.StartsWith(BasePath + "/", StringComparison.OrdinalIgnoreCase);
            var rest = underBase ? path.Substring(BasePath.Length) : null;
            if (req.HttpMethod == "POST")
            {
                var route = underBase ? rest.TrimEnd('/').ToLowerInvariant() : null;
                var form = ParseForm(ReadBody(req));
                if (route == "/categories/list") { CategoriesList(ctx, form); return; }
                if (route == "/categories") { Categories(ctx, form); return; }
                if (route == "/save-category") { SaveCategory(ctx, form); return; }
                Json(ctx, 404, Error("no such route: POST " + path));
                return;
            }
            if (req.HttpMethod != "GET" && req.HttpMethod != "HEAD") { Json(ctx, 405, Error("method not allowed: " + req.HttpMethod)); return; }
            if (!underBase) { NotFound(ctx, path); return; }
            ServeFile(ctx, Uri.UnescapeDataString(rest), path);
        }

        // POST {base}/categories/list  query={"app":..,"v":..,"deleted":"0","categorytype":<int>}
        void CategoriesList(HttpListenerContext ctx, Dictionary<string, string> form)
        {
            if (!form.TryGetValue("query", out var q) || string.IsNullOrWhiteSpace(q)) { Json(ctx, 400, Error("the form field 'query' is missing")); return; }
            JObject query;
            try { query = JObject.Parse(q); }
            catch (Exception ex) { Json(ctx, 400, Error("the query is not a JSON object: " + ex.Message)); return; }
            var ct = query["categorytype"];
            if (ct == null || ct.Type == JTokenType.Null) { Json(ctx, 400, Error("the query has no categorytype")); return; }
            if (!int.TryParse(ct.ToString(), out var type)) { Json(ctx, 400, Error("categorytype is not a number: " + ct)); return; }
            Json(ctx, 200, new JObject { ["status"] = "1", ["Message"] = "", ["Data"] = Items(Store.List(type)) });
        }

        // POST {base}/categories  [query={"app":..,"v":..,"categorytype":"<int>"}]  -> bare array
        void Categories(HttpListenerContext ctx, Dictionary<string, string> form)
        {
            int? type = null;
            if (form.TryGetValue("query", out var q) && !string.IsNullOrWhiteSpace(q))
            {
                JObject query;
                try { query = JObject.Parse(q); }
                catch (Exception ex) { Json(ctx, 400, Error("the query is not a JSON object: " + ex.Message)); return; }
                var ct = query["categorytype"];
                if (ct != null && ct.Type != JTokenType.Null && ct.ToString() != "")
                {
                    if (!int.TryParse(ct.ToString(), out var t)) { Json(ctx, 400, Error("categorytype is not a number: " + ct)); return; }
                    type = t;
                }
            }
            Json(ctx, 200, Items(Store.List(type)));
        }

        // POST {base}/save-category  p=createOrUpdateCategory&category_id=..&account_id=..&Category=..&CategoryType=..
        void SaveCategory(HttpListenerContext ctx, Dictionary<string, string> form)
        {
            string Get(string k) => form.TryGetValue(k, out var v) ? v.Trim() : "";
            if (Get("p") != "" && Get("p") != "createOrUpdateCategory") { Json(ctx, 400, Error("unsupported p: " + Get("p"))); return; }
            var idText = Get("category_id");
            if (!int.TryParse(idText == "" ? "0" : idText, out var id) || id < 0) { Json(ctx, 400, Error("category_id is not a list id: " + idText)); return; }
            var name = Get("Category");
            if (name == "") { Json(ctx, 400, Error("the list name (Category) is missing")); return; }
            if (!int.TryParse(Get("CategoryType"), out var type)) { Json(ctx, 400, Error("CategoryType is not a number: " + Get("CategoryType"))); return; }
            var item = Store.Save(id, name, type, Get("account_id"));
            if (item == null) { Json(ctx, 404, Error("no list with category_id " + id)); return; }
            Json(ctx, 200, new JObject { ["status"] = "1", ["Message"] = "", ["Data"] = JObject.FromObject(item) });
        }

        void ServeFile(HttpListenerContext ctx, string rest, string urlPath)
        {
            var rel = rest.Replace('\\', '/').Trim('/');
            var full = Path.GetFullPath(Path.Combine(SiteFolder, rel.Replace('/', Path.DirectorySeparatorChar)));
            var root = SiteFolder.TrimEnd(Path.DirectorySeparatorChar);
            if (full != root && !full.StartsWith(root + Path.DirectorySeparatorChar)) { NotFound(ctx, urlPath); return; }
            if (Directory.Exists(full))
            {
                if (!urlPath.EndsWith("/"))
                {   // so relative links (e.g. "page-2/") resolve inside the folder
                    ctx.Response.StatusCode = 301;
                    ctx.Response.RedirectLocation = urlPath + "/" + ctx.Request.Url.Query;
                    return;
                }
                full = Path.Combine(full, "index.html");
            }
            if (!File.Exists(full)) { NotFound(ctx, urlPath); return; }
            Types.TryGetValue(Path.GetExtension(full), out var type);
            Send(ctx, 200, type ?? "application/octet-stream", File.ReadAllBytes(full));
        }

        void NotFound(HttpListenerContext ctx, string path)
        {
            var p = WebUtility.HtmlEncode(path);
            Send(ctx, 404, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(
                $"<!DOCTYPE html>\n<html><head><title>404 Not Found</title></head><body><h1>Not Found</h1><p>{p} was not found on this server.</p></body></html>\n"));
        }

        static JArray Items(IEnumerable<CategoryItem> items) => JArray.FromObject(items);

        static JObject Error(string message) => new JObject { ["status"] = "-1", ["Message"] = message };

        static void Json(HttpListenerContext ctx, int status, JToken body) =>
            Send(ctx, status, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(body.ToString(Formatting.None)));

        static void Send(HttpListenerContext ctx, int status, string contentType, byte[] body)
        {
            var r = ctx.Response;
            r.StatusCode = status;
            r.ContentType = contentType;
            r.ContentLength64 = body.Length;
            if (ctx.Request.HttpMethod != "HEAD") r.OutputStream.Write(body, 0, body.Length);
        }

        static string ReadBody(HttpListenerRequest req)
        {
            if (!req.HasEntityBody) return "";
            using (var sr = new StreamReader(req.InputStream, Encoding.UTF8)) return sr.ReadToEnd();
        }

        /// <summary>Lenient form parsing: the sender does not url-encode its values, so split on '&amp;' and the first '='.</summary>
        public static Dictionary<string, string> ParseForm(string body)
        {
            var form = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var pair in (body ?? "").Split('&'))
            {
                if (pair.Length == 0) continue;
                int eq = pair.IndexOf('=');
                var key = Decode(eq < 0 ? pair : pair.Substring(0, eq));
                if (!form.ContainsKey(key)) form[key] = eq < 0 ? "" : Decode(pair.Substring(eq + 1));
            }
            return form;
        }

        static string Decode(string s)
        {
            try { return HttpUtility.UrlDecode(s, Encoding.UTF8); } catch { return s; }
        }
    }
}
