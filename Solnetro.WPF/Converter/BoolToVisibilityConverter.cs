/*
 * Maps a bool to a Visibility for WPF bindings and back again. The static Convert and ConvertBack
 * hold the rules, and the IValueConverter methods only unbox the values and pass them on.
 * ReverseBoolToVisibilityConverter reuses the same static pair. The parameter must be an actual
 * Visibility value to take effect.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Solnetro.WPF.Converter
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class BoolToVisibilityConverter : IValueConverter
    {
        #region Methods
        /// <summary>
        /// True always gives Visible; false gives the parameter when it is a Visibility (Hidden
        /// gives Hidden), and Collapsed otherwise.
        /// </summary>
        public static Visibility Convert(bool value, object parameter)
                                            => value ? Visibility.Visible
                                                     : parameter is Visibility ? (Visibility)parameter
                                                                               : Visibility.Collapsed;

        public static bool ConvertBack(Visibility value, object parameter)
        {
            if (value == Visibility.Visible)
            {
                return true;
            } /// if Visible

            // A non-Visible value counts as true only when it differs from the parameter: with
            // parameter Hidden, Collapsed gives true and Hidden gives false; with no Visibility
            // parameter the result is false.
            return parameter is Visibility ? value != (Visibility)parameter : false;
        }
        #endregion

        #region IValueConverter
        /// <summary>
        /// Null or any non-bool input gives Collapsed.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is bool ? Convert((bool)value, parameter)
                             : Visibility.Collapsed;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => value is Visibility ? ConvertBack((Visibility)value, parameter)
                                   : false;
        #endregion
    }
}
