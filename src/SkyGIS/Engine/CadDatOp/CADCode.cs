namespace SkyGIS.Engine.CadDatOp
{
	// 字段的类别（来源、编码）。读字段时不分类别，只随字段记下
	public enum CADCode
	{
		All = 0,
		NotSetting = 1,
		none测试使用 = 2,
		无效无法确定 = 3,
		ZD = 4,
		GBK = 5,
		小区宗地 = 6,
		XdataValue = 7,
		UInt返回Str = 8,
		被套索范围 = 9,
		ExtendedDataAsciiString = 1000, // XData 字符串
		CODE_扩展数据 = ExtendedDataAsciiString,
		CODE_扩展数据坐标 = 1010, // XData 坐标，值记为 "x,y,z"
	}
}
