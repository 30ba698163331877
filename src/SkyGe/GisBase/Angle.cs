using System;

namespace SkyGe.GisBase
{
	// 角度，内部存弧度，逆时针为正
	public struct Angle
	{
		public double Radians;

		public Angle(double radians)
		{
			Radians = radians;
		}

		// 化到 [0, 360) 的度数
		public double Degrees360
		{
			get
			{
				double d = Radians * 180 / Math.PI % 360;
				return d < 0 ? d + 360 : d;
			}
		}

		public static Angle FromRadians(double radians)
		{
			return new Angle(radians);
		}

		public static Angle FromDegrees(double degrees)
		{
			return new Angle(degrees * Math.PI / 180);
		}

		public static Angle FromDegrees360(double degrees)
		{
			degrees %= 360;
			return FromDegrees(degrees < 0 ? degrees + 360 : degrees);
		}
	}
}
