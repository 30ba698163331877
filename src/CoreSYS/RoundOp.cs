using System;
using System.Globalization;

namespace CoreSYS
{
	public enum RoundType
	{
		四舍五入
	}

	// 数值按位数取舍
	public static class RoundOp
	{
		public static double Round(double v, int digits, RoundType type)
		{
			return Math.Round(v, digits, MidpointRounding.AwayFromZero);
		}

		// 取舍后的文本，小数位补足
		public static string RoundText(double v, int digits, RoundType type)
		{
			return Round(v, digits, type).ToString("F" + digits, CultureInfo.InvariantCulture);
		}

		public static double Round_四舍五入(double v, int digits)
		{
			return Round(v, digits, RoundType.四舍五入);
		}
	}
}
