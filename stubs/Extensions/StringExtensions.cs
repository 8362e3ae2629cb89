// Stand-in for the few Z.ExtensionMethods string helpers this project calls (the package is not served here).
// Written from the callers in src/, not from the library's source.
using System.Linq;

namespace Z.ExtensionMethods
{
    public static class StringExtensions
    {
        /// <summary>The part after the last separator (the whole text when there is none).</summary>
        public static string SplitLast(this string @this, string separator, bool includeSeparator)
        {
            int i = @this.LastIndexOf(separator, System.StringComparison.Ordinal);
            if (i < 0) return @this;
            return includeSeparator ? @this.Substring(i) : @this.Substring(i + separator.Length);
        }

        /// <summary>The part before the first occurrence of value; "" when it does not occur.</summary>
        public static string GetBefore(this string @this, string value)
        {
            int i = @this.IndexOf(value, System.StringComparison.Ordinal);
            return i < 0 ? "" : @this.Substring(0, i);
        }

        /// <summary>The part after the first occurrence of value; "" when it does not occur.</summary>
        public static string GetAfter(this string @this, string value)
        {
            int i = @this.IndexOf(value, System.StringComparison.Ordinal);
            return i < 0 ? "" : @this.Substring(i + value.Length);
        }

        public static string ReplaceByEmpty(this string @this, params string[] values)
        {
            foreach (var value in values.Where(v => !string.IsNullOrEmpty(v)))
                @this = @this.Replace(value, "");
            return @this;
        }

        public static string ReplaceLast(this string @this, string oldValue, string newValue)
        {
            int i = string.IsNullOrEmpty(oldValue) ? -1 : @this.LastIndexOf(oldValue, System.StringComparison.Ordinal);
            return i < 0 ? @this : @this.Remove(i, oldValue.Length).Insert(i, newValue);
        }

        public static string ExtractNumber(this string @this)
        {
            return new string(@this.Where(char.IsDigit).ToArray());
        }
    }
}
