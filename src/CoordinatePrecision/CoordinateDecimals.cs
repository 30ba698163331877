namespace CoordinatePrecision
{
	// 坐标文字的小数位：它的字数是小数位数（WorldFileData.Get00 按此补 0），默认 3 位（到毫米）
	public static class CoordinateDecimals
	{
		public static string DecimalZeros = "000";
	}
}
