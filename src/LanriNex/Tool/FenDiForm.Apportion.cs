using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using NetTopologySuite.Geometries;
using SkyGe.GisBase;
using SkyGIS.Engine.CadDatOp;

namespace LanriNex.Tool
{
	using Geometry = NetTopologySuite.Geometries.Geometry; // the product's namespace Geometry (CoordinatePair, Polygons) would hide NTS's type
	public partial class FenDiForm
	{
		/// <summary>
		/// 按 par 的各份面积把面 pol 切成几块：切线垂直于文字 text 的方向，从该方向的一端依次切出各份，
		/// 不是数的份（zr、互邻）与最后一份分剩下的。各块放到该份的图层（空为原图层），带原面的字段。
		/// 各份之和超过面积时不切，返回 false。最后一个参数的原义不明（调用处给 false），不用
		/// </summary>
		public static bool ApportionPolygon(ObjDat pol, FGPar par, DBText text, bool b)
		{
			Polygon g = ObjVer.ToNts(pol.ver.ps, true) as Polygon;
			if (g == null || par.par.Count < 2)
			{
				return false;
			}
			double total = g.Area;
			List<gjftdat> shares = par.par.Where(t => IsNum(t.gjm)).Concat(par.par.Where(t => !IsNum(t.gjm))).ToList();
			double sum = shares.Where(t => IsNum(t.gjm)).Sum(t => double.Parse(t.gjm));
			if (sum > total * (1 + 1e-6))
			{
				return false;
			}
			double r = text == null ? 0 : text.Rotation;
			double dx = Math.Cos(r), dy = Math.Sin(r);
			double[] proj = g.Coordinates.Select(c => c.X * dx + c.Y * dy).ToArray();
			double min = proj.Min(), max = proj.Max();
			double side = (g.Coordinates.Min(c => c.Y * dx - c.X * dy) + g.Coordinates.Max(c => c.Y * dx - c.X * dy)) / 2;
			pol.ReadZD_(false);
			double cut = min, acc = 0;
			for (int k = 0; k < shares.Count; k++)
			{
				double next = max;
				if (k < shares.Count - 1 && IsNum(shares[k].gjm))
				{
					acc += double.Parse(shares[k].gjm);
					double lo = cut, hi = max;
					for (int it = 0; it < 60; it++)
					{
						double mid = (lo + hi) / 2;
						if (g.Intersection(Strip(min, mid, dx, dy, min, max, side)).Area < acc)
						{
							lo = mid;
						}
						else
						{
							hi = mid;
						}
					}
					next = (lo + hi) / 2;
				}
				else if (k < shares.Count - 1)
				{
					continue;
				}
				Geometry piece = g.Intersection(Strip(cut, next, dx, dy, min, max, side));
				string layer = shares[k].layname == "" ? pol.layerName : shares[k].layname;
				SkyGIS.o.d.layer.CreateLayer_(layer);
				foreach (Polygon p in Enumerable.Range(0, piece.NumGeometries).Select(piece.GetGeometryN).OfType<Polygon>())
				{
					List<BoundaryPoint> ring = ObjVer.ToPs(p.Shell.Coordinates);
					ring.RemoveAt(ring.Count - 1);
					ObjDat dat = ObjDat.CreatePolyline_(ring, pol.en.ColorIndex, layer, true);
					pol.zd.SaveObjZD_forDB(dat.en);
				}
				cut = next;
			}
			return true;
		}

		private static bool IsNum(string s)
		{
			double v;
			return double.TryParse(s, out v);
		}

		// 方向 (dx,dy) 上投影在 [a,b] 之间的带（够宽，盖住整个面），中线在垂直方向上投影为 s 处（面的中间）
		private static Polygon Strip(double a, double b, double dx, double dy, double min, double max, double s)
		{
			double w = (max - min + 1) * 1e3;
			double ex = -dy * w, ey = dx * w, ox = -dy * s, oy = dx * s;
			Coordinate p1 = new Coordinate(a * dx + ox + ex, a * dy + oy + ey), p2 = new Coordinate(b * dx + ox + ex, b * dy + oy + ey);
			Coordinate p3 = new Coordinate(b * dx + ox - ex, b * dy + oy - ey), p4 = new Coordinate(a * dx + ox - ex, a * dy + oy - ey);
			return ObjVer.Gf.CreatePolygon(new[] { p1, p2, p3, p4, p1.Copy() });
		}
	}
}
