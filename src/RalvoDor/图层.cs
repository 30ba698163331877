namespace RalvoDor
{
	// 图层：图层管理器所管的对象
	public class 图层
	{
	}
}
