namespace RalvoDor
{
	/// <summary>
	/// 记忆：插件的用户配置，保存在 数据\记忆.LOG。
	/// </summary>
	public class 记忆 : 记忆支持
	{
	}
}
