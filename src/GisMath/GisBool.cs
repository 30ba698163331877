using SkyGIS.GisMath;
using SkyGe.GisBase;

namespace GisMath
{
	public static class GisBool
	{
		// 点是否落在折线 ps 上（距离不超过 tolerance）
		public static bool PointInLines(BoundaryPoint p, BoundaryPoint[] ps, double tolerance)
		{
			BoundaryPoint foot = null;
			for (int i = 1; i < ps.Length; i++)
			{
				if (LineMath.GetPointXJ(ps[i - 1], ps[i], p, ref foot) <= tolerance)
				{
					return true;
				}
			}
			return false;
		}
	}
}
