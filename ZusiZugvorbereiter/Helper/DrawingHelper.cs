/*
 * Static helpers that convert an Inscription's point size into pixels and produce small random
 * offsets for placing drawn text.
 */
using System;
using ZusiZugvorbereiter.Controls;
using Randomizer = Solnetro.Randomizer;
using Math2D = Solnetro.WPF.MathEx.Math2D;

namespace ZusiZugvorbereiter.Helper
{
    static class DrawingHelper
    {

        public static double GetFontSize(Inscription i, double defaultFontSize)
        {
            // Points become 96-dpi pixels: 12 pt turns into 16; a zero or negative size falls back
            // to the default.
            var fSize = (i.FontSize * 96 / 72);
            if (fSize <= 0)
                fSize = defaultFontSize;
            return fSize;
        }


        public static double GetRandomOffsetAngle()
        {
            double r = Randomizer.NextDouble();
            double sign = r < 0.5 ? 1 : -1;

            return Math2D.Radians(Randomizer.NextDouble() * 5 * sign);
        }

        public static double GetRandomOffsetX()
        {
            double r = Randomizer.NextDouble();
            double sign = r < 0.5 ? 1 : -1;
            
            // With a positive sign this floors to 0 or 1; with a negative sign it floors to -1 or
            // -2 (for example, -0.6 gives -1).
            return Math.Floor(Randomizer.NextDouble() * 2 * sign);
        }

        public static double GetRandomOffsetY()
        {
            double r = Randomizer.NextDouble();
            while (r == 0)
                r = Randomizer.NextDouble();

            return Math.Floor(r * 2);
        }
    }
}
