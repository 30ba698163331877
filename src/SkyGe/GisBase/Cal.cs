using System;
using System.Collections.Generic;

namespace SkyGe.GisBase
{
	// 平面几何计算
	public static class Cal
	{
		public static double Distance(BoundaryPoint a, BoundaryPoint b)
		{
			double dx = b.x - a.x, dy = b.y - a.y;
			return Math.Sqrt(dx * dx + dy * dy);
		}

		// 平面距离（点只有 x、y，与 Distance 相同）
		public static double Distance2(BoundaryPoint a, BoundaryPoint b)
		{
			return Distance(a, b);
		}

		// 折线长度
		public static double Distances(this List<BoundaryPoint> ps)
		{
			double sum = 0;
			for (int i = 1; i < ps.Count; i++)
			{
				sum += Distance(ps[i - 1], ps[i]);
			}
			return sum;
		}

		// 在 a 点，从 a->b 转到 a->c 的角度（逆时针为正）
		public static Angle angle(BoundaryPoint a, BoundaryPoint b, BoundaryPoint c)
		{
			double from = Math.Atan2(b.y - a.y, b.x - a.x);
			double to = Math.Atan2(c.y - a.y, c.x - a.x);
			return Angle.FromRadians(to - from);
		}

		// p 绕 center 逆时针转 angle
		public static BoundaryPoint Rotate(BoundaryPoint center, Angle angle, BoundaryPoint p)
		{
			double cos = Math.Cos(angle.Radians), sin = Math.Sin(angle.Radians);
			double dx = p.x - center.x, dy = p.y - center.y;
			return new BoundaryPoint(center.x + dx * cos - dy * sin, center.y + dx * sin + dy * cos);
		}

		// 沿 a->b 方向，从 b 再延长 len（len 为负则回缩）
		public static BoundaryPoint Extend(BoundaryPoint a, BoundaryPoint b, double len)
		{
			double d = Distance(a, b);
			return new BoundaryPoint(b.x + (b.x - a.x) / d * len, b.y + (b.y - a.y) / d * len);
		}

		// 把 a->b 方向转 angle 后，从 b 出发走 len
		public static BoundaryPoint RotateExtend(BoundaryPoint a, BoundaryPoint b, double len, Angle angle)
		{
			return Rotate(b, angle, Extend(a, b, len));
		}
	}
}
