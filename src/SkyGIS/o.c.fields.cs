namespace SkyGIS
{
	public static partial class o
	{
		public partial class 设置
		{
			/// <summary>图幅号（TFH）设置：由 记忆 的同名设置抄来（ConfigPanels.SplitSettingsPanel），SortBox.GetTFH 的参数</summary>
			public int TFH分幅大小X = 250;
			public int TFH分幅大小Y = 250;
			public int TFH小数点位X = 3;
			public int TFH小数点位Y = 3;
			public int TFH保留小数点X = 2;
			public int TFH保留小数点Y = 2;
			public int TFH删除X前缀;
			public int TFH删除Y前缀;
			public bool TFH颠倒XY = true;
			public int TFH最大保留数量 = 4;
		}
	}
}
