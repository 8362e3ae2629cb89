using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Windows.Forms;

namespace Obsalin
{
    public static class App
    {
        public static string PluginId = "OBS";
        public static string Name = "Obsalin";

        /// <summary>The tool's server, from the Url key of the running program's appSettings.</summary>
        public static string Url = ConfigurationManager.AppSettings["Url"] ?? "http://127.0.0.1:5080/api";
        public static string FolderSettings = "settings";
        public static string UrlLive => new Uri(Url).GetLeftPart(UriPartial.Authority) + "/";

        /// <summary>Where the browser sessions and exports are kept on this machine; ends with a separator.</summary>
        public static string PathSessions =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Obsalin", "Sessions") + Path.DirectorySeparatorChar;

        public static List<Form> TranslateForms = new List<Form>();

        /// <summary>The phone formats the settings offer (PhoneFormats.txt: "Country (+code)" a line).</summary>
        public static string[] PhoneFormats
        {
            get
            {
                using (var stream = typeof(App).Assembly.GetManifestResourceStream("PhoneFormats.txt"))
                using (var reader = new StreamReader(stream))
                    return reader.ReadToEnd().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        public static void Debug(string message, string type)
        {
            System.Diagnostics.Trace.WriteLine($"{type} {message}");
        }
    }
}
