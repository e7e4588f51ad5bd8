using System;
using System.Windows;
using System.Windows.Media.Media3D;

namespace Solnetro.WPF.MathEx
{
    /// <summary>
    /// Provides mathematic helper for manipulations on 3-dimensional geometries using XAML.
    /// </summary>
    public static class Math3D
    {
        /// <summary>
        /// Adresses an axis.
        /// </summary>
        public enum Axis
        {
            /// <summary>
            /// Horizontal axis.
            /// </summary>
            X,
            /// <summary>
            /// Vertical axis.
            /// </summary>
            Y,
            /// <summary>
            /// Spatial axis.
            /// </summary>
            Z
        }

        /// <summary>
        /// Calculates the average of the given three-dimensional vectors.
        /// </summary>
        /// <returns>The average of <paramref name="vertexNormals"/>.</returns>
        public static Vector3D Average(params Vector3D[] vertexNormals)
        {
            Vector3D vavg = default;

            // Null or empty input returns the zero vector.
            if (vertexNormals != null && vertexNormals.Length > 0)
            {
                vavg = new Vector3D(vertexNormals[0].X, vertexNormals[0].Y, vertexNormals[0].Z);

                for (int i = 1; i < vertexNormals.Length; i++)
                {
                    vavg += vertexNormals[i];
                }

                // The result is not normalized; opposite normals can average to the zero vector.
                vavg /= vertexNormals.Length;
            } /// if valid parameters

            return vavg;
        }

        /// <summary>
        /// Вычисление векторной нормали.
        /// </summary>
        /// <param name="p1">Координаты первой точки.</param>
        /// <param name="p2">Координаты второй точки.</param>
        /// <param name="p3">Координаты третьей точки.</param>
        /// <returns>Вектор нормали <b>p1p2</b> и <b>p1p3</b>.</returns>
        public static Vector3D CalculateSurfaceNormal(Point3D p1, Point3D p2, Point3D p3)
        {
            // The length equals twice the triangle area and is zero for collinear points, so
            // normalize only when it is non-zero.
            return Vector3D.CrossProduct(p2 - p1, p3 - p1);
        }

        public static Vector3D CalculateSurfaceNormal(Point3D p1, Point3D p2, Point3D p3, Vector3D vn1, Vector3D vn2, Vector3D vn3)
        {
            Vector3D vn = Vector3D.CrossProduct(p2 - p1, p3 - p1);
            Vector3D vavg = Average(vn1, vn2, vn3);
            double s = Vector3D.DotProduct(vn, vavg);

            // Flips the face normal so it points to the same side as the averaged vertex normals.
            return s < 0 ? -vn : vn;
        }

        /// <summary>
        /// Вычисление координат точки с учётом поворота.
        /// </summary>
        /// <param name="p">Координаты точки.</param>
        /// <param name="axis">Ось вращения.</param>
        /// <param name="phi">Угол поворота в радианах.</param>
        /// <returns>Координаты точки <paramref name="p"/>.</returns>
        public static Point3D Rotate(Point3D p, Axis axis, double phi)
        {
            double sin = Math.Sin(phi);
            double cos = Math.Cos(phi);

            switch (axis)
            {
                case Axis.X:
                    return new Point3D(
                        p.X,
                        cos * p.Y - sin * p.Z,
                        sin * p.Y + cos * p.Z);

                case Axis.Y:
                    return new Point3D(
                        cos * p.X + sin * p.Z,
                        p.Y,
                        cos * p.Z - sin * p.X);

                case Axis.Z:
                    return new Point3D(
                        cos * p.X - sin * p.Y,
                        sin * p.X + cos * p.Y,
                        p.Z);
            }

            // Reached only for enum values outside X, Y and Z.
            throw new ArgumentException("Can't rotate point, due to invalid axis");
        }

        /// <summary>
        /// Rotates a given point about the specified center in three-dimensional space.
        /// </summary>
        /// <param name="point">Point to rotate.</param>
        /// <param name="center">Center of rotation.</param>
        /// <param name="axis">Axis of rotation.</param>
        /// <param name="phi">Angle of rotation in radians.</param>
        /// <returns>Rotated point relative to <paramref name="center"/>.</returns>
        public static Point3D Rotate(Point3D point, Point3D center, Axis axis, double phi)
        {
            // calculates offset to [0, 0, 0]
            point.Offset(-center.X, -center.Y, -center.Z);

            Point3D p = Rotate(point, axis, phi);

            // offsets back
            p.Offset(center.X, center.Y, center.Z);

            return p;
        }

        /// <summary>
        /// Checks, if the specified point is a null point.
        /// </summary>
        public static bool IsNullPoint(this Point3D p) => p.X == 0 && p.Y == 0 && p.Z == 0;

        /// <summary>
        /// Checks, if the specified vector is a null vector.
        /// </summary>
        public static bool IsNullVector(this Vector3D v) => v.X == 0 && v.Y == 0 && v.Z  == 0;

        /// <summary>
        /// Calculates the three-dimensional rotation matrix. WPF multiplies a point as a row vector
        /// from the left, so the matrix turns it the same way as <see cref="Rotate(Point3D, Axis, double)"/>.
        /// </summary>
        /// <returns>The calculated Rotation matrix.</returns>
        public static Matrix3D RotationMatrix(Axis axis, double phi)
        {
            double cos = Math.Cos(phi);
            double sin = Math.Sin(phi);

            switch (axis)
            {
                case Axis.X: return new Matrix3D(1.0, 0.0, 0.0, 0.0, 0.0, cos, sin, 0.0, 0.0, -sin, cos, 0.0, 0.0, 0.0, 0.0, 1.0);
                case Axis.Y: return new Matrix3D(cos, 0.0, -sin, 0.0, 0.0, 1.0, 0.0, 0.0, sin, 0.0, cos, 0.0, 0.0, 0.0, 0.0, 1.0);
                case Axis.Z: return new Matrix3D(cos, sin, 0.0, 0.0, -sin, cos, 0.0, 0.0, 0.0, 0.0, 1.0, 0.0, 0.0, 0.0, 0.0, 1.0);
            }

            // Undefined axis values give no rotation here, while Rotate throws for them.
            return Matrix3D.Identity;
        }

        public static double MidX(this Rect3D r)
        {
            return r.X + r.SizeX * 0.5;
        }
        public static double MidY(this Rect3D r)
        {
            return r.Y + r.SizeY * 0.5;
        }
        public static double MidZ(this Rect3D r)
        {
            return r.Z + r.SizeZ * 0.5;
        }
    }
}
