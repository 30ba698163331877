namespace RalvoDor
{
	public partial class 记忆
	{
		/// <summary>自然幢绘制：多个轮廓的一幢绘为一个多面</summary>
		public bool zrz绘制多面;
	}
}
