using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

using ZusiDisplayLib;

using ZusiZugvorbereiter.Helper;
using ZusiZugvorbereiter.Dialogs;
using ZusiZugvorbereiter.Forms;

using UICWagennummerLib;

using ZusiFahrpultLib;
using ZusiKlassenLib;
using ZusiKlassenLib.Buchfahrplan;

using static ZusiZugvorbereiter.Fonts.AppFonts_;

namespace ZusiZugvorbereiter.Data;

public class DataManager : DependencyObject
{
  #region Public DependencyProperties
  /// <summary>
  /// Saved to the settings on every change.
  /// </summary>
  public static readonly DependencyProperty PaperFormatProperty = DependencyProperty.Register(nameof(PaperFormat), typeof(WagenlistePaperFormat), typeof(DataManager), new PropertyMetadata((d, e) =>
  {
    Properties.Settings.Default.PaperFormat = (int)e.NewValue;
    Properties.Settings.Default.Save();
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

  private DataManager()
  {
    SetValue(TrainInfoProperty, new TrainInfo());
    PaperFormat = (WagenlistePaperFormat)Properties.Settings.Default.PaperFormat;
  }

  #region Dateien-Informationen
  /// <summary>
  /// Wertet einen Buchfahrplan aus
  /// </summary>
  /// <param name="scheduler"></param>
  
  public void ApplyBuchfahrplan(Buchfahrplan scheduler)
  {
    TrainInfo.ApplyBuchfahrplan(scheduler);
    UpdateWagenliste();
  }
  #endregion

  #region Konsolidierte Eigenschaften des Zugfahrpults
  /// <summary>
  /// Wertet die Zugverband-Daten aus.
  /// </summary>
  /// <param name="train"></param>
  public void ApplyTrain(Zugverband train)
  {
    TrainInfo.ApplyTrain(train);
    UpdateWagenliste();
  }
  #endregion

  /// <summary>
  /// Wertet die Nummer des Zuges aus Zusi aus.
  /// </summary>
  /// <param name="trainNumber"></param>
  public void ApplyTrainNumber(string trainNumber)
  {
    TrainInfo.ApplyTrainNumber(trainNumber);
    UpdateWagenliste();
  }

  /// <summary>
  /// Lets an open wagon list show the new data.
  /// </summary>
  private static void UpdateWagenliste()
  {
    (MainWindow.Instance?.WagenlisteWindow?.listPresenter.Content as IWagenlisteForm)?.UpdateData();
  }
}
