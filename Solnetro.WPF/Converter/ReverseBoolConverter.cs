/*
 * Negates a bool in both directions, so it works in a two-way binding. Null or non-bool input
 * gives false either way.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Solnetro.WPF.Converter
{
    [ValueConversion(typeof(bool), typeof(bool))]
    public class ReverseBoolConverter : IValueConverter
    {
        #region IValueConverter
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool ? !((bool)value)
                                 : false;
        }

        /// <summary>
        /// Negation undoes itself, so ConvertBack repeats Convert exactly.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool ? !((bool)value)
                                 : false;
        }
        #endregion
    }
}
