/*
 * Works as an inverted BoolToVisibilityConverter. It negates the bool before that converter's
 * static Convert, and negates the result of its static ConvertBack. So false shows the element,
 * and true hides it as Collapsed or as the parameter's Visibility.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Solnetro.WPF.Converter
{
    [ValueConversion(typeof(bool), typeof(System.Windows.Visibility))]
    public class ReverseBoolToVisibilityConverter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is bool ? BoolToVisibilityConverter.Convert(!((bool)value), parameter)
                             : System.Windows.Visibility.Collapsed;

        /// <summary>
        /// Visible turns back into false; a non-Visibility input also gives false.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => value is System.Windows.Visibility ? !BoolToVisibilityConverter.ConvertBack((System.Windows.Visibility)value, parameter)
                                                  : false;
        #endregion
    }
}
