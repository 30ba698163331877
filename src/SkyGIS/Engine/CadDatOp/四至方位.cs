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

	// 闭合对象的四至方位：外框在拐角处分成几条边，每条边按朝外的方向归入东、南、西、北
	public class 四至方位
	{
		private readonly ObjVer ver;
		private readonly double 角度;

		// 外框的线段：从左上角的拐角起（没有拐角时从首点起），走向不变；末段的终点是另一个同坐标的点
		public List<V3dLine> lines = new List<V3dLine>();
		// 各方向的边上的线段（与 lines 中是同一些对象）
		public List<V3dLine> 东 = new List<V3dLine>();
		public List<V3dLine> 南 = new List<V3dLine>();
		public List<V3dLine> 西 = new List<V3dLine>();
		public List<V3dLine> 北 = new List<V3dLine>();
		// 挂在线段上的界址线、界址点对象
		public List<ObjDat> jzxs = new List<ObjDat>();
		public List<ObjDat> jzds = new List<ObjDat>();

		public 四至方位(ObjVer ver, double 角度)
		{
			this.ver = ver;
			this.角度 = 角度;
			List<BoundaryPoint> r = 四至坐标_按左上角排序();
			if (r.Count == 0)
			{
				r = 折点环();
				if (r.Count < 2)
				{
					return;
				}
				r.Add(new BoundaryPoint(r[0].x, r[0].y));
			}
			for (int i = 0; i + 1 < r.Count; i++)
			{
				lines.Add(new V3dLine(r[i], r[i + 1]) { par = ver.obj });
			}
			// 按拐角分边；拐角少于两个时每段自成一边
			List<BoundaryPoint> ring = r.Take(r.Count - 1).ToList();
			List<int> corners = 拐角(ring);
			List<List<V3dLine>> sides = new List<List<V3dLine>>();
			for (int i = 0; i < lines.Count; i++)
			{
				if (sides.Count == 0 || corners.Count < 2 || corners.Contains(i))
				{
					sides.Add(new List<V3dLine>());
				}
				sides[sides.Count - 1].Add(lines[i]);
			}
			double area = 0;
			foreach (V3dLine l in lines)
			{
				area += l.p1.x * l.p2.y - l.p2.x * l.p1.y;
			}
			foreach (List<V3dLine> side in sides)
			{
				double dx = side[side.Count - 1].p2.x - side[0].p1.x, dy = side[side.Count - 1].p2.y - side[0].p1.y;
				if (Math.Abs(dx) + Math.Abs(dy) < 1e-9)
				{
					side.ForEach(l => 方向(l.p2.x - l.p1.x, l.p2.y - l.p1.y, area).Add(l));
				}
				else
				{
					方向(dx, dy, area).AddRange(side);
				}
			}
		}

		// 沿 (dx, dy) 走的边朝外的方向（逆时针的外框朝右，顺时针的朝左）
		private List<V3dLine> 方向(double dx, double dy, double area)
		{
			double a = area > 0 ? Math.Atan2(-dx, dy) : Math.Atan2(dx, -dy);
			double deg = (a * 180 / Math.PI + 360) % 360;
			if (deg < 45 || deg >= 315)
			{
				return 东;
			}
			if (deg < 135)
			{
				return 北;
			}
			return deg < 225 ? 西 : 南;
		}

		// 每条线段记下它所属的四至（东、南、西、北）
		public void Create所属四至()
		{
			东.ForEach(l => l.所属四至 = "东");
			南.ForEach(l => l.所属四至 = "南");
			西.ForEach(l => l.所属四至 = "西");
			北.ForEach(l => l.所属四至 = "北");
		}

		// 外框的折点（闭合时去掉末尾重复的首点）
		private List<BoundaryPoint> 折点环()
		{
			return ver.IsPsClosed ? ver.ps.Take(ver.ps.Count - 1).ToList() : ver.ps.ToList();
		}

		// 拐角：偏离直线超过 角度 度的折点的序号
		private List<int> 拐角(List<BoundaryPoint> ring)
		{
			List<int> corners = new List<int>();
			for (int i = 0; ring.Count >= 3 && i < ring.Count; i++)
			{
				double a = Cal.angle(ring[i], ring[(i - 1 + ring.Count) % ring.Count], ring[(i + 1) % ring.Count]).Degrees360;
				if (Math.Abs(180 - a) > 角度)
				{
					corners.Add(i);
				}
			}
			return corners;
		}

		// 折点从最靠包围盒左上角的拐角起重排（走向不变，末尾再放首点）；没有拐角时为空
		public List<BoundaryPoint> 四至坐标_按左上角排序()
		{
			List<BoundaryPoint> ring = 折点环();
			List<int> corners = 拐角(ring);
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
