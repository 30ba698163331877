namespace ParcelLabeling
{
	internal partial class BoundaryBuilder
	{
		// 面积、长度、层高写入注记与报表时保留两位小数
		public static string FormatNumber(double v)
		{
			return CoreSYS.RoundOp.RoundText(v, 2, CoreSYS.RoundType.四舍五入);
		}

		public static double RoundValue(double v)
		{
			return CoreSYS.RoundOp.Round(v, 2, CoreSYS.RoundType.四舍五入);
		}
	}
}
