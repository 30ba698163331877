namespace LanriNex
{
	/// <summary>CAD 颜色（AutoCAD 颜色索引）</summary>
	public enum CADColor
	{
		Red = 1,
		Yellow = 2,
		Green = 3,
		Cyan = 4,
		Blue = 5,
		Magenta = 6,
		White = 7,
	}
}
