using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Obsalin
{
    public static class StringHelper
    {
        public static bool IsNumber(string value)
        {
            return Regex.IsMatch(value ?? "", @"^-?\d+$");
        }

        /// <summary>The text between the first start and the following end; "" when either is missing.</summary>
        public static string GetBetween(string value, string start, string end)
        {
            if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(start) || string.IsNullOrEmpty(end)) return "";
            int i = value.IndexOf(start, StringComparison.Ordinal);
            if (i < 0) return "";
            i += start.Length;
            int j = value.IndexOf(end, i, StringComparison.Ordinal);
            return j < 0 ? "" : value.Substring(i, j - i);
        }

        /// <summary>
        /// Digits only, with the format's country code ("Uganda (+256)") in front when it has one;
        /// "" when initials are given (comma separated) and the national number starts with none of them.
        /// </summary>
        public static string FormatPhone(string phone, string format, string initials)
        {
            string digits = new string((phone ?? "").Where(char.IsDigit).ToArray());
            string code = GetBetween(format, "(+", ")");
            string national = code != "" && digits.StartsWith(code) ? digits.Substring(code.Length) : digits.TrimStart('0');
            var starts = (initials ?? "").Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (starts.Length > 0 && !starts.Any(s => national.StartsWith(s) || digits.StartsWith(s))) return "";
            return code + national;
        }
    }
}
