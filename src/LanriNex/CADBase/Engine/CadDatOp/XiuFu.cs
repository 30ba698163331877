using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using SkyGe.GisBase;
using SkyGIS.Engine.CadDatOp;
using SkyGIS.GisMath;

namespace LanriNex.CADBase.Engine.CadDatOp
{
	/// <summary>拓扑修复</summary>
	public static class XiuFu
	{
		/// <summary>
		/// 拓扑重构：各多段线的折点在容差 rc 内并成同一点，落在别的多段线边上（rc 内）的折点移到边上、
		/// 并插入那条边，再去掉重合点和回头线（夹角容差 angrc，度），改动的写回图形。
		/// bool 参数的原义不明（调用处都给 false），这里不用
		/// </summary>
		public static void 重构(List<ObjDat> objs, bool b, double rc, double angrc)
		{
			List<ObjDat> pls = objs.Where(o => o.en is Polyline && !o.en.IsErased).ToList();
			Dictionary<ObjDat, List<BoundaryPoint>> old = new Dictionary<ObjDat, List<BoundaryPoint>>();
			foreach (ObjDat o in pls)
			{
				o.ReadVer_(false);
				old[o] = o.ver.ps.Select(p => p.Copy()).ToList();
			}
			// 1. 折点并到先来的点上
			List<BoundaryPoint> anchors = new List<BoundaryPoint>();
			foreach (ObjDat o in pls)
			{
				foreach (BoundaryPoint p in o.ver.ps)
				{
					BoundaryPoint a = anchors.FirstOrDefault(q => Cal.Distance(q, p) <= rc);
					if (a == null)
					{
						anchors.Add(new BoundaryPoint(p.x, p.y));
					}
					else
					{
						p.x = a.x;
						p.y = a.y;
					}
				}
			}
			// 2. 靠近别的线的边的折点移到边上
			foreach (ObjDat o in pls)
			{
				foreach (BoundaryPoint p in o.ver.ps)
				{
					foreach (ObjDat other in pls)
					{
						if (other == o || !other.ver.box.包围盒是否重叠(new SortBox(new[] { p }), rc))
						{
							continue;
						}
						BoundaryPoint foot = null;
						List<BoundaryPoint> ops = other.ver.ps;
						for (int i = 1; i < ops.Count; i++)
						{
							double d = LineMath.GetPointXJ(ops[i - 1], ops[i], p, ref foot);
							if (d > 0 && d <= rc && !foot.Sameto(ops[i - 1]) && !foot.Sameto(ops[i]))
							{
								p.x = foot.x;
								p.y = foot.y;
							}
						}
					}
				}
			}
			// 3. 别的线的折点落在边上的，插入这条边
			foreach (ObjDat o in pls)
			{
				List<BoundaryPoint> others = pls.Where(t => t != o).SelectMany(t => t.ver.ps).ToList();
				List<BoundaryPoint> ps = o.ver.ps;
				List<BoundaryPoint> r = new List<BoundaryPoint>();
				for (int i = 0; i < ps.Count; i++)
				{
					if (i > 0)
					{
						BoundaryPoint a = ps[i - 1], c = ps[i];
						BoundaryPoint foot = null;
						List<BoundaryPoint> on = others.Where(p => !p.Sameto(a) && !p.Sameto(c)
							&& LineMath.GetPointXJ(a, c, p, ref foot) <= rc && !foot.Sameto(a) && !foot.Sameto(c))
							.GroupBy(p => new { p.x, p.y }).Select(g => g.First())
							.OrderBy(p => Cal.Distance(a, p)).ToList();
						r.AddRange(on.Select(p => new BoundaryPoint(p.x, p.y)));
					}
					r.Add(ps[i]);
				}
				// 4. 去重合点、回头线
				List<BoundaryPoint> errors;
				List<List<BoundaryPoint>> backs;
				if (r.Count >= 3)
				{
					r = RalvoDor.矢量处理.Get重叠点(r, rc / 10, out errors);
					r = RalvoDor.矢量处理.Get回头线(r, rc / 10, angrc, out backs);
				}
				r = RalvoDor.矢量处理.Get重叠点(r, rc / 10, out errors);
				List<BoundaryPoint> was = old[o];
				bool same = r.Count == was.Count && r.Zip(was, (p, q) => p.Sameto(q)).All(x => x);
				if (!same && r.Count >= 2)
				{
					o.ver.ps = r;
					o.en.UpgradeOpen();
					o.ver.SaveVer_();
					o.ver.Setg_(null);
				}
				else
				{
					o.ver.ps = r.Count >= 2 ? r : o.ver.ps;
				}
			}
		}
	}
}
