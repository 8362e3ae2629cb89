using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Obsalin
{
    /// <summary>Calls to the tool's server. Safe to call from the WinForms UI thread (nothing waits on a captured context).</summary>
    public static class Http
    {
        static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

        /// <summary>POSTs <paramref name="data"/> as it is as a form body; throws on a transport error.</summary>
        public static async Task SendData(string url, string data)
        {
            await PostAsync(url, data ?? "").ConfigureAwait(false);
        }

        /// <summary>POSTs the public properties of <paramref name="data"/> (none for null) as url-encoded form fields
        /// and returns the answer parsed as JSON (a JObject or JArray), or null for an empty answer.</summary>
        public static dynamic PostResponse(string url, object data)
        {
            var body = Task.Run(() => PostAsync(url, FormBody(data))).GetAwaiter().GetResult();
            if (string.IsNullOrWhiteSpace(body)) return null;
            using (var reader = new JsonTextReader(new StringReader(body)) { DateParseHandling = DateParseHandling.None })
                return JToken.ReadFrom(reader);
        }

        /// <summary>The value as text (compact JSON for a JToken) without line breaks and control characters.</summary>
        public static string FilteringChar(object value)
        {
            var text = value is JToken token ? token.ToString(Formatting.None)
                : Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
            return new string(text.Where(c => !char.IsControl(c)).ToArray());
        }

        static async Task<string> PostAsync(string url, string body)
        {
            using (var content = new StringContent(body, Encoding.UTF8, "application/x-www-form-urlencoded"))
            using (var response = await Client.PostAsync(url, content).ConfigureAwait(false))
                return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
        }

        static string FormBody(object data)
        {
            if (data == null) return "";
            return string.Join("&", data.GetType().GetProperties().Select(p =>
                WebUtility.UrlEncode(p.Name) + "=" + WebUtility.UrlEncode(Convert.ToString(p.GetValue(data), CultureInfo.InvariantCulture))));
        }
    }
}
