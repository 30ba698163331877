namespace LanriNex
{
	/// <summary>AutoCAD 颜色索引</summary>
	public static class CADColorIndex
	{
		public const int 黄 = 2;
		public const int 随图层 = 256;
	}
}
