namespace LanriNex
{
	// 引擎的环境：d 为引擎设置（即 SkyGIS.o.c）
	public static class EngineContext
	{
		public static SkyGIS.o.设置 d
		{
			get { return SkyGIS.o.c; }
		}
	}
}
