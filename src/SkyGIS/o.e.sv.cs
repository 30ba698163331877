namespace SkyGIS
{
	public static partial class o
	{
		public static partial class e
		{
			/// <summary>当前图纸的文件变量</summary>
			public static readonly LanriNex.Engine.Exp.SysVar sv = new LanriNex.Engine.Exp.SysVar();
		}
	}
}
