namespace LanriNex.FireSteep
{
	// CASS 侧的开关
	public static class CassHelp
	{
		// 属性实时查看器开着（sxtc 切换，设置 sx启用属性实时查看器 记着）
		public static bool isOffSXView;
	}
}
