using System;
using System.Collections.Generic;
using System.Linq;
using SkyGe.GisBase;

namespace SkyGIS.Engine.CadDatOp
{
	public partial class ObjVer
	{
		// 对象的四至（界址线、界址点与四个方向的边，由 Get四至方位2 求得）
		public 四至方位 四至;

		// 四至方位：拐角（偏离直线超过 角度 度的折点）
		public 四至方位 Get四至方位2(double 角度)
		{
			return new 四至方位(this, 角度);
		}
	}

	// 闭合对象的四至方位
	public class 四至方位
	{
		private readonly ObjVer ver;
		private readonly double 角度;

		public 四至方位(ObjVer ver, double 角度)
		{
			this.ver = ver;
			this.角度 = 角度;
		}

		// 折点从最靠包围盒左上角的拐角起重排（走向不变，末尾再放首点）；没有拐角时为空
		public List<BoundaryPoint> 四至坐标_按左上角排序()
		{
			List<BoundaryPoint> ring = ver.IsPsClosed ? ver.ps.Take(ver.ps.Count - 1).ToList() : ver.ps.ToList();
			List<int> corners = new List<int>();
			for (int i = 0; ring.Count >= 3 && i < ring.Count; i++)
			{
				double a = Cal.angle(ring[i], ring[(i - 1 + ring.Count) % ring.Count], ring[(i + 1) % ring.Count]).Degrees360;
				if (Math.Abs(180 - a) > 角度)
				{
					corners.Add(i);
				}
			}
			if (corners.Count == 0)
			{
				return new List<BoundaryPoint>();
			}
			double minX = ring.Min(p => p.x), maxY = ring.Max(p => p.y);
			int k = corners.OrderBy(i => Math.Pow(ring[i].x - minX, 2) + Math.Pow(maxY - ring[i].y, 2)).First();
			List<BoundaryPoint> r = ring.Skip(k).Concat(ring.Take(k)).ToList();
			r.Add(new BoundaryPoint(r[0].x, r[0].y));
			return r;
		}
	}
}
