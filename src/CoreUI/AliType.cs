namespace CoreUI
{
	/// <summary>
	/// 对齐方式（SkyTitlePanel 标题文字的位置）。
	/// </summary>
	public enum AliType
	{
		Left,
		Center,
		Right,
		Top,
		Bottom,
		Fill,
		FullTop
	}
}
