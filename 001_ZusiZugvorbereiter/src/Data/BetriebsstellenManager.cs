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
    if (Instance.Betriebsstellen.Any(b => b.TimetableName == timetableName))
    {
      var result = Instance.Betriebsstellen.FirstOrDefault(b => b.TimetableName == timetableName);
      return result!;
    }
    else
    {
      // If even the fallback entry is missing, null is returned despite the null-forgiving
      // operator.
      var result = Instance.Betriebsstellen.FirstOrDefault(b => b.TimetableName == "Trassenplanbahnhof");
      return result!;
    }
  }

  public static BetriebsstellenManager Instance { get; } = new BetriebsstellenManager();
}
