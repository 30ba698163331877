namespace LanriNex
{
	// AutoCAD 颜色号
	public static class CADColorIndex
	{
		public const int 红 = 1;
		public const int 黄 = 2;
		public const int 绿 = 3;
		public const int 白 = 7;
		public const int 随图层 = 256;
	}
}
