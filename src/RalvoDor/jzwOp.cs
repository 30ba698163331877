namespace RalvoDor
{
	/// <summary>
	/// 建筑物类型的运算设置。
	/// </summary>
	public class jzwOp
	{
		/// <summary>
		/// 四至类别的关键字（jzw建筑物.四至类别 取其一，排在前的优先）和新建类型的面积系数。
		/// </summary>
		public static class jzwMode
		{
			public const string M_四至_墙壁内侧 = "墙壁内侧";
			public const string M_四至_墙壁外侧 = "墙壁外侧";
			// jzw建筑物.is四至类别key_不含墙壁 把 "中心线" 当作这一类
			public const string M_四至_中心线 = "中心线";
			public const string M_四至_其它 = "其它";
			public const string M_四至_共有建筑 = "共有建筑";
			public const string M_四至_自有建筑 = "自有建筑";

			/// <summary>新建类型的面积系数：建筑面积 = 占地面积 × 1（考虑楼层时再乘层数）</summary>
			public const string 默认面积系数 = "1";
		}
	}
}
