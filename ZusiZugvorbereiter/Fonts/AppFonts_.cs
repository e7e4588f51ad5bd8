/*
 * Holds one shared font family instance, created once, for code that needs the Ink Free font.
 */
using System.Windows.Media;

namespace ZusiZugvorbereiter.Fonts
{
    public static class AppFonts_
    {
        public static FontFamily InkFreeFontFamily_ => _inkFreeFontFamily;

        private static readonly FontFamily _inkFreeFontFamily = new FontFamily("Ink Free");
    }
}
