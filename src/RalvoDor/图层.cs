namespace RalvoDor
{
	/// <summary>
	/// 图层：当前图形中的一个图层。
	/// </summary>
	public class 图层
	{
		public string 名称;
	}
}
