using LanriNex.Engine.Exp;

namespace SkyGIS
{
	public static partial class o
	{
		public static partial class d
		{
			/// <summary>当前图纸的文字样式</summary>
			public static FontTabs font
			{
				get { return new FontTabs(db); }
			}
		}
	}
}
