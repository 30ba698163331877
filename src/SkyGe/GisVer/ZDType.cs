namespace SkyGe.GisVer
{
	// 字段的值类别
	public enum ZDType
	{
		Text,
		Int,
		Double
	}
}
