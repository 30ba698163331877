namespace RalvoDor
{
	/// <summary>
	/// 记忆：图幅号（TFH）设置，ConfigPanels.SplitSettingsPanel 读写，确定时抄到引擎设置（SkyGIS.o.c）。
	/// </summary>
	public partial class 记忆
	{
		/// <summary>图幅的大小（米），X、Y 方向</summary>
		public int TFH分幅大小X = 250;
		public int TFH分幅大小Y = 250;
		/// <summary>坐标除以 10 的几次方（3 为公里）</summary>
		public int TFH小数点位X = 3;
		public int TFH小数点位Y = 3;
		/// <summary>图幅号里保留的小数位数，不大于小数点位</summary>
		public int TFH保留小数点X = 2;
		public int TFH保留小数点Y = 2;
		/// <summary>图幅号里 X、Y 各自删去的前几个字符（如带号）</summary>
		public int TFH删除X前缀;
		public int TFH删除Y前缀;
		/// <summary>先 Y 后 X</summary>
		public bool TFH颠倒XY = true;
		/// <summary>跨多个图幅时最多保留几个</summary>
		public int TFH最大保留数量 = 4;
	}
}
