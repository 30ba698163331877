using System.Collections.Generic;
using SkyGe.GisBase;

namespace SkyGIS.Engine.CadDatOp
{
	// 一块图形（交集、差集的结果）：折点与面积
	public class vsObj
	{
		public List<BoundaryPoint> vs;
		public double Area;

		public vsObj(List<BoundaryPoint> vs, double area)
		{
			this.vs = vs;
			Area = area;
		}
	}
}
