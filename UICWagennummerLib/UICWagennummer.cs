using System.Linq;

namespace UICWagennummerLib
{
    /// <summary>
    /// A 12-digit UIC wagon number (with its check digit), shown as "NN NN NNNN NNN-N".
    /// </summary>
    public class UICWagennummer
    {
        /// <summary>
        /// The number's digits; anything else in the given text is left out.
        /// </summary>
        public string Digits { get; }

        public UICWagennummer(string number)
        {
            Digits = new string((number ?? string.Empty).Where(char.IsAsciiDigit).ToArray());
        }

        /// <summary>
        /// "NN NN NNNN NNN-N" for 12 digits; other lengths are shown as they are.
        /// </summary>
        public override string ToString() => Digits.Length == 12
            ? $"{Digits.Substring(0, 2)} {Digits.Substring(2, 2)} {Digits.Substring(4, 4)} {Digits.Substring(8, 3)}-{Digits.Substring(11)}"
            : Digits;
    }
}
