using System;
using System.Linq;
using System.Windows;


namespace ZusiZugvorbereiter.Helper
{
  using ZusiZugvorbereiter.Controls;

  static class DrawingHelper
  {
    /// <summary>
    /// Berechnet die Schriftgröße für einen eingestempelten Text.
    /// </summary>
    public static double GetFontSize(Inscription i, double defaultFontSize)
    {
      // In auto-size mode the font is scaled to three quarters of the field height, but never
      // above the default; a height of 16 gives 12.
      if (i.IsAutoSize)
      {
        return Math.Min(i.Height * 3d / 4d, defaultFontSize);
      }
      else
        return defaultFontSize;
    }

    /// <summary>
    /// Gibt einen zufälligen Winkelversatz zurück. 
    /// Der Winkel ist aus dem Intervall [-30; 30[ Grad.
    /// </summary>
    public static double GetRandomOffsetAngle()
    {
      // A new Random on every call is seeded from the clock, so calls in quick succession can give
      // the same offset.
      var random = new Random();
      // The upper bound of Next is exclusive, so the result is a whole degree from -30 to 29.
      return random.Next(-30, 30);
    }

    /// <summary>
    /// Gibt einen zufälligen Versatz in x-Richtung zurück.
    /// Der Versatz ist aus dem Intervall [-2; 2[ Pixel.
    /// </summary>
    public static double GetRandomOffsetX()
    {
      var random = new Random();
      // Next(2000) yields 0 to 1999, so the offset runs from -2.0 to 1.998 in steps of 0.002.
      return (random.Next(2000) - 1000) / 500d;
    }

    /// <summary>
    /// Gibt einen zufälligen Versatz in y-Richtung zurück.
    /// Der Versatz ist aus dem Intervall [-2; 2[ Pixel.
    /// </summary>
    public static double GetRandomOffsetY()
    {
      var random = new Random();
      return (random.Next(2000) - 1000) / 500d;
    }
  }
}
