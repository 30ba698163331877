using System;

namespace SkyGe.GisBase
{
	// 线段（四至边、界址线）
	public class V3dLine
	{
		public BoundaryPoint p1;
		public BoundaryPoint p2;

		public object par;     // 所属对象
		public object jzx;     // 界址线对象
		public object jzd;     // 界址点对象
		public object tagObj;
		public string tagText;

		public bool 共线;
		public V3dLine 共线对象;

		// 四至计算时填写
		public string 所属四至;
		public string sz四至朝向名称;
		public double 朝向角度;
		public string 朝向角度名称;
		public double 走向角度;
		public string 走向方位;

		public V3dLine(BoundaryPoint p1, BoundaryPoint p2)
		{
			this.p1 = p1;
			this.p2 = p2;
		}

		// 长度
		public double Dis
		{
			get { return Cal.Distance(p1, p2); }
		}

		// 两段在同一直线上（端点到对方直线的距离都小于容差）且有重叠部分
		public bool 是否共线(V3dLine other, double tolerance)
		{
			double len = Dis;
			double dx = (p2.x - p1.x) / len, dy = (p2.y - p1.y) / len;
			double s1 = (other.p1.x - p1.x) * dx + (other.p1.y - p1.y) * dy;
			double s2 = (other.p2.x - p1.x) * dx + (other.p2.y - p1.y) * dy;
			double h1 = (other.p1.y - p1.y) * dx - (other.p1.x - p1.x) * dy;
			double h2 = (other.p2.y - p1.y) * dx - (other.p2.x - p1.x) * dy;
			if (Math.Abs(h1) > tolerance || Math.Abs(h2) > tolerance)
			{
				return false;
			}
			return Math.Min(Math.Max(s1, s2), len) - Math.Max(Math.Min(s1, s2), 0) > tolerance;
		}
	}
}
