using System.Collections.Generic;
using System.Linq;
using GeoAPI.Geometries;
using NetTopologySuite.Operation.Union;
using SkyGIS.Engine.CadDatOp;
using Nts = NetTopologySuite.Geometries;

namespace LanriNex.Engine.CadDatOp
{
	// 一个环岛组（多面）：组内闭合对象按包含关系分层，外层为外环，外环里直接包着的为内环（洞），洞里的又为外环
	public class PolsDat
	{
		public List<ObjDat> dats;
		public List<PolItem> pol = new List<PolItem>();
		public ObjDat gop; // 组的对象：组的字段存在它上面
		private readonly HashSet<ObjDat> holes = new HashSet<ObjDat>();

		public PolsDat(List<ObjDat> objs)
		{
			dats = objs.Where(o => o.ver.g is IPolygon).ToList();
			List<PolItem> items = dats.OrderByDescending(o => o.ver.g.Area).Select(o => new PolItem(o)).ToList();
			Dictionary<PolItem, int> depth = new Dictionary<PolItem, int>();
			for (int i = 0; i < items.Count; i++)
			{
				PolItem par = null;
				for (int j = i - 1; j >= 0 && par == null; j--)
				{
					if (NtsOf(items[j].obj).Covers(NtsOf(items[i].obj)))
					{
						par = items[j];
					}
				}
				depth[items[i]] = par == null ? 0 : depth[par] + 1;
				if (depth[items[i]] % 2 == 0)
				{
					pol.Add(items[i]);
				}
				else
				{
					par.body.Add(items[i]);
					holes.Add(items[i].obj);
				}
			}
		}

		// 是内环（洞）；图中的对象按图元认
		public bool IsBody(ObjDat o)
		{
			return holes.Contains(o) || !o.id.IsNull && holes.Any(h => h.id == o.id);
		}

		// 每个外环一个对象（外环的图元），图形为外环减去其内环；大的在前
		public List<ObjDat> GetObjDatForSheelToNei()
		{
			List<ObjDat> r = new List<ObjDat>();
			foreach (PolItem p in pol)
			{
				ObjDat o = p.obj.db_ != null ? new ObjDat(p.obj.db_, true, true) : new ObjDat(p.obj.ver.ps.ToList());
				Nts.Geometry g = NtsOf(p.obj);
				if (p.body.Count > 0)
				{
					g = g.Difference(UnaryUnionOp.Union(p.body.Select(b => NtsOf(b.obj)).ToList()));
				}
				o.ver.Setg_(NtsGeometry.Wrap(g));
				r.Add(o);
			}
			return r;
		}

		private static Nts.Geometry NtsOf(ObjDat o)
		{
			return NtsGeometry.Of(o.ver.g);
		}
	}
}
