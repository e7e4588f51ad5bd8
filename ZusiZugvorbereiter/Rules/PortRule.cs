/*
 * Checks a port given as a string or an int. Parsed numbers below 1 or above 65535 fail with the
 * same message; strings that do not parse and values of other types pass.
 */
using System.Globalization;
using System.Windows.Controls;

namespace ZusiZugvorbereiter.Rules
{
  public class PortRule : ValidationRule
  {
    public override ValidationResult Validate(object value, CultureInfo cultureInfo)
    {
      // A leading sign is allowed, so "-5" parses and then fails the range check.
      if (value is string s && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int n))
      {
        if (n < 1) return new ValidationResult(false, Properties.Resources.errorPortOutOfRange);
        if (n > 65535) return new ValidationResult(false, Properties.Resources.errorPortOutOfRange);
      }
      if (value is int i)
      {
        if (i < 1) return new ValidationResult(false, Properties.Resources.errorPortOutOfRange);
        if (i > 65535) return new ValidationResult(false, Properties.Resources.errorPortOutOfRange);
      }
      return new ValidationResult(true, string.Empty);
    }
  }
}
