using System.Windows;
using System.Windows.Media;

namespace ZusiZugvorbereiter.Fonts;

public static class AppFonts_
{
  /// <summary>
  /// Each access creates a new FontFamily from the font folder next to the executable; the part
  /// after # is the family name inside the file.
  /// </summary>
  public static FontFamily InkFreeFontFamily_ =>
    new FontFamily(@".\Fonts\#Ink Free");
}
