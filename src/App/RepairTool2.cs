using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NetTopologySuite.Geometries;
using RalvoDor;
using SkyGe.GisBase;
using SkyGIS.Engine.CadDatOp;

namespace App
{
	using Geometry = NetTopologySuite.Geometries.Geometry; // the product's namespace Geometry (CoordinatePair, Polygons) would hide NTS's type
	/// <summary>
	/// 重叠与缝隙检测修复：先拓扑重构（拓扑设置的容差），再把后面的面与前面的面重叠的部分从后面的面中减去，
	/// 面与面之间小于最小面积的缝隙（并起来后的洞）并入与它共边最长的面。对话框按图层选面
	/// </summary>
	public class RepairTool2 : LayerParamForm
	{
		public RepairTool2() : base("重叠与缝隙检测修复")
		{
			AddNumber("最小面积", AppHost.AppContext.tp拓扑.zxmj最小面积);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			if (isOK)
			{
				AppHost.AppContext.tp拓扑.zxmj最小面积 = Number("最小面积");
				SkyGIS.o.t(delegate (object tr)
				{
					Repair(拓扑重构.ReadLayers(SelectedLayers));
				});
			}
		}

		public static void Repair(List<ObjDat> objs)
		{
			tpConfig tp = AppHost.AppContext.tp拓扑;
			List<ObjDat> pols = objs.Where(o => o.en is Autodesk.AutoCAD.DatabaseServices.Polyline).ToList();
			LanriNex.CADBase.Engine.CadDatOp.XiuFu.重构(pols, false, tp.tprc拓扑容差, tp.jjrc夹角容差);
			pols = pols.Where(o => o.ver.isClosed || o.ver.IsPsClosed).ToList();
			List<Geometry> gs = pols.Select(o => ObjVer.ToNts(o.ver.ps, true)).ToList();
			int overlaps = 0, gaps = 0;
			for (int j = 0; j < gs.Count; j++)
			{
				for (int i = 0; i < j; i++)
				{
					if (gs[i] is Polygon && gs[j] is Polygon && gs[j].Intersection(gs[i]).Area > 1e-9)
					{
						gs[j] = Largest(gs[j].Difference(gs[i]));
						overlaps++;
					}
				}
			}
			Geometry all = ObjVer.Gf.BuildGeometry(gs.OfType<Polygon>().ToList()).Union();
			foreach (Polygon p in Parts(all))
			{
				foreach (LinearRing hole in p.Holes)
				{
					Polygon gap = ObjVer.Gf.CreatePolygon(hole.Coordinates);
					if (gap.Area >= tp.zxmj最小面积)
					{
						continue;
					}
					int best = -1;
					double len = 0;
					for (int k = 0; k < gs.Count; k++)
					{
						double l = gs[k] is Polygon ? gs[k].Buffer(tp.tprc拓扑容差).Intersection(hole).Length : 0;
						if (l > len)
						{
							len = l;
							best = k;
						}
					}
					if (best >= 0)
					{
						gs[best] = Largest(gs[best].Union(gap));
						gaps++;
					}
				}
			}
			for (int k = 0; k < pols.Count; k++)
			{
				if (gs[k] is Polygon && !gs[k].EqualsExact(ObjVer.ToNts(pols[k].ver.ps, true)))
				{
					List<BoundaryPoint> ring = ObjVer.ToPs(((Polygon)gs[k]).Shell.Coordinates);
					pols[k].ver.ps = ring;
					pols[k].en.UpgradeOpen();
					pols[k].ver.SaveVer_();
					pols[k].ver.Setg_(null);
				}
			}
			SkyGIS.o.e.sel.OutMsg(string.Format("修复重叠{0}处，缝隙{1}处", overlaps, gaps));
		}

		private static IEnumerable<Polygon> Parts(Geometry g)
		{
			return Enumerable.Range(0, g.NumGeometries).Select(g.GetGeometryN).OfType<Polygon>();
		}

		private static Geometry Largest(Geometry g)
		{
			return (Geometry)Parts(g).OrderByDescending(p => p.Area).FirstOrDefault() ?? g;
		}
	}
}
