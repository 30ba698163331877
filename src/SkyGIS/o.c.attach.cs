namespace SkyGIS
{
	public static partial class o
	{
		public partial class 设置
		{
			/// <summary>宗地编号检查（App.DatCheck.Check21Op）：地块边界多段线所在的图层</summary>
			public string z地块所在图层 = "";
			/// <summary>宗地编号（文字）所在的图层</summary>
			public string z编号所在图层 = "";
			/// <summary>为 true 时宗地编号取地块多段线自身的字段，不用编号文字</summary>
			public bool z使用宗地编号 = false;
		}
	}
}
