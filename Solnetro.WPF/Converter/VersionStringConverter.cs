/*
 * Formats a System.Version with a small pattern language in the parameter. %M, %m, %b and %r stand
 * for Major, Minor, Build and Revision, %% for a literal percent, and a pattern of exactly "%V"
 * picks the shortest form that keeps every non-zero trailing part. CharReader walks the pattern
 * one character at a time, and Convert appends literal text and field values to a StringBuilder.
 * ConvertBack parses with Version.TryParse. VersionEx exposes the formatter as an extension
 * method.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Data;

namespace Solnetro.WPF.Converter
{
    [ValueConversion(typeof(Version), typeof(string))]
    public class VersionStringConverter : IValueConverter
    {
        /// <summary>
        /// Forward-only cursor over the pattern. It returns '\0' past the end, which the loop
        /// treats as end of input.
        /// </summary>
        private class CharReader
        {
            private readonly string _s;
            /// <summary>
            /// Starts at -1 because NextChar increments before reading, so the first call reads
            /// index 0.
            /// </summary>
            private int _p = -1;

            public CharReader(string s) { _s = s; }

            public char NextChar() => ++_p < _s.Length ? _s[_p] : '\0';
        }


        #region IValueConverter methods
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Version v = value as Version;
            StringBuilder r = new StringBuilder();

            // Null or any non-Version value gives an empty string.
            if (v != null)
            {
                string fmt = parameter as string;

                // Without a string parameter the result is Version's own ToString, which leaves
                // out undefined parts.
                if (fmt == null)
                {
                    return v.ToString();
                } /// if non valid parameter

                if (fmt == "%V")
                {
                    // The "best" Version format according to the content.

                    if (v.Revision > 0)
                    {
                        fmt = "%M.%m.%b.%r";
                    } /// if Revision is used
                    else if (v.Build > 0)
                    {
                        fmt = "%M.%m.%b";
                    } /// if Revision isn't used, but Build
                    else if (v.Minor > 0)
                    {
                        fmt = "%M.%m";
                    } /// if Revision and Build isn't used, but Minor
                    else
                    {
                        fmt = "%M";
                    } /// minimal formatting
                } /// if General Version Format

                CharReader s = new CharReader(fmt);

                for (; ; )
                {
                    char ch = s.NextChar();

                    if (ch == '\0')
                    {
                        break;
                    } /// if EOS

                    if (ch == '%')
                    {
                        char ch2 = s.NextChar();

                        // A lone '%' at the end is copied as it stands.
                        if (ch2 == '\0')
                        {
                            r.Append(ch);

                            break;
                        } /// if EOS

                        switch (ch2)
                        {
                            case 'M':
                                r.Append(v.Major);
                                break;

                            case 'm':
                                r.Append(v.Minor);
                                break;

                            case 'b':
                                // An undefined Build or Revision is -1, so "%b" prints "-1" for a
                                // version built from "1.2".
                                r.Append(v.Build);
                                break;

                            case 'r':
                                r.Append(v.Revision);
                                break;

                            // "%%" writes one percent sign.
                            case '%':
                                r.Append(ch);
                                break;

                            // An unknown specifier is kept as it stands, so "%x" stays "%x".
                            default:
                                r.Append(ch);
                                r.Append(ch2);
                                break;
                        } /// switch
                    } /// if formater
                    else
                    {
                        r.Append(ch);
                    } /// if normal char
                } /// for s
            } /// if valid value type

            return r.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Empty or unparseable text gives null; Version.TryParse needs two to four parts, so
            // "1" alone also gives null.
            return value is string s && !string.IsNullOrEmpty(s) && Version.TryParse(s, out Version v) ? v
                                                                                                       : null;
        }
        #endregion
    }
    public static class VersionEx
    {
        /// <summary>
        /// One shared converter serves every call; Convert keeps all its working state in locals.
        /// </summary>
        private static readonly VersionStringConverter _vsc = new VersionStringConverter();

        /// <summary>
        /// A call such as v.ToString("%M.%m") binds here, because Version's own overload takes an
        /// int field count.
        /// </summary>
        public static string ToString(this Version v, string format)
            => (string)_vsc.Convert(v, typeof(string), format, CultureInfo.CurrentCulture);

        /// <summary>
        /// Converts the .net Version to a ulong. A Build or Revision left out (-1) counts as 0.
        /// </summary>
        /// <param name="v">Version to convert.</param>
        /// <returns>ulong representation of version.</returns>
        public static ulong ToULong(this Version v) => ((ulong)v.Major    & 0xFFFFUL) << 48
                                                     | ((ulong)v.Minor    & 0xFFFFUL) << 32
                                                     | ((ulong)Math.Max(v.Build, 0)    & 0xFFFFUL) << 16
                                                     | ((ulong)Math.Max(v.Revision, 0) & 0xFFFFUL);
    }
}
