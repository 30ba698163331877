using System.Collections.Generic;

namespace SkyGIS.Engine.CadDatOp
{
	// 两图形相交的结果：各块图形、总面积，typeInt 为结果的维数类别（3 及以上为面）
	public class InterDat
	{
		public List<vsObj> vs = new List<vsObj>();
		public double Arge;
		public int typeInt;
	}
}
