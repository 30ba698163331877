/*
 * Supplies the help command group, where each method is one entry labelled by its 功能 attribute and
 * ordered by 排序. One entry copies a bundled data package from the plugin directory to a folder the
 * user picks. Three entries open a bundled manual, a bundled flow chart or a web page. Another
 * puts a number on the clipboard and shows a message.
 */
using System.IO;
using System.Windows.Forms;
using CoreSYS;

namespace RalvoDor
{
	[功能组(图标 = "资源\\模块.png", 排序 = 6, 功能名称 = "帮助")]
	public class 帮助
	{


		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[功能(图标 = "资源\\功能.png", 功能名称 = "导出演示数据", 默认命令 = "b1",排序 = 1)]
		public void b1()
		{
            string str3 = Path.Combine(AppHost.PluginPaths.插件目录, "地籍数据包");
            string str = (string)OSEnvironment.OpenDirectory("导出地籍数据到", "");
            // A cancelled folder dialog gives an empty string, and a null or missing path fails
            // Directory.Exists, so nothing is created or copied unless an existing folder was
            // chosen.
            if (str == "" || !System.IO.Directory.Exists(str))
            {
                return;
            }
            // The copy goes into a subfolder named like the source, so the chosen folder gains
            // only one new entry.
            string str2 = Path.Combine(str, "地籍数据包");
            OSEnvironment.CreateDirectory(str2);
            OSEnvironment.CopyFolder(str3, str2);
            // Pending window messages run here so the UI can repaint after a long copy, before the
            // file browser opens.
            Application.DoEvents();
            OSEnvironment.OpenFileBrow(Path.Combine(str2, "演示地籍"));
        }

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[功能(图标 = "资源\\功能.png", 功能名称 = "使用说明书", 默认命令 = "b2",排序 = 2)]
		public void b2()
		{
			OSEnvironment.OpenCmd(Path.Combine(AppHost.PluginPaths.插件目录, "开发企业版说明书(必读).pdf"), "");
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[功能(图标 = "资源\\功能.png", 功能名称 = "项目流程图", 默认命令 = "b3",排序 = 3)]
		public void b3()
		{
			OSEnvironment.OpenCmd(Path.Combine(AppHost.PluginPaths.插件目录, "项目流程图.jpg"), "");
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[功能(图标 = "资源\\功能.png", 功能名称 = "全程视频演示", 默认命令 = "b4",排序 = 4)]
		public void b4()
		{
			OSEnvironment.OpenUrl(@"http://v.qq.com/m/play.html#vid=q029904cc3n");
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[功能(图标 = "资源\\功能.png", 功能名称 = "QQ交流群:100000001", 默认命令 = "b5",排序 = 5)]
		public void b5()
		{
			// This number must match the one in this entry's 功能名称 caption, because the message
			// tells the user it was copied.
			OS.SetCopyDat("100000001");
			Steep.SteepShow("已复制QQ号到剪贴板，或者点击“软件官网”-“资料参考”-导航到帮助链接");
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[功能(图标 = "资源\\功能.png", 功能名称 = "软件官网", 默认命令 = "b6",排序 = 6)]
		public void b6()
		{
			OSEnvironment.OpenUrl("http://www.vendor.example/cad-products/218.html");

		}


	}
}
