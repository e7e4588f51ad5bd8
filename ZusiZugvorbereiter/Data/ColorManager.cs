/*
 * Holds the ink choices for the printed forms. There are two fixed, named colour lists, one for
 * data and one for stamps, a selected index into each, and a date-stamp switch. The main window
 * fills the shared Instance from the user settings and writes it back after the colour dialog. The
 * brush properties build a new brush from the current index on every read.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;

using Solnetro.WPF;
using ZusiZugvorbereiter.Helper;

using Color = System.Windows.Media.Color;
using ColorConverter = System.Windows.Media.ColorConverter;

namespace ZusiZugvorbereiter.Data
{
  /// <summary>
  /// One named entry of a colour list; the names are upper-cased when the lists are built, e.g.
  /// "Gelb" is stored as "GELB".
  /// </summary>
  public class ColorItem : NotifyPropertyChangedBase
  {
    public Color Color { get; internal set; }

    public bool IsSelected { get; set; }

    public string Name { get; internal set; }
  }

  public class ColorManager : NotifyPropertyChangedBase
  {
    #region Daten-Eigenschaften
    /// <summary>
    /// A negative index means no data ink and gives a transparent brush.
    /// </summary>
    public Brush DataBrush => SelectedDataColor >= 0 ? new SolidColorBrush(DataColors[SelectedDataColor].Color) : Brushes.Transparent;

    /// <summary>
    /// Index der Farbe
    /// </summary>
    public int SelectedDataColor { get; set; }

    /// <summary>
    /// Index der Stempelfarbe
    /// </summary>
    public int SelectedStampColor { get; set; }

    /// <summary>
    /// Same rule as DataBrush, over StampColors: the index must stay below its nine entries, e.g. 1
    /// gives the gold ink, and -1 gives a transparent brush.
    /// </summary>
    public Brush StampBrush => SelectedStampColor >= 0 ? new SolidColorBrush(StampColors[SelectedStampColor].Color) : Brushes.Transparent;

    /// <summary>
    /// Looked up by key in the application resources on each read; gives null if the key is missing
    /// or holds no FontFamily.
    /// </summary>
    public FontFamily StampFont => Application.Current.Resources["InkFont"] as FontFamily;

    public bool UseDateStamp { get; set; }
    #endregion

    #region Color list
    /// <summary>
    /// Eleven entries, so SelectedDataColor is valid from -1 to 10; the settings store the index,
    /// not the name, so the order decides which colour a stored value picks.
    /// </summary>
    public ObservableCollection<ColorItem> DataColors { get; } = new ObservableCollection<ColorItem>(new[]
    {
      new ColorItem() { Name = "Weiß".ToUpper(), Color = Colors.White },
      new ColorItem() { Name = "Blau rein".ToUpper(), Color = Colors.Blue },
      new ColorItem() { Name = "Blau dunkel".ToUpper(), Color = Colors.DarkBlue },
      new ColorItem() { Name = "Gelb".ToUpper(), Color = Color.FromRgb(255, 216, 0) },
      new ColorItem() { Name = "Grün-gelb".ToUpper(), Color = Colors.GreenYellow },
      new ColorItem() { Name = "Rot".ToUpper(), Color = Colors.Red },
      new ColorItem() { Name = "Orange".ToUpper(), Color = Color.FromRgb(255, 127, 39) },
      new ColorItem() { Name = "Pink".ToUpper(), Color = Colors.DeepPink },
      new ColorItem() { Name = "Kaminblau".ToUpper(), Color = Color.FromRgb(214, 232, 244) },
      new ColorItem() { Name = "Grau".ToUpper(), Color = Colors.Silver },
      new ColorItem() { Name = "Schwarz".ToUpper(), Color = Colors.Black }
    });

    /// <summary>
    /// Nine entries, so valid stamp indexes run from -1 to 8; as with DataColors, a stored index
    /// depends on this order.
    /// </summary>
    public ObservableCollection<ColorItem> StampColors { get; } = new ObservableCollection<ColorItem>(new[]
    {
      new ColorItem() { Name = "Weiß".ToUpper(), Color = Colors.White },
      new ColorItem() { Name = "Gold".ToUpper(), Color = (Color)ColorConverter.ConvertFromString("#FFECCC17") },
      new ColorItem() { Name = "Braun".ToUpper(), Color = Colors.Brown },
      new ColorItem() { Name = "Indigo".ToUpper(), Color = Colors.Indigo },
      new ColorItem() { Name = "Rot".ToUpper(), Color = Colors.Red },
      new ColorItem() { Name = "Orange".ToUpper(), Color = Color.FromRgb(255, 127, 39) },
      new ColorItem() { Name = "Pink".ToUpper(), Color = Colors.DeepPink },
      new ColorItem() { Name = "Grau".ToUpper(), Color = Colors.Silver },
      new ColorItem() { Name = "Schwarz".ToUpper(), Color = Colors.Black }
    });

    public static ColorManager Instance { get; } = new ColorManager();
    #endregion
  }
}
