using System.Collections.Generic;
using SkyGe.GisBase;

namespace LanriNex.Engine
{
	/// <summary>四至线（四至方位的东、南、西、北各边）</summary>
	public static class SZLine
	{
		// 一边相连的线段连成折点串：各段的起点，末尾再加末段的终点
		public static List<BoundaryPoint> V3dLineToListV3d(List<V3dLine> lines)
		{
			List<BoundaryPoint> ps = new List<BoundaryPoint>();
			foreach (V3dLine l in lines)
			{
				ps.Add(l.p1);
			}
			if (lines.Count > 0)
			{
				ps.Add(lines[lines.Count - 1].p2);
			}
			return ps;
		}
	}
}
