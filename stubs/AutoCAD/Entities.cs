// Stand-in for AutoCAD's Autodesk.AutoCAD.DatabaseServices entities (the host can't be had here).
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Exception = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum TextHorizontalMode { TextLeft = 0, TextCenter = 1, TextRight = 2, TextAlign = 3, TextMid = 4, TextFit = 5 }
    public enum TextVerticalMode { TextBase = 0, TextBottom = 1, TextVerticalMid = 2, TextTop = 3 }
    public enum AttachmentPoint
    {
        TopLeft = 1, TopCenter = 2, TopRight = 3, MiddleLeft = 4, MiddleCenter = 5, MiddleRight = 6,
        BottomLeft = 7, BottomCenter = 8, BottomRight = 9,
    }

    public abstract class Entity : DBObject
    {
        string layer = "0";

        // AutoCAD looks the name up in the entity's database, or the working one if it has none yet.
        public string Layer
        {
            get => layer;
            set
            {
                var d = Database ?? HostApplicationServices.WorkingDatabase;
                layer = d == null ? value : (d.LayerTable.Find(value) ?? throw new Exception(ErrorStatus.KeyNotFound)).Name;
            }
        }
        internal void SetLayerName(string name) => layer = name;

        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByLayer, 256);
        public int ColorIndex
        {
            get => Color.ColorIndex;
            set => Color = Color.FromColorIndex(ColorMethod.ByAci, (short)value);
        }
        public string Linetype { get; set; } = "ByLayer";
        public bool Visible { get; set; } = true;
        public Extents3d GeometricExtents
        {
            get { var e = new Extents3d(); foreach (var p in Outline()) e.AddPoint(p); return e; }
        }

        public virtual void TransformBy(Matrix3d transform) { }
        internal abstract string DxfName { get; }
        internal abstract IEnumerable<Point3d> Outline();

        // A text's rough box: w by h from o + (dx, dy), turned about o; a CJK character is one height wide, others 0.6.
        internal static IEnumerable<Point3d> Box(Point3d o, double dx, double dy, double w, double h, double rotation)
        {
            var r = Matrix3d.Rotation(rotation, Vector3d.ZAxis, o);
            return new[] { (dx, dy), (dx + w, dy), (dx + w, dy + h), (dx, dy + h) }.Select(c => new Point3d(o.X + c.Item1, o.Y + c.Item2, o.Z).TransformBy(r));
        }
        internal static double TextWidth(string s) => s.Sum(c => c > 0x2E80 ? 1.0 : 0.6);
    }

    public abstract class Curve : Entity
    {
        public virtual Point3d StartPoint { get => Point3d.Origin; set { } }
        public virtual Point3d EndPoint { get => Point3d.Origin; set { } }
        public bool Closed => IsClosed();
        internal virtual bool IsClosed() => false;
    }

    // Lightweight polyline: bulges are kept but not drawn.
    public class Polyline : Curve
    {
        struct Vertex { public Point2d Pt; public double Bulge, StartWidth, EndWidth; }
        List<Vertex> verts = new List<Vertex>();
        bool closed;
        public Polyline() { }
        public override object Clone() { var c = (Polyline)base.Clone(); c.verts = new List<Vertex>(verts); return c; }
        public int NumberOfVertices => verts.Count;
        public double Elevation { get; set; }
        public new bool Closed { get => closed; set => closed = value; }
        internal override bool IsClosed() => closed;
        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth) =>
            verts.Insert(index, new Vertex { Pt = pt, Bulge = bulge, StartWidth = startWidth, EndWidth = endWidth });
        public void RemoveVertexAt(int index) => verts.RemoveAt(index);
        public Point2d GetPoint2dAt(int index) => verts[index].Pt;
        public Point3d GetPoint3dAt(int index) => new Point3d(verts[index].Pt.X, verts[index].Pt.Y, Elevation);
        public void SetPointAt(int index, Point2d pt) { var v = verts[index]; v.Pt = pt; verts[index] = v; }
        public double GetBulgeAt(int index) => verts[index].Bulge;
        public void SetBulgeAt(int index, double bulge) { var v = verts[index]; v.Bulge = bulge; verts[index] = v; }
        public double GetStartWidthAt(int index) => verts[index].StartWidth;
        public double GetEndWidthAt(int index) => verts[index].EndWidth;
        public void SetStartWidthAt(int index, double w) { var v = verts[index]; v.StartWidth = w; verts[index] = v; }
        public void SetEndWidthAt(int index, double w) { var v = verts[index]; v.EndWidth = w; verts[index] = v; }

        // The common width when every segment has the same start and end width, else 0.
        public double ConstantWidth
        {
            get => verts.Count == 0 || verts.Any(v => v.StartWidth != verts[0].StartWidth || v.EndWidth != verts[0].StartWidth) ? 0 : verts[0].StartWidth;
            set { for (int i = 0; i < verts.Count; i++) { var v = verts[i]; v.StartWidth = v.EndWidth = value; verts[i] = v; } }
        }

        public override Point3d StartPoint
        {
            get => verts.Count == 0 ? Point3d.Origin : GetPoint3dAt(0);
            set => SetPointAt(0, new Point2d(value.X, value.Y));
        }
        public override Point3d EndPoint
        {
            get => verts.Count == 0 ? Point3d.Origin : closed ? StartPoint : GetPoint3dAt(verts.Count - 1);
            set => SetPointAt(verts.Count - 1, new Point2d(value.X, value.Y));
        }

        public override void TransformBy(Matrix3d m)
        {
            double f = m.Scale;
            for (int i = 0; i < verts.Count; i++)
            {
                var p = GetPoint3dAt(i).TransformBy(m);
                var v = verts[i]; v.Pt = new Point2d(p.X, p.Y); v.StartWidth *= f; v.EndWidth *= f; verts[i] = v;
            }
            Elevation = new Point3d(0, 0, Elevation).TransformBy(m).Z;
        }

        internal override string DxfName => "LWPOLYLINE";
        internal override IEnumerable<Point3d> Outline() => Enumerable.Range(0, verts.Count).Select(GetPoint3dAt);
    }

    public class Line : Curve
    {
        public Line() { }
        Point3d start, end;
        public override Point3d StartPoint { get => start; set => start = value; }
        public override Point3d EndPoint { get => end; set => end = value; }
        public override void TransformBy(Matrix3d m) { start = start.TransformBy(m); end = end.TransformBy(m); }
        internal override string DxfName => "LINE";
        internal override IEnumerable<Point3d> Outline() => new[] { start, end };
    }

    public class Circle : Curve
    {
        public Circle() { }
        public Circle(Point3d center, Vector3d normal, double radius) { Center = center; Radius = radius; }
        public Point3d Center { get; set; }
        public double Radius { get; set; }
        internal override bool IsClosed() => true;
        public override Point3d StartPoint { get => Center + new Vector3d(Radius, 0, 0); set { } }
        public override Point3d EndPoint { get => StartPoint; set { } }
        public override void TransformBy(Matrix3d m) { Center = Center.TransformBy(m); Radius *= m.Scale; }
        internal override string DxfName => "CIRCLE";
        internal override IEnumerable<Point3d> Outline() => new[] { Center - new Vector3d(Radius, Radius, 0), Center + new Vector3d(Radius, Radius, 0) };
    }

    public class DBText : Entity
    {
        public string TextString { get; set; } = "";
        public Point3d Position { get; set; }
        public Point3d AlignmentPoint { get; set; }
        public double Height { get; set; } = 2.5;
        public double Rotation { get; set; }
        public double WidthFactor { get; set; } = 1;
        public TextHorizontalMode HorizontalMode { get; set; }
        public TextVerticalMode VerticalMode { get; set; }
        public ObjectId TextStyle { get; set; }
        public bool IsDefaultAlignment => HorizontalMode == TextHorizontalMode.TextLeft && VerticalMode == TextVerticalMode.TextBase;
        public override void TransformBy(Matrix3d m)
        {
            var x = new Vector3d(Math.Cos(Rotation), Math.Sin(Rotation), 0).TransformBy(m);
            Position = Position.TransformBy(m); AlignmentPoint = AlignmentPoint.TransformBy(m);
            Height *= m.Scale; Rotation = Math.Atan2(x.Y, x.X);
        }

        internal override string DxfName => "TEXT";

        internal override IEnumerable<Point3d> Outline()
        {
            double w = Height * WidthFactor * TextWidth(TextString), h = Height;
            double dx = HorizontalMode == TextHorizontalMode.TextCenter || HorizontalMode == TextHorizontalMode.TextMid ? -w / 2 : HorizontalMode == TextHorizontalMode.TextRight ? -w : 0;
            double dy = VerticalMode == TextVerticalMode.TextVerticalMid || HorizontalMode == TextHorizontalMode.TextMid ? -h / 2 : VerticalMode == TextVerticalMode.TextTop ? -h : 0;
            var o = IsDefaultAlignment || HorizontalMode == TextHorizontalMode.TextAlign || HorizontalMode == TextHorizontalMode.TextFit ? Position : AlignmentPoint;
            return Box(o, dx, dy, w, h, Rotation);
        }
    }

    public class MText : Entity
    {
        public string Contents { get; set; } = "";
        // Contents with paragraph breaks (\P) turned into new lines; other format codes are left as they are.
        public string Text => Contents.Replace("\\P", "\n");
        public Point3d Location { get; set; }
        public double TextHeight { get; set; } = 2.5;
        public double Width { get; set; }
        public double Rotation { get; set; }
        public AttachmentPoint Attachment { get; set; } = AttachmentPoint.TopLeft;
        public override void TransformBy(Matrix3d m)
        {
            var x = new Vector3d(Math.Cos(Rotation), Math.Sin(Rotation), 0).TransformBy(m);
            Location = Location.TransformBy(m); TextHeight *= m.Scale; Width *= m.Scale; Rotation = Math.Atan2(x.Y, x.X);
        }

        internal override string DxfName => "MTEXT";
        internal override IEnumerable<Point3d> Outline()
        {
            var lines = Text.Split('\n');
            double w = Width > 0 ? Width : lines.Max(TextWidth) * TextHeight;
            double h = TextHeight * (1 + (lines.Length - 1) * 5.0 / 3);
            int a = (int)Attachment - 1, col = a % 3, row = a / 3;
            return Box(Location, -col * w / 2, row * h / 2 - h, w, h, Rotation);
        }
    }
}
