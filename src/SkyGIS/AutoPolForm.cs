using System.Collections.Generic;
using System.Linq;
using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Polygonize;
using NetTopologySuite.Precision;
using SkyGe.GisBase;
using SkyGIS.Engine.CadDatOp;

namespace SkyGIS
{
	using Geometry = NetTopologySuite.Geometries.Geometry; // the product's namespace Geometry (CoordinatePair, Polygons) would hide NTS's type
	// 自动构面：线（及面的边线）围成的各个面。这里只有构面本身；对话框（自动构面(按图层)）另写
	public partial class AutoPolForm
	{
		// 把 objs 的线按容差 tol 对齐、打断，围成的各面画成闭合多段线放在图层 layer 上，返回这些面。
		// 两个 bool 参数的原义不明（调用处都给 true），这里不用
		public static List<ObjDat> TopToPol(List<ObjDat> objs, bool b, double tol, string layer)
		{
			List<Geometry> lines = new List<Geometry>();
			foreach (ObjDat o in objs)
			{
				o.ReadVer_(false);
				bool closed = o.ver.isClosed || o.ver.IsPsClosed;
				List<BoundaryPoint> ps = o.ver.ps.ToList();
				if (closed && ps.Count > 2 && !o.ver.IsPsClosed)
				{
					ps.Add(ps[0]);
				}
				Geometry l = ObjVer.ToNts(ps, false);
				if (l != null)
				{
					lines.Add(l);
				}
			}
			List<ObjDat> r = new List<ObjDat>();
			if (lines.Count == 0)
			{
				return r;
			}
			Geometry all = ObjVer.Gf.BuildGeometry(lines);
			if (tol > 0)
			{
				all = GeometryPrecisionReducer.Reduce(all, new PrecisionModel(1 / tol));
			}
			Polygonizer pz = new Polygonizer();
			pz.Add(all.Union());
			foreach (Polygon p in pz.GetPolygons().OfType<Polygon>())
			{
				if (p.Area <= tol * tol)
				{
					continue;
				}
				List<BoundaryPoint> ring = ObjVer.ToPs(p.Shell.Coordinates);
				ring.RemoveAt(ring.Count - 1);
				r.Add(ObjDat.CreatePolyline_(ring, 256, layer, true));
			}
			return r;
		}

		// 旧版本（2018-07-28 起不用）：同 TopToPol
		public static List<ObjDat> TopToPol_20180728作废(List<ObjDat> objs, bool b, double tol, string layer, bool b2)
		{
			return TopToPol(objs, b, tol, layer);
		}
	}
}
