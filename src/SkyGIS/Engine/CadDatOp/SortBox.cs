using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using SkyGe.GisBase;

namespace SkyGIS.Engine.CadDatOp
{
	// 包围盒
	public class SortBox
	{
		public double minX = double.MaxValue;
		public double minY = double.MaxValue;
		public double maxX = double.MinValue;
		public double maxY = double.MinValue;

		// 所在的环岛组（合成的对象才有）
		public LanriNex.Engine.CadDatOp.PolsDat polDat;

		public SortBox(IEnumerable<BoundaryPoint> ps)
		{
			foreach (BoundaryPoint p in ps)
			{
				minX = Math.Min(minX, p.x);
				minY = Math.Min(minY, p.y);
				maxX = Math.Max(maxX, p.x);
				maxY = Math.Max(maxY, p.y);
			}
		}

		// 各对象折点合起来的包围盒
		public SortBox(IEnumerable<ObjDat> objs) : this(System.Linq.Enumerable.SelectMany(objs, t => t.ver.ps))
		{
		}

		public SortBox(SortBox box)
		{
			minX = box.minX;
			minY = box.minY;
			maxX = box.maxX;
			maxY = box.maxY;
		}

		public SortBox(Entity en)
		{
			Extents3d ext = en.GeometricExtents;
			minX = ext.MinPoint.X;
			minY = ext.MinPoint.Y;
			maxX = ext.MaxPoint.X;
			maxY = ext.MaxPoint.Y;
		}

		public double Width
		{
			get { return maxX - minX; }
		}

		public double Height
		{
			get { return maxY - minY; }
		}

		public double CenX
		{
			get { return (minX + maxX) / 2; }
		}

		public double CenY
		{
			get { return (minY + maxY) / 2; }
		}

		public BoundaryPoint CenV3d
		{
			get { return new BoundaryPoint(CenX, CenY); }
		}

		public BoundaryPoint TopLeftV3D
		{
			get { return new BoundaryPoint(minX, maxY); }
		}

		public BoundaryPoint TopRightV3D
		{
			get { return new BoundaryPoint(maxX, maxY); }
		}

		public BoundaryPoint BotLeftV3D
		{
			get { return new BoundaryPoint(minX, minY); }
		}

		// 角点（CAD 点）
		public Autodesk.AutoCAD.Geometry.Point3d TopLeft
		{
			get { return new Autodesk.AutoCAD.Geometry.Point3d(minX, maxY, 0); }
		}

		public Autodesk.AutoCAD.Geometry.Point3d TopRight
		{
			get { return new Autodesk.AutoCAD.Geometry.Point3d(maxX, maxY, 0); }
		}

		public Autodesk.AutoCAD.Geometry.Point3d BotLeft
		{
			get { return new Autodesk.AutoCAD.Geometry.Point3d(minX, minY, 0); }
		}

		// 四角，从左上起顺时针
		public List<BoundaryPoint> GetPs()
		{
			return new List<BoundaryPoint>() { TopLeftV3D, TopRightV3D, new BoundaryPoint(maxX, minY), BotLeftV3D };
		}

		// 以中心缩放
		public void Zoom(double scale)
		{
			double cx = CenX, cy = CenY, w = Width * scale / 2, h = Height * scale / 2;
			minX = cx - w;
			maxX = cx + w;
			minY = cy - h;
			maxY = cy + h;
		}

		public bool 是否包含(BoundaryPoint p)
		{
			return p.x >= minX && p.x <= maxX && p.y >= minY && p.y <= maxY;
		}

		public bool 包围盒是否重叠(ObjVer o, double tolerance)
		{
			return o.box != null && 包围盒是否重叠(o.box, tolerance);
		}

		// 两盒相距不超过 tolerance 即算重叠
		public bool 包围盒是否重叠(SortBox box, double tolerance)
		{
			return box.minX <= maxX + tolerance && box.maxX >= minX - tolerance
				&& box.minY <= maxY + tolerance && box.maxY >= minY - tolerance;
		}
	}
}
