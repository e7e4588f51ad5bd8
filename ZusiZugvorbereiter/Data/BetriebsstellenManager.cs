using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media.TextFormatting;

using Solnetro.WPF;

using ZusiDisplayLib;

namespace ZusiZugvorbereiter.Data;

public partial class BetriebsstellenManager : NotifyPropertyChangedBase
{
  /// <summary>
  /// Looks up a station by its timetable name; unknown names fall back to the entry named
  /// "Trassenplanbahnhof".
  /// </summary>
  public static Betriebsstelle GetBetriebsstelleFromTimeTableName(string timetableName)
  {
    if (Instance.Betriebsstellen.Any(b => b.FplName == timetableName))
    {
      return Instance.Betriebsstellen.FirstOrDefault(b => b.FplName == timetableName);
    }
    else
    {
      // If even the fallback entry is missing, null is returned.
      return Instance.Betriebsstellen.FirstOrDefault(b => b.FplName == "Trassenplanbahnhof");
    }
  }

  public static BetriebsstellenManager Instance { get; } = new BetriebsstellenManager();

  /// <summary>
  /// The entries of the station catalogue found in the Zusi data folders, by name.
  /// </summary>
  public ObservableCollection<Betriebsstelle> Betriebsstellen { get; } = new ObservableCollection<Betriebsstelle>();

  private BetriebsstellenManager()
  {
    var catalogue = new ZusiDisplayLib.Betriebsstellen();
    foreach (var name in catalogue.Names ?? new List<string>())
      Betriebsstellen.Add(catalogue.GetBetriebsstelleFromTimeTableName(name));
  }
}
