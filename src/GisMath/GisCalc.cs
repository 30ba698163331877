using System.Collections.Generic;
using SkyGe.GisBase;

namespace GisMath
{
	public static class GisCalc
	{
		// 多边形走向：顺时针 1，逆时针 -1，退化 0（以 cen 为原点算有向面积；fw重构为顺时针 时 CadCheckRules 把 -1 的翻过来）
		public static int ClockWise(List<BoundaryPoint> ps, BoundaryPoint cen)
		{
			double area = 0;
			for (int i = 0; i < ps.Count; i++)
			{
				BoundaryPoint a = ps[i], b = ps[(i + 1) % ps.Count];
				area += (a.x - cen.x) * (b.y - cen.y) - (b.x - cen.x) * (a.y - cen.y);
			}
			return area < 0 ? 1 : area > 0 ? -1 : 0;
		}
	}
}
