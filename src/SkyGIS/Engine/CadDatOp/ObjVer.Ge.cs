using System;
using System.Collections.Generic;
using System.Linq;
using GeoAPI.Geometries;
using NetTopologySuite.Algorithm;
using NetTopologySuite.Geometries;
using SkyGe.GisBase;

namespace SkyGIS.Engine.CadDatOp
{
	using Geometry = NetTopologySuite.Geometries.Geometry; // the product's namespace Geometry (CoordinatePair, Polygons) would hide NTS's type
	// ObjVer 的图形（g）与叠加运算：交集、差集、包含、重叠、自相交、凸包、最小包围，交给 NetTopologySuite。凸度（弧）按直线段算
	public partial class ObjVer
	{
		internal static readonly GeometryFactory Gf = new GeometryFactory();
		private IGeometry g_;

		// 闭合的（isClosed 或首尾同点）至少三个不同点为面，否则两点以上为线，再少为 null。算过存下，Setg_(null) 或 UpGe() 重算
		public IGeometry g
		{
			get
			{
				if (g_ == null)
				{
					g_ = GetGe(false);
				}
				return g_;
			}
		}

		public void Setg_(IGeometry g)
		{
			g_ = g;
		}

		public void UpGe()
		{
			g_ = GetGe(false);
		}

		// 按当前 ps 新算一个图形；up 为 true 时同时存为 g
		public IGeometry GetGe(bool up)
		{
			IGeometry ge = NtsGeometry.Wrap(ToNts(ps, isClosed || IsPsClosed));
			if (up)
			{
				g_ = ge;
			}
			return ge;
		}

		// 同一图形，OGR 的 Geometry
		public OSGeo.OGR.Geometry ggdal
		{
			get { return g == null ? null : new OSGeo.OGR.Geometry(NtsGeometry.Of(g)); }
		}

		// 去掉回头线和直线点之后的图形（ps 不动）
		public IGeometry g_删除直线点回头点
		{
			get
			{
				ObjVer v = new ObjVer(ps.Select(p => new BoundaryPoint(p.x, p.y)).ToList(), null) { isClosed = isClosed || IsPsClosed };
				v.删除回头线和直线点();
				return v.GetGe(false);
			}
		}

		internal static Geometry ToNts(List<BoundaryPoint> ps, bool closed)
		{
			List<Coordinate> cs = new List<Coordinate>();
			foreach (BoundaryPoint p in ps)
			{
				if (cs.Count == 0 || !cs[cs.Count - 1].Equals2D(new Coordinate(p.x, p.y)))
				{
					cs.Add(new Coordinate(p.x, p.y));
				}
			}
			if (closed && cs.Count > 1 && cs[0].Equals2D(cs[cs.Count - 1]))
			{
				cs.RemoveAt(cs.Count - 1);
			}
			if (closed && cs.Count >= 3)
			{
				cs.Add(cs[0].Copy());
				return Gf.CreatePolygon(cs.ToArray());
			}
			return cs.Count >= 2 ? (Geometry)Gf.CreateLineString(cs.ToArray()) : null;
		}

		internal static List<BoundaryPoint> ToPs(Coordinate[] cs)
		{
			return cs.Select(c => new BoundaryPoint(c.X, c.Y)).ToList();
		}

		// 与 o 的交集，按块放进 InterDat；算不出（图形为空或拓扑异常）为 null
		public List<InterDat> qjj交集检查(ObjVer o)
		{
			try
			{
				List<InterDat> outs = new List<InterDat>();
				取图形结果集(this, g.Intersection(o.g), outs, this, o);
				return outs;
			}
			catch (Exception)
			{
				return null;
			}
		}

		// 与 o 的交集的各块图形；算不出时抛出
		public List<IGeometry> qjj交集检查_IGeometry(ObjVer o)
		{
			return GetGeometryCollection(g.Intersection(o.g)).Where(t => !NtsGeometry.Of(t).IsEmpty).ToList();
		}

		// 本图形减去 o 剩下的各块；没有剩下的或算不出为 null
		public List<InterDat> qcj差集检查(ObjVer o)
		{
			try
			{
				IGeometry d = g.Difference(o.g);
				if (d == null || NtsGeometry.Of(d).IsEmpty)
				{
					return null;
				}
				List<InterDat> outs = new List<InterDat>();
				取图形结果集(this, d, outs, this, o);
				return outs;
			}
			catch (Exception)
			{
				return null;
			}
		}

		// 本图形是否包含 o
		public bool qbh包含检查(ObjVer o)
		{
			try
			{
				return g != null && o.g != null && g.Contains(o.g);
			}
			catch (Exception)
			{
				return false;
			}
		}

		// vs 围成的面与本图形是否完全重叠（两者之差的面积近于 0）
		public bool sfcd是否完全重叠(List<BoundaryPoint> vs)
		{
			try
			{
				Geometry a = NtsGeometry.Of(g), b = ToNts(vs, true);
				if (a == null || b == null)
				{
					return false;
				}
				return a.SymmetricDifference(b).Area <= Math.Max(1e-6, a.Area * 1e-9);
			}
			catch (Exception)
			{
				return false;
			}
		}

		// 把图形 ge 按块（面、线、点）放进 outs：g 为该块，typeInt 为其 OGC 类别，Arge 其面积，vs 为面的外环（洞不计）或线、点的折点。
		// owner、a、b 为参与运算的对象，这里不用
		public static void 取图形结果集(ObjVer owner, IGeometry ge, List<InterDat> outs, ObjVer a, ObjVer b)
		{
			foreach (IGeometry part in GetGeometryCollection(ge))
			{
				Geometry t = NtsGeometry.Of(part);
				if (t.IsEmpty)
				{
					continue;
				}
				InterDat d = new InterDat { g = part, typeInt = (int)t.OgcGeometryType, Arge = t.Area };
				bool sameA = t is Polygon && Math.Abs(t.Area - a.g.Area) < 1e-6, sameB = t is Polygon && Math.Abs(t.Area - b.g.Area) < 1e-6;
				d.type = sameA && sameB ? InterType.面重合 : sameA || sameB ? InterType.面被包含 : InterType.其他;
				Coordinate[] cs = t is Polygon ? ((Polygon)t).Shell.Coordinates : t.Coordinates;
				d.vs.Add(new vsObj(ToPs(cs), t.Area));
				outs.Add(d);
			}
		}

		// 图形拆成单块（集合、多面、多线逐层拆开）
		public static List<IGeometry> GetGeometryCollection(IGeometry ge)
		{
			List<IGeometry> r = new List<IGeometry>();
			Geometry t = NtsGeometry.Of(ge);
			if (t == null)
			{
				return r;
			}
			if (t is GeometryCollection)
			{
				for (int i = 0; i < t.NumGeometries; i++)
				{
					r.AddRange(GetGeometryCollection(NtsGeometry.Wrap(t.GetGeometryN(i))));
				}
			}
			else
			{
				r.Add(ge);
			}
			return r;
		}

		public List<BoundaryPoint> 取多边形自相交(double tol)
		{
			string s;
			bool b;
			return 取多边形自相交(tol, out s, out b);
		}

		// 不相邻的两边相交或相距不到 tol 的点；text 为这些点的坐标，has 为有无自相交
		public List<BoundaryPoint> 取多边形自相交(double tol, out string text, out bool has)
		{
			List<BoundaryPoint> r = new List<BoundaryPoint>();
			List<Coordinate> cs = ps.Select(p => new Coordinate(p.x, p.y)).ToList();
			bool closed = isClosed || IsPsClosed;
			if (closed && cs.Count > 1 && !cs[0].Equals2D(cs[cs.Count - 1]))
			{
				cs.Add(cs[0]);
			}
			int n = cs.Count - 1;
			RobustLineIntersector li = new RobustLineIntersector();
			for (int i = 0; i < n; i++)
			{
				for (int j = i + 2; j < n; j++)
				{
					if (closed && i == 0 && j == n - 1)
					{
						continue;
					}
					LineSegment a = new LineSegment(cs[i], cs[i + 1]), b = new LineSegment(cs[j], cs[j + 1]);
					li.ComputeIntersection(a.P0, a.P1, b.P0, b.P1);
					Coordinate c = li.HasIntersection ? li.GetIntersection(0) : a.Distance(b) < tol ? a.ClosestPoints(b)[0] : null;
					if (c != null && !r.Any(p => Math.Abs(p.x - c.X) < tol && Math.Abs(p.y - c.Y) < tol))
					{
						r.Add(new BoundaryPoint(c.X, c.Y));
					}
				}
			}
			text = string.Join(";", r.Select(p => string.Format("{0:0.###},{1:0.###}", p.x, p.y)));
			has = r.Count > 0;
			return r;
		}

		// 写 shapefile 用的折点：闭合、顺时针（外环）
		public List<BoundaryPoint> GetShpVers()
		{
			ObjVer v = new ObjVer(ps.Select(p => new BoundaryPoint(p.x, p.y)).ToList(), null);
			if (v.ps.Count > 2 && !v.IsPsClosed)
			{
				v.ps.Add(new BoundaryPoint(v.ps[0].x, v.ps[0].y));
			}
			v.get转换为顺时针();
			return v.ps;
		}

		// 全部折点的凸包，不重复首点
		public List<BoundaryPoint> GetConvexHull()
		{
			Geometry h = Gf.CreateMultiPointFromCoords(ps.Select(p => new Coordinate(p.x, p.y)).ToArray()).ConvexHull();
			List<BoundaryPoint> r = ToPs(h.Coordinates);
			if (r.Count > 1 && r[0].Sameto(r[r.Count - 1]))
			{
				r.RemoveAt(r.Count - 1);
			}
			return r;
		}

		// 面积最小的外包矩形（可斜放）的四个角
		public List<BoundaryPoint> GetMiniBoxForV3D()
		{
			Geometry pts = Gf.CreateMultiPointFromCoords(ps.Select(p => new Coordinate(p.x, p.y)).ToArray());
			Geometry box = MinimumDiameter.GetMinimumRectangle(pts);
			List<BoundaryPoint> r = ToPs(box.Coordinates);
			if (r.Count > 1 && r[0].Sameto(r[r.Count - 1]))
			{
				r.RemoveAt(r.Count - 1);
			}
			return r;
		}
	}
}
