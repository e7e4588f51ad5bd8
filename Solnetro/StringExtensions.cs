namespace Solnetro
{
    public static class StringExtensions
    {
        /// <summary>
        /// The string without a trailing postfix, trimmed; e.g. "Mörfelden Hp" without "Hp" gives "Mörfelden".
        /// Strings without the postfix stay as they are.
        /// </summary>
        public static string StripPostfix(this string s, string postfix) =>
            s.EndsWith(postfix) ? s.Substring(0, s.Length - postfix.Length).TrimEnd() : s;

        /// <summary>
        /// The string without a leading prefix, trimmed; strings without the prefix stay as they are.
        /// </summary>
        public static string StripPrefix(this string s, string prefix) =>
            s.StartsWith(prefix) ? s.Substring(prefix.Length).TrimStart() : s;
    }
}
