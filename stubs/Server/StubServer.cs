// Stand-in for the tool's server and the listings site: an HttpListener on 127.0.0.1 that answers the
// "save to" list routes from the stored lists and serves the listings site from a folder.
using System;
using System.Collections.Generic;
using System.IO;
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

        readonly HttpListener _listener = new HttpListener();
        public int Port { get; }
        public string SiteFolder { get; }
        public CategoryStore Store { get; }
        /// <summary>The window's UrlUtama for this server.</summary>
        public string BaseUrl => $"http://127.0.0.1:{Port}{BasePath}";

        public StubServer(int port, string siteFolder, string dataFile)
        {
            Port = port;
            SiteFolder = Path.GetFullPath(siteFolder);
            Store = new CategoryStore(dataFile);
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Loop) { IsBackground = true, Name = "StubServer" }.Start();
        }

        public void Dispose()
        {
            _listener.Stop();
            _listener.Close();
        }

        void Loop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = _listener.GetContext(); }
                catch (Exception) { continue; }
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            try { Route(ctx); }
            catch (Exception ex) { Json(ctx, 500, Error("server error: " + ex.Message)); }
            finally { ctx.Response.Close(); }
        }

        void Route(HttpListenerContext ctx)
        {
            var path = ctx.Request.Url.AbsolutePath;
            var rest = path.StartsWith(BasePath + "/", StringComparison.OrdinalIgnoreCase) ? path.Substring(BasePath.Length) : null;
            if (ctx.Request.HttpMethod == "POST")
            {
                string body;
                using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                var form = ParseForm(body);
                switch (rest?.TrimEnd('/'))
                {
                    case "/categories/list": CategoriesList(ctx, form); return;
                    case "/categories": Json(ctx, 200, JArray.FromObject(Store.List(CategoryType(form)))); return;
                    case "/save-category": SaveCategory(ctx, form); return;
                    default: Json(ctx, 404, Error("no such route: POST " + path)); return;
                }
            }
            var file = rest == null ? null : Path.Combine(SiteFolder, Uri.UnescapeDataString(rest).Trim('/'));
            if (file != null && Directory.Exists(file)) file = Path.Combine(file, "index.html");
            if (file != null && File.Exists(file)) Send(ctx, 200, "text/html; charset=utf-8", File.ReadAllBytes(file));
            else Send(ctx, 404, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(
                $"<html><head><title>404 Not Found</title></head><body><h1>Not Found</h1><p>{WebUtility.HtmlEncode(path)} was not found on this server.</p></body></html>"));
        }

        /// <summary>The categorytype of the form's JSON query; null when none is given.</summary>
        static int? CategoryType(Dictionary<string, string> form)
        {
            if (!form.TryGetValue("query", out var q) || string.IsNullOrWhiteSpace(q)) return null;
            var type = JObject.Parse(q)["categorytype"];
            return type == null || type.ToString() == "" ? (int?)null : int.Parse(type.ToString());
        }

        // POST {base}/categories/list  query={"app":..,"v":..,"deleted":"0","categorytype":<int>}
        void CategoriesList(HttpListenerContext ctx, Dictionary<string, string> form)
        {
            int? type;
            try { type = CategoryType(form); }
            catch (Exception ex) { Json(ctx, 400, Error("bad query: " + ex.Message)); return; }
            if (type == null) { Json(ctx, 400, Error("the query has no categorytype")); return; }
            Json(ctx, 200, new JObject { ["status"] = "1", ["Message"] = "", ["Data"] = JArray.FromObject(Store.List(type)) });
        }

        // POST {base}/save-category  p=createOrUpdateCategory&category_id=..&account_id=..&Category=..&CategoryType=..
        void SaveCategory(HttpListenerContext ctx, Dictionary<string, string> form)
        {
            string Get(string key) => form.TryGetValue(key, out var v) ? v.Trim() : "";
            if (!int.TryParse(Get("category_id"), out var id) || !int.TryParse(Get("CategoryType"), out var type) || Get("Category") == "")
            {
                Json(ctx, 400, Error("category_id, Category and CategoryType are needed"));
                return;
            }
            var item = Store.Save(id, Get("Category"), type, Get("account_id"));
            if (item == null) Json(ctx, 404, Error("no list with category_id " + id));
            else Json(ctx, 200, new JObject { ["status"] = "1", ["Message"] = "", ["Data"] = JObject.FromObject(item) });
        }

        static JObject Error(string message) => new JObject { ["status"] = "-1", ["Message"] = message };

        static void Json(HttpListenerContext ctx, int status, JToken body) =>
            Send(ctx, status, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(body.ToString(Formatting.None)));

        static void Send(HttpListenerContext ctx, int status, string contentType, byte[] body)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = contentType;
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
        }

        /// <summary>The sender does not url-encode its values: split on '&amp;' and the first '=', then decode.</summary>
        public static Dictionary<string, string> ParseForm(string body)
        {
            var form = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var pair in body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                var key = HttpUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                if (!form.ContainsKey(key)) form[key] = eq < 0 ? "" : HttpUtility.UrlDecode(pair.Substring(eq + 1));
            }
            return form;
        }
    }
}
