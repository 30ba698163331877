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

		// 图中的一个环岛组：组的各面
		public PolsDat(GroupDat group, List<ObjDat> objs) : this(objs)
		{
			this.group = group;
		}

		public GroupDat group;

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

		// 外环大的在前，各外环的内环也大的在前
		public void SortPol()
		{
			pol = pol.OrderByDescending(p => p.obj.ver.g.Area).ToList();
			pol.ForEach(p => p.body = p.body.OrderByDescending(b => b.obj.ver.g.Area).ToList());
		}

		// 环岛溢出：与最大外环有面积相交却不在它里面的对象，各挂到 n 下
		public void 环岛溢出(LanriNex.Engine.DatError.NodeItem n)
		{
			for (int i = 1; i < pol.Count; i++)
			{
				if (!NtsOf(pol[0].obj).Covers(NtsOf(pol[i].obj)) && NtsOf(pol[0].obj).Intersection(NtsOf(pol[i].obj)).Area > 1e-8)
				{
					new LanriNex.Engine.DatError.NodeItem(pol[i].obj, n, true);
				}
			}
		}

		// 环岛内有重叠：同一外环里相互重叠的两个内环，每对挂到 n 下
		public void 环岛内有重叠(LanriNex.Engine.DatError.NodeItem n)
		{
			foreach (PolItem p in pol)
			{
				for (int i = 0; i < p.body.Count; i++)
				{
					for (int j = i + 1; j < p.body.Count; j++)
					{
						if (NtsOf(p.body[i].obj).Intersection(NtsOf(p.body[j].obj)).Area > 1e-8)
						{
							new LanriNex.Engine.DatError.NodeItem(new List<ObjDat> { p.body[i].obj, p.body[j].obj }, n, true);
						}
					}
				}
			}
		}

		// 有多个环岛：组里不止一个外环时，把各外环作一项挂到 n 下
		public void 有多个环岛(LanriNex.Engine.DatError.NodeItem n)
		{
			if (pol.Count > 1)
			{
				new LanriNex.Engine.DatError.NodeItem(pol.Select(p => p.obj).ToList(), n, true);
			}
		}

		// 组里的全部内环
		public List<ObjDat> GetNeiHuanBody()
		{
			return pol.SelectMany(p => p.body).Select(b => b.obj).ToList();
		}

		// 每个外环一个图形：外环减去其内环
		public List<IGeometry> GetGeometrys()
		{
			return GetObjDatForSheelToNei().Select(o => o.ver.g).ToList();
		}

		private static Nts.Geometry NtsOf(ObjDat o)
		{
			return NtsGeometry.Of(o.ver.g);
		}
	}
}
