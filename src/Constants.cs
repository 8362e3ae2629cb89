namespace Obsalin
{
    public static class AppColorConfig
    {
        public const string C_INFO = "ℹ️";
    }

    /// <summary>The tool's busy flag.</summary>
    public static class CP
    {
        public static bool Busy;
    }

    /// <summary>The server's paths for the category lists, appended to UrlUtama.</summary>
    public class CB
    {
        public static readonly CB m = new CB();

        public string HOCG = "/categories";
        public string HOCGLC = "/categories/list";
        public string YourSecretKey = "";
    }

    /// <summary>Hidden strings: Decrypt hands its text back unchanged (no decoder is written for them).</summary>
    public static class Encoding64
    {
        public static string Decrypt(string text, string key)
        {
            return text;
        }
    }
}
