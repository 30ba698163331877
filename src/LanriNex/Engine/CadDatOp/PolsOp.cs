using System;
using System.Collections.Generic;
using System.Linq;
using GeoAPI.Geometries;
using NetTopologySuite.Operation.Union;
using SkyGIS.Engine.CadDatOp;
using Nts = NetTopologySuite.Geometries;

namespace LanriNex.Engine.CadDatOp
{
	// 面的整理：对象集转成面（环岛组合成一个多面），面的并集
	public static class PolsOp
	{
		// 对象所在的环岛组（图中的组）的标识，不在组里为 null
		public static Func<ObjDat, object> GroupOf = o => o.PolsGroup?.id;

		public static List<ObjDat> ToPols_(List<ObjDat> objs, bool again)
		{
			List<ObjDat> pols;
			return ToPols_(objs, out pols, again);
		}

		// 只留面（闭合且成面的）；同一环岛组的面合成一个对象（图形为外环减内环），合成的另放 pols。
		// again：折点已读过也重读
		public static List<ObjDat> ToPols_(List<ObjDat> objs, out List<ObjDat> pols, bool again)
		{
			List<ObjDat> r = new List<ObjDat>();
			pols = new List<ObjDat>();
			Dictionary<object, List<ObjDat>> groups = new Dictionary<object, List<ObjDat>>();
			foreach (ObjDat o in objs)
			{
				o.ReadVer_(again);
				if (!(o.ver.g is IPolygon))
				{
					continue;
				}
				object key = GroupOf(o);
				if (key == null)
				{
					r.Add(o);
				}
				else if (groups.ContainsKey(key))
				{
					groups[key].Add(o);
				}
				else
				{
					groups[key] = new List<ObjDat> { o };
				}
			}
			foreach (List<ObjDat> g in groups.Values)
			{
				if (g.Count == 1)
				{
					r.Add(g[0]);
					continue;
				}
				List<ObjDat> made = GetPolsDat(g).GetObjDatForSheelToNei();
				pols.AddRange(made);
				r.AddRange(made);
			}
			return r;
		}

		public static PolsDat GetPolsDat(List<ObjDat> objs)
		{
			return new PolsDat(objs);
		}

		// 环岛组的成员（读好折点）
		public static PolsDat GetPolsDat(GroupDat g)
		{
			List<ObjDat> objs = new List<ObjDat>();
			using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = g.id.Database.TransactionManager.StartTransaction())
			{
				foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId id in g.ids)
				{
					objs.Add(new ObjDat(tr.GetObject(id, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead), true, false));
				}
			}
			return new PolsDat(objs);
		}

		// 各面的并集，按连成一片的拆开，每片一个面（可带洞）
		public static List<OSGeo.OGR.Geometry> ForBJ2(List<ObjDat> objs)
		{
			List<Nts.Geometry> gs = objs.Select(o => NtsGeometry.Of(o.ver.g)).Where(g => g is Nts.Polygon).ToList();
			List<OSGeo.OGR.Geometry> r = new List<OSGeo.OGR.Geometry>();
			if (gs.Count == 0)
			{
				return r;
			}
			Nts.Geometry u = UnaryUnionOp.Union(gs);
			for (int i = 0; i < u.NumGeometries; i++)
			{
				if (u.GetGeometryN(i) is Nts.Polygon)
				{
					r.Add(new OSGeo.OGR.Geometry(u.GetGeometryN(i)));
				}
			}
			return r;
		}
	}
}
