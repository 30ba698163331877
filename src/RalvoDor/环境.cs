using System.IO;

namespace RalvoDor
{
	/// <summary>
	/// 插件环境：插件目录是 App.dll 所在的文件夹，其中有 数据、地籍数据包、帮助文档。
	/// </summary>
	public class 环境
	{
		public string 插件目录 = Path.GetDirectoryName(typeof(环境).Assembly.Location);
	}
}
