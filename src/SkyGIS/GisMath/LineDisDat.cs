using SkyGe.GisBase;

namespace SkyGIS.GisMath
{
	// 线段到多边形的最近距离结果
	public class LineDisDat
	{
		public BoundaryPoint v1;  // 线段上的点
		public BoundaryPoint v2;  // 多边形上的点
		public double dis;        // v1 到 v2 的距离
		public double coutDis;    // 沿线累计距离（调用处填写）
		public int p;             // 线段序号（调用处填写）
	}
}
