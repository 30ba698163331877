namespace LanriNex.Engine.Exp
{
	// 导入导出的数据格式
	public enum GisExp
	{
		shp
	}
}
