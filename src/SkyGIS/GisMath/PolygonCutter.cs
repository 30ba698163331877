using System.Collections.Generic;
using System.Linq;
using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Polygonize;
using SkyGe.GisBase;
using SkyGIS.Engine.CadDatOp;

namespace SkyGIS.GisMath
{
	using Geometry = NetTopologySuite.Geometries.Geometry; // the product's namespace Geometry (CoordinatePair, Polygons) would hide NTS's type
	/// <summary>用线切面、面减面（相切构面用）。结果为外环，不重复首点</summary>
	public static class PolygonCutter
	{
		// 用线 line 把多边形 ps 切开，取最大的一块；线与面的公共部分没有长度（不相交或只碰一点）时为 null
		public static List<BoundaryPoint> SplitByLine(List<BoundaryPoint> ps, List<BoundaryPoint> line)
		{
			Polygon pol = ObjVer.ToNts(ps, true) as Polygon;
			Geometry l = ObjVer.ToNts(line, false);
			if (pol == null || l == null || pol.Intersection(l).Length <= 0)
			{
				return null;
			}
			Polygonizer pz = new Polygonizer();
			pz.Add(pol.Boundary.Union(l));
			Polygon piece = pz.GetPolygons().OfType<Polygon>()
				.Where(p => pol.Contains(p.InteriorPoint))
				.OrderByDescending(p => p.Area).FirstOrDefault();
			return piece == null ? null : Ring(piece);
		}

		// 多边形 a 减去 b，剩下的最大一块；不剩时为 null
		public static List<BoundaryPoint> Difference(List<BoundaryPoint> a, List<BoundaryPoint> b)
		{
			Geometry ga = ObjVer.ToNts(a, true), gb = ObjVer.ToNts(b, true);
			if (!(ga is Polygon) || !(gb is Polygon))
			{
				return null;
			}
			Geometry d = ga.Difference(gb);
			Polygon piece = Enumerable.Range(0, d.NumGeometries).Select(d.GetGeometryN).OfType<Polygon>()
				.OrderByDescending(p => p.Area).FirstOrDefault();
			return piece == null || piece.Area < 1e-9 ? null : Ring(piece);
		}

		private static List<BoundaryPoint> Ring(Polygon p)
		{
			List<BoundaryPoint> r = ObjVer.ToPs(p.Shell.Coordinates);
			r.RemoveAt(r.Count - 1);
			return r;
		}
	}
}
