using System.Collections.Generic;

namespace SkyGIS.Engine.CadDatOp
{
	// 两图形相交（或相减）结果的一块：图形 g、其折点、面积，typeInt 为 g 的 OGC 类别（3 面，6 多面）
	public class InterDat
	{
		public GeoAPI.Geometries.IGeometry g;
		public List<vsObj> vs = new List<vsObj>();
		public double Arge;
		public int typeInt;
		public InterType type; // 面块与两个对象的关系
	}

	public enum InterType { 其他, 面重合, 面被包含 }
}
