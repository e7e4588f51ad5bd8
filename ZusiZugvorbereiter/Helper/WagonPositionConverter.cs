using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Windows.Data;
using ZusiZugvorbereiter.Data;

namespace ZusiZugvorbereiter.Helper
{
  /// <summary>
  /// The position of a wagon in the train's wagon list, counted from 1.
  /// </summary>
  public class WagonPositionConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
      value is IVehicleInfo wagon ? DataManager.Instance.TrainInfo.Wagons.IndexOf(wagon) + 1 : 0;

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
  }

  /// <summary>
  /// The sum of a row's brake weight slots: a wagon's weight in its brake setting, or a sum row's total.
  /// </summary>
  public class BrakeWeightSumConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
      value is IEnumerable<double> weights ? weights.Sum() : 0d;

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
  }
}
