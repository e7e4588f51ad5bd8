using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

using ZusiDisplayLib;

using Solnetro.WPF.Extensions;
using ZusiZugvorbereiter.Helper;
using ZusiZugvorbereiter.Dialogs;

using UICWagennummerLib;

using ZusiFahrpultLib;
using ZusiKlassenLib;
using ZusiKlassenLib.Ereignis;
using ZusiKlassenLib.Buchfahrplan;
using ZusiKlassenLib.Fahrschalter;
using Antrieb = ZusiKlassenLib.Fahrschalter.Antrieb;

using zKlassen = ZusiKlassenLib.Fahrzeugdaten.Buch.Klassen;
using static ZusiZugvorbereiter.Fonts.AppFonts_;

namespace ZusiZugvorbereiter.Data;

public class DataManager : DependencyObject
{
  #region Public DependencyProperties
  /// <summary>
  /// Registered with a change callback that does nothing yet.
  /// </summary>
  public static readonly DependencyProperty PaperFormatProperty = DependencyProperty.Register(nameof(PaperFormat), typeof(WagenlistePaperFormat), typeof(DataManager), new PropertyMetadata((d, e) =>
  {
  }));
  public static readonly DependencyProperty TrainInfoProperty = DependencyProperty.Register(nameof(TrainInfo), typeof(TrainInfo), typeof(DataManager), new PropertyMetadata());

  /// <summary>
  /// Papierformat
  /// </summary>
  [Bindable(true, System.ComponentModel.BindingDirection.TwoWay)]
  public WagenlistePaperFormat PaperFormat { get => (WagenlistePaperFormat)GetValue(PaperFormatProperty); set => SetValue(PaperFormatProperty, value); }

  /// <summary>
  /// Informationen zum Zug
  /// </summary>
  [Bindable(true, System.ComponentModel.BindingDirection.OneWay)]
  public TrainInfo TrainInfo => (TrainInfo)GetValue(TrainInfoProperty);
  #endregion

  /// <summary>
  /// Instanz (Singleton)
  /// </summary>
  public static DataManager Instance { get; } = new DataManager();

  #region Dateien-Informationen
  /// <summary>
  /// Wertet einen Buchfahrplan aus
  /// </summary>
  /// <param name="scheduler"></param>
  
  public void ApplyBuchfahrplan(Buchfahrplan scheduler)
  {
    var trainNumbers = new List<int>();
    var trainNumber = scheduler.Info.ZugDatei.Gattung + scheduler.Info.ZugDatei.Nummer;
    if (trainNumber != null)
    {
      // Keeps only the characters 0 to 9; for example, "RE 4711" becomes "4711".
      var tn = trainNumber.ToArray().Where(s => (s - '0') >= 0 && (s - '0') <= 9).ToArray();
      var ts = string.Join("", tn);
      // If no digits remain or the number exceeds int, the numeric part from the timetable is used
      // instead.
      if (int.TryParse(ts, out int num))
      {
        trainNumbers.Add(num);
      }
      else
      {
        trainNumbers.Add(scheduler.Info.ZugDatei.Nummer);
      }
    }

    MainWindow.Instance.TrainInfo.TrainNumbers = trainNumbers.ToArray();

    // The wagon list shows the last train number; an empty list gives 0.
    MainWindow.Instance.WagenlisteWindow.Wagenliste.Train = (int)DataManager.Instance.TrainInfo.TrainNumbers.LastOrDefault().GetValueOrDefault(0);
    // Reassigning the same vehicle data again makes the list refresh with the new train number.
    MainWindow.Instance.WagenlisteWindow.Wagenliste.VehiclesData = MainWindow.Instance.WagenlisteWindow.Wagenliste.VehiclesData;
    MainWindow.Instance.WagenlisteWindow.Wagenliste.UpdateUI();
  }
  #endregion

  #region Konsolidierte Eigenschaften des Zugfahrpults
  /// <summary>
  /// Wertet die Zugverband-Daten aus.
  /// </summary>
  /// <param name="train"></param>
  public void ApplyTrain(Zugverband train)
  {
    // The vehicles are copied into an array before the list is updated.
    MainWindow.Instance.WagenlisteWindow.Wagenliste.VehiclesData = train.Vehicles.ToArray();
    MainWindow.Instance.WagenlisteWindow.Wagenliste.UpdateUI();
  }
  #endregion

  /// <summary>
  /// Wertet die Nummer des Zuges aus Zusi aus.
  /// </summary>
  /// <param name="trainNumber"></param>
  public void ApplyTrainNumber(string trainNumber)
  {
    var trainNumbers = new List<int>();
    if (trainNumber != null)
    {
      var tn = trainNumber.ToArray().Where(s => (s - '0') >= 0 && (s - '0') <= 9).ToArray();
      var ts = string.Join("", tn);
      if (int.TryParse(ts, out int num))
      {
        trainNumbers.Add(num);
      }
    }

    MainWindow.Instance.TrainInfo.TrainNumbers = trainNumbers.ToArray();
    // With no parsed number the wagon list gets train 0.
    MainWindow.Instance.WagenlisteWindow.Wagenliste.Train = (int)DataManager.Instance.TrainInfo.TrainNumbers.LastOrDefault().GetValueOrDefault(0);
    MainWindow.Instance.WagenlisteWindow.Wagenliste.VehiclesData = MainWindow.Instance.WagenlisteWindow.Wagenliste.VehiclesData;
    MainWindow.Instance.WagenlisteWindow.Wagenliste.UpdateUI();
  }
}
