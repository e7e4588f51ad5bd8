/*
 * Binds an enum value to a bool, in the manner of a radio button. Convert reports whether the
 * bound value equals the enum member named by the string parameter. ConvertBack writes that member
 * to the source when the bool is true. A missing parameter or an undefined value gives
 * DependencyProperty.UnsetValue, so the binding falls back to its default.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Solnetro.WPF.Converter
{
    [ValueConversion(typeof(Enum), typeof(bool))]
    public class EnumToBoolConverter : IValueConverter
    {
        #region IValueConverter
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string paramString = parameter as string;

            if (paramString == null)
                return DependencyProperty.UnsetValue;

            // A value that is no declared member, such as a combination of flags, is not compared
            // and gives UnsetValue.
            if (!Enum.IsDefined(value.GetType(), value))
                return DependencyProperty.UnsetValue;

            // Enum.Parse is case-sensitive here and throws when the parameter names no member of
            // the value's enum type.
            object paramValue = Enum.Parse(value.GetType(), paramString);

            return paramValue.Equals(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null and non-bool input both give UnsetValue, so the source is left unchanged.
            if (!(value is bool))
            {
                return DependencyProperty.UnsetValue;
            }

            string paramString = parameter as string;

            if (paramString == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // Only a checked option writes its enum value back; an unchecked one leaves the source
            // as the newly checked option set it.
            return (bool)value ? Enum.Parse(targetType, paramString) : Binding.DoNothing;
        }
        #endregion
    }
}
