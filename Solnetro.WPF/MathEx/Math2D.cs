using System;
using System.Windows;

namespace Solnetro.WPF.MathEx
{
    public static class Math2D
    {
        private const double _d2r = Math.PI / 180.0;
        private const float _d2rf = (float)_d2r;
        private const double _r2d = 180.0  / Math.PI;
        private const float _r2df = (float)_r2d;

        /// <summary>
        /// Golden ratio is about 1.618, so _goldenRatioConjugate is about 0.618.
        /// </summary>
        private static readonly double _goldenRatio = (1 + Math.Sqrt(5)) * 0.5;
        public static double GoldenRatio => _goldenRatio;

        private static readonly double _goldenRatioConjugate = GoldenRatio - 1;

        /// <summary>
        /// Rotates counterclockwise about the origin by arc in radians.
        /// </summary>
        public static Point Rotate(this Point p, double arc)
        {
            double sin = Math.Sin(arc);
            double cos = Math.Cos(arc);
            return new Point(cos * p.X - sin * p.Y, sin * p.X + cos * p.Y);
        }

        public static float  Radians(float deg)  => deg * _d2rf;
        public static double Radians(double deg) => deg * _d2r;
        public static float  Degrees(float rad)  => rad * _r2df;
        public static double Degrees(double rad) => rad * _r2d;

        public static Point MidPoint(Point p1, Point p2) => new Point((p1.X + p2.X) * 0.5, (p1.Y + p2.Y) * 0.5);

        /// <summary>
        /// Calculates segment of value by the Golden Ratio.
        /// </summary>
        /// <param name="value">Value to divide in segments.</param>
        /// <returns>Bigger segment of <paramref name="value"/>. Smaller segment in <paramref name="b"/>.</returns>
        public static double SectioAurea(double value, out double b)
        {
            // For value 100, a is about 61.8 and b about 38.2.
            double a = value * _goldenRatioConjugate;
            b = value - a;
            return a;
        }

        /// <summary>
        /// Calculates a rectangle with a side ratio equal to the Golden Ratio (1 : 1,6180339887).
        /// </summary>
        /// <param name="size">Width or Height</param>
        /// <param name="portrait">Orientation of rectangle. If <b>False</b> then horizontal orientation. Default: <b>False</b>.</param>
        /// <returns>A <see cref="Rect">Rectangle</see> with requested side ratio.</returns>
        public static Rect GoldenRect(double x, double y, double size, bool portrait = false)
            => new Rect(x, y, size, portrait ? size * GoldenRatio : size / GoldenRatio);

        /// <summary>
        /// Calculates a rectangle with a side ratio equal to the Golden Ratio (1 : 1,6180339887).
        /// </summary>
        /// <param name="p">Location point.</param>
        /// <param name="size">Width or Height</param>
        /// <param name="portrait">Orientation of rectangle. If <b>False</b> then horizontal orientation. Default: <b>False</b>.</param>
        /// <returns>A <see cref="Rect">Rectangle</see> with requested side ratio.</returns>
        public static Rect GoldenRect(Point p, double size, bool portrait = false)
            => new Rect(p, new Size(size, portrait ? size * GoldenRatio : size / GoldenRatio));
    }
}
