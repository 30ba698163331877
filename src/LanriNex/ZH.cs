namespace LanriNex
{
	// 单位换算
	public static class ZH
	{
		// 平方米换算为亩（1 亩 = 10000/15 平方米）
		public static double m2toMu(double m2)
		{
			return m2 * 15 / 10000;
		}
	}
}
