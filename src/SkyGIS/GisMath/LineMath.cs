using System;
using System.Collections.Generic;
using SkyGe.GisBase;

namespace SkyGIS.GisMath
{
	// 点、线段、多边形之间的距离
	public static class LineMath
	{
		// p 到线段 ab 的最短距离，foot 为线段上的最近点（垂足落在线段外时取端点）
		public static double GetPointXJ(BoundaryPoint a, BoundaryPoint b, BoundaryPoint p, ref BoundaryPoint foot)
		{
			double dx = b.x - a.x, dy = b.y - a.y;
			double len2 = dx * dx + dy * dy;
			double t = len2 == 0 ? 0 : ((p.x - a.x) * dx + (p.y - a.y) * dy) / len2;
			t = Math.Max(0, Math.Min(1, t));
			foot = new BoundaryPoint(a.x + t * dx, a.y + t * dy);
			return Cal.Distance(p, foot);
		}

		// p 到折线 ps 的最短距离
		public static double GetPointXJ(List<BoundaryPoint> ps, BoundaryPoint p)
		{
			double min = double.MaxValue;
			BoundaryPoint foot = null;
			for (int i = 1; i < ps.Count; i++)
			{
				min = Math.Min(min, GetPointXJ(ps[i - 1], ps[i], p, ref foot));
			}
			return min;
		}

		// p 到线段 ab 的最短距离
		public static double GetPointMinDis(BoundaryPoint a, BoundaryPoint b, BoundaryPoint p)
		{
			BoundaryPoint foot = null;
			return GetPointXJ(a, b, p, ref foot);
		}

		// p 到多边形 ps 边界（首尾相连）的最短距离，nearest 为边界上的最近点
		public static double GetPointPolMinDis(List<BoundaryPoint> ps, BoundaryPoint p, ref BoundaryPoint nearest)
		{
			double min = double.MaxValue;
			BoundaryPoint foot = null;
			for (int i = 0; i < ps.Count; i++)
			{
				double d = GetPointXJ(ps[i], ps[(i + 1) % ps.Count], p, ref foot);
				if (d < min)
				{
					min = d;
					nearest = foot;
				}
			}
			return min;
		}

		public static double GetPointPolMinDis(List<BoundaryPoint> ps, BoundaryPoint p)
		{
			BoundaryPoint nearest = null;
			return GetPointPolMinDis(ps, p, ref nearest);
		}

		// 线段 v1v2 与多边形 ps 边界的最短距离（二者不相交时）
		public static LineDisDat 线与多边形的最短距离(List<BoundaryPoint> ps, BoundaryPoint v1, BoundaryPoint v2)
		{
			LineDisDat best = new LineDisDat() { dis = double.MaxValue };
			BoundaryPoint foot = null;
			for (int i = 0; i < ps.Count; i++)
			{
				BoundaryPoint a = ps[i], b = ps[(i + 1) % ps.Count];
				double d = GetPointXJ(v1, v2, a, ref foot);
				if (d < best.dis) { best.dis = d; best.v1 = foot; best.v2 = a; }
				d = GetPointXJ(v1, v2, b, ref foot);
				if (d < best.dis) { best.dis = d; best.v1 = foot; best.v2 = b; }
				d = GetPointXJ(a, b, v1, ref foot);
				if (d < best.dis) { best.dis = d; best.v1 = v1; best.v2 = foot; }
				d = GetPointXJ(a, b, v2, ref foot);
				if (d < best.dis) { best.dis = d; best.v1 = v2; best.v2 = foot; }
			}
			return best;
		}
	}
}
