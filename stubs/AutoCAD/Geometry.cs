// Stand-in for AutoCAD's Autodesk.AutoCAD.Geometry (the host can't be had here).
using System;
using System.Collections.ObjectModel;
using System.Globalization;

namespace Autodesk.AutoCAD.Geometry
{
    public struct Point3d : IEquatable<Point3d>
    {
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public Point3d(double[] xyz) : this(xyz[0], xyz[1], xyz.Length > 2 ? xyz[2] : 0) { }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public static Point3d Origin => new Point3d(0, 0, 0);
        public Vector3d GetAsVector() => new Vector3d(X, Y, Z);
        public Point3d TransformBy(Matrix3d m) => m.Apply(this);
        public static Point3d operator +(Point3d p, Vector3d v) => new Point3d(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
        public static Point3d operator -(Point3d p, Vector3d v) => new Point3d(p.X - v.X, p.Y - v.Y, p.Z - v.Z);
        public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public bool Equals(Point3d p) => X == p.X && Y == p.Y && Z == p.Z;
        public override bool Equals(object o) => o is Point3d p && Equals(p);
        public override int GetHashCode() => (X, Y, Z).GetHashCode();
        public override string ToString() => Vector3d.Text(X, Y, Z);
    }

    public struct Point2d : IEquatable<Point2d>
    {
        public Point2d(double x, double y) { X = x; Y = y; }
        public double X { get; }
        public double Y { get; }
        public bool Equals(Point2d p) => X == p.X && Y == p.Y;
        public override bool Equals(object o) => o is Point2d p && Equals(p);
        public override int GetHashCode() => (X, Y).GetHashCode();
        public override string ToString() => Vector3d.Text(X, Y);
    }

    public struct Vector3d : IEquatable<Vector3d>
    {
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
        public static Vector3d XAxis => new Vector3d(1, 0, 0);
        public static Vector3d YAxis => new Vector3d(0, 1, 0);
        public static Vector3d ZAxis => new Vector3d(0, 0, 1);
        public Vector3d GetNormal() => Length == 0 ? this : this / Length;
        public Vector3d TransformBy(Matrix3d m) => m.ApplyVector(this);
        public static Vector3d operator -(Vector3d a) => new Vector3d(-a.X, -a.Y, -a.Z);
        public static Vector3d operator *(Vector3d a, double f) => new Vector3d(a.X * f, a.Y * f, a.Z * f);
        public static Vector3d operator /(Vector3d a, double f) => new Vector3d(a.X / f, a.Y / f, a.Z / f);
        public bool Equals(Vector3d v) => X == v.X && Y == v.Y && Z == v.Z;
        public override bool Equals(object o) => o is Vector3d v && Equals(v);
        public override int GetHashCode() => (X, Y, Z).GetHashCode();
        public override string ToString() => Text(X, Y, Z);
        internal static string Text(params double[] v) => "(" + string.Join(",", Array.ConvertAll(v, d => d.ToString(CultureInfo.InvariantCulture))) + ")";
    }

    public struct Vector2d : IEquatable<Vector2d>
    {
        public Vector2d(double x, double y) { X = x; Y = y; }
        public double X { get; }
        public double Y { get; }
        public bool Equals(Vector2d v) => X == v.X && Y == v.Y;
        public override bool Equals(object o) => o is Vector2d v && Equals(v);
        public override int GetHashCode() => (X, Y).GetHashCode();
        public override string ToString() => Vector3d.Text(X, Y);
    }

    public class Point3dCollection : Collection<Point3d> { }

    // 4x4 row-major matrix; a default(Matrix3d) is the identity.
    public struct Matrix3d
    {
        readonly double[] m;
        Matrix3d(params double[] m) { this.m = m; }
        double E(int r, int c) => m == null ? (r == c ? 1 : 0) : m[r * 4 + c];
        public static Matrix3d Displacement(Vector3d v) => new Matrix3d(1, 0, 0, v.X, 0, 1, 0, v.Y, 0, 0, 1, v.Z, 0, 0, 0, 1);
        public static Matrix3d Scaling(double f, Point3d c) =>
            new Matrix3d(f, 0, 0, c.X * (1 - f), 0, f, 0, c.Y * (1 - f), 0, 0, f, c.Z * (1 - f), 0, 0, 0, 1);

        public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
        {
            var u = axis.GetNormal();
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            var r = new Matrix3d(
                c + u.X * u.X * t, u.X * u.Y * t - u.Z * s, u.X * u.Z * t + u.Y * s, 0,
                u.Y * u.X * t + u.Z * s, c + u.Y * u.Y * t, u.Y * u.Z * t - u.X * s, 0,
                u.Z * u.X * t - u.Y * s, u.Z * u.Y * t + u.X * s, c + u.Z * u.Z * t, 0,
                0, 0, 0, 1);
            return Displacement(center.GetAsVector()) * r * Displacement(-center.GetAsVector());
        }

        public static Matrix3d operator *(Matrix3d a, Matrix3d b)
        {
            var r = new double[16];
            for (int i = 0; i < 16; i++)
                for (int k = 0; k < 4; k++) r[i] += a.E(i / 4, k) * b.E(k, i % 4);
            return new Matrix3d(r);
        }

        internal Point3d Apply(Point3d p) => Apply(p.GetAsVector(), 1).Pt;
        internal Vector3d ApplyVector(Vector3d v) => Apply(v, 0).V;
        (Point3d Pt, Vector3d V) Apply(Vector3d v, double w)
        {
            var r = new double[3];
            for (int i = 0; i < 3; i++) r[i] = E(i, 0) * v.X + E(i, 1) * v.Y + E(i, 2) * v.Z + E(i, 3) * w;
            return (new Point3d(r), new Vector3d(r[0], r[1], r[2]));
        }

        // Uniform scale factor (length of the transformed X axis).
        internal double Scale => ApplyVector(Vector3d.XAxis).Length;
    }
}
