using System;
using SkyGe.GisBase;

namespace SkyGIS.GisMath
{
	// 线段求交
	public static class LineMath1
	{
		// 线段 ab 与 cd 的交点，不相交（或平行）返回 null；端点外 reduceCrossDis 以内也算相交
		public static BoundaryPoint GetLineIntersect(BoundaryPoint a, BoundaryPoint b, BoundaryPoint c, BoundaryPoint d, double reduceCrossDis)
		{
			double rx = b.x - a.x, ry = b.y - a.y;
			double sx = d.x - c.x, sy = d.y - c.y;
			double den = rx * sy - ry * sx;
			if (den == 0)
			{
				return null;
			}
			double t = ((c.x - a.x) * sy - (c.y - a.y) * sx) / den;
			double u = ((c.x - a.x) * ry - (c.y - a.y) * rx) / den;
			double tt = reduceCrossDis / Math.Sqrt(rx * rx + ry * ry);
			double tu = reduceCrossDis / Math.Sqrt(sx * sx + sy * sy);
			if (t < -tt || t > 1 + tt || u < -tu || u > 1 + tu)
			{
				return null;
			}
			return new BoundaryPoint(a.x + t * rx, a.y + t * ry);
		}

		// 线段 v1v2 与多边形 ps 边界（首尾相连）的交点中离 v1 最近的一个，没有则返回 null
		public static BoundaryPoint PointToPolygonIntersectMin(BoundaryPoint[] ps, BoundaryPoint v1, BoundaryPoint v2)
		{
			BoundaryPoint best = null;
			double min = double.MaxValue;
			for (int i = 0; i < ps.Length; i++)
			{
				BoundaryPoint p = GetLineIntersect(v1, v2, ps[i], ps[(i + 1) % ps.Length], 1e-8);
				if (p != null && Cal.Distance(v1, p) < min)
				{
					min = Cal.Distance(v1, p);
					best = p;
				}
			}
			return best;
		}
	}
}
