using System.Collections.Generic;

namespace SkyGe.GisBase
{
	// 平面点（折点、界址点）。旧名 V3d，调用处已统一为 BoundaryPoint
	public class BoundaryPoint
	{
		public double x;
		public double y;
		public double bulge; // 凸度

		// 检查、标注时临时挂的数据
		public object tag;
		public double tagDis;
		public double tagAngle;
		public int tagIndex;
		public bool tagBool;
		public string tagText;
		public object Objdat;

		// 界址点
		public int index;
		public int JZDnum;
		public object jzd;
		public List<BoundaryPoint> tem共点队列 = new List<BoundaryPoint>();

		public BoundaryPoint()
		{
		}

		public BoundaryPoint(double x, double y)
		{
			this.x = x;
			this.y = y;
		}

		public BoundaryPoint Copy()
		{
			return (BoundaryPoint)MemberwiseClone();
		}

		public double Distance(BoundaryPoint p)
		{
			return Cal.Distance(this, p);
		}

		public double Distance2(BoundaryPoint p)
		{
			return Cal.Distance2(this, p);
		}

		// 从本点经 p 再延长 len（len 为负则回缩）
		public BoundaryPoint Extend(BoundaryPoint p, double len)
		{
			return Cal.Extend(this, p, len);
		}

		public BoundaryPoint RotateExtend(BoundaryPoint p, double len, Angle angle)
		{
			return Cal.RotateExtend(this, p, len, angle);
		}

		public bool is重叠(BoundaryPoint p, double tolerance)
		{
			return Cal.Distance(this, p) < tolerance;
		}

		public bool Sameto(BoundaryPoint p)
		{
			return x == p.x && y == p.y;
		}
	}
}
