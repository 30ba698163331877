using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.Runtime;

[assembly: ExtensionApplication(typeof(RalvoDor.AppHost))]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace RalvoDor
{
	/// <summary>
	/// 插件宿主：CAD 加载 App.dll 时调用 Initialize，读取配置并注册每个 [功能] 的默认命令。
	/// </summary>
	public partial class AppHost : IExtensionApplication
	{
		/// <summary>插件环境（插件目录等）</summary>
		public static 环境 PluginPaths = new 环境();

		/// <summary>记忆（用户配置）</summary>
		public static 记忆 AppContext = new 记忆();

		/// <summary>属性字典</summary>
		public static 字典操作 zd字典 = new 字典操作();

		public static void 读取记忆()
		{
			string path = Path.Combine(PluginPaths.插件目录, "数据", "记忆.LOG");
			AppContext = 序列化支持.读<记忆>(path) ?? new 记忆();
			AppContext.保存路径 = path;
		}

		public static void 读取字典()
		{
			zd字典 = 字典操作.读取记忆();
		}

		public void Initialize()
		{
			读取记忆();
			读取字典();
			读取字段();
			foreach (Type type in typeof(AppHost).Assembly.GetTypes().Where(t => t.IsDefined(typeof(功能组Attribute), false)))
			{
				object group = Activator.CreateInstance(type);
				foreach (MethodInfo m in type.GetMethods())
				{
					功能Attribute f = m.GetCustomAttribute<功能Attribute>();
					if (f != null && !string.IsNullOrEmpty(f.默认命令))
					{
						Utils.AddCommand(type.Name, f.默认命令, f.默认命令, CommandFlags.Modal, (CommandCallback)Delegate.CreateDelegate(typeof(CommandCallback), group, m));
					}
				}
			}
		}

		public void Terminate()
		{
		}
	}
}
