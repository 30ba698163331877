using System.IO;
using RalvoDor;

namespace SkyGIS
{
	public static partial class o
	{
		/// <summary>引擎设置，存于 数据\SkyGIS.LOG</summary>
		public static 设置 c = 设置.读取();

		public partial class 设置 : 序列化支持
		{
			/// <summary>各注记命令按图层注记时所选的图层</summary>
			public string zjLayer1 = "";
			public string zjLayer2 = "";
			public string zjLayer3 = "";
			public string zjLayer4 = "";
			/// <summary>按属性批量分图层所选的图层</summary>
			public System.Collections.Generic.List<string> tool_lay分组图层 = new System.Collections.Generic.List<string>();

			public static 设置 读取()
			{
				string path = Path.Combine(AppHost.PluginPaths.插件目录, "数据", "SkyGIS.LOG");
				设置 s = 读<设置>(path) ?? new 设置();
				s.保存路径 = path;
				return s;
			}

			public void Save()
			{
				保存();
			}
		}
	}
}
