namespace CoreUI
{
	/// <summary>
	/// 方向（SkyTitlePanel 的布局方向）。
	/// </summary>
	public enum Direction
	{
		Horizontal,
		Top,
		Bottom,
		Left,
		Center,
		East,
		UpToDown,
		UPDown,
		Vertical,
		事件,
		LeftToRight,
		Up
	}
}
