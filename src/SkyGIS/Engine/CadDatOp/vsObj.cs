using System.Collections.Generic;
using SkyGe.GisBase;

namespace SkyGIS.Engine.CadDatOp
{
	// 一块图形（交集、差集的结果）：折点与面积
	public class vsObj
	{
		public List<BoundaryPoint> vs;
		public double Area;

		// 重叠检查时挂上：两个对象、所在图层、所属的重叠块
		public ObjDat tag_fw;
		public ObjDat tag_qsx;
		public string layer1 = "";
		public string layer2 = "";
		public vsObj tag_fw重叠区域_当前;
		public List<InterDat> tag_fw重叠区域_全部;
		public ObjDat 重叠判断对象1;
		public ObjDat 重叠判断对象2;

		public vsObj(List<BoundaryPoint> vs, double area)
		{
			this.vs = vs;
			Area = area;
		}
	}
}
