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

		// 图幅号：盒子压到的各图幅（X、Y 方向按分幅大小划分）西南角的坐标除以 10 的小数点位次方、保留几位小数、删去前缀，
		// 拼成 X-Y（颠倒XY 时 Y-X）；压得多的图幅在前，最多保留几个，以分隔符隔开
		public string GetTFH(bool 颠倒XY, int 分幅大小X, int 小数点位X, int 保留小数点X, int 分幅大小Y, int 小数点位Y, int 保留小数点Y, int 删除X前缀, int 删除Y前缀, int 最大保留数量, string 分隔符)
		{
			long i0 = (long)Math.Floor(minX / 分幅大小X), i1 = Math.Max(i0, (long)Math.Ceiling(maxX / 分幅大小X) - 1);
			long j0 = (long)Math.Floor(minY / 分幅大小Y), j1 = Math.Max(j0, (long)Math.Ceiling(maxY / 分幅大小Y) - 1);
			var sheets = new List<KeyValuePair<string, double>>();
			for (long i = i0; i <= i1; i++)
			{
				for (long j = j0; j <= j1; j++)
				{
					double x = i * (double)分幅大小X, y = j * (double)分幅大小Y;
					string tx = TFH坐标(x, 小数点位X, 保留小数点X, 删除X前缀), ty = TFH坐标(y, 小数点位Y, 保留小数点Y, 删除Y前缀);
					double area = (Math.Min(maxX, x + 分幅大小X) - Math.Max(minX, x)) * (Math.Min(maxY, y + 分幅大小Y) - Math.Max(minY, y));
					sheets.Add(new KeyValuePair<string, double>(颠倒XY ? ty + "-" + tx : tx + "-" + ty, area));
				}
			}
			return string.Join(分隔符, System.Linq.Enumerable.Select(System.Linq.Enumerable.Take(System.Linq.Enumerable.OrderByDescending(sheets, t => t.Value), 最大保留数量), t => t.Key));
		}

		static string TFH坐标(double v, int 小数点位, int 保留小数点, int 删除前缀)
		{
			string text = (v / Math.Pow(10, 小数点位)).ToString("F" + 保留小数点, System.Globalization.CultureInfo.InvariantCulture);
			return 删除前缀 < text.Length ? text.Substring(删除前缀) : "";
		}
	}
}
