using System;
using SkyGe.GisBase;

namespace GisMath
{
	public static class GisSelect
	{
		// 点是否在多边形 ps（首尾相连）内，落在边上也算在内
		public static bool PointInGeometry(BoundaryPoint p, BoundaryPoint[] ps)
		{
			bool inside = false;
			for (int i = 0, j = ps.Length - 1; i < ps.Length; j = i++)
			{
				BoundaryPoint a = ps[i], b = ps[j];
				double cross = (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
				if (cross == 0 && p.x >= Math.Min(a.x, b.x) && p.x <= Math.Max(a.x, b.x) && p.y >= Math.Min(a.y, b.y) && p.y <= Math.Max(a.y, b.y))
				{
					return true;
				}
				if ((a.y > p.y) != (b.y > p.y) && p.x < (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x)
				{
					inside = !inside;
				}
			}
			return inside;
		}
	}
}
