using Autodesk.AutoCAD.Windows;

namespace SkyGIS
{
	public static partial class o
	{
		public partial class 设置
		{
			/// <summary>宗地图不画缩略图</summary>
			public bool zdt禁用缩略图;
		}

		public static partial class e
		{
			/// <summary>界面：停靠面板</summary>
			public static class ui
			{
				/// <summary>建一个面板集，放入控件 con，停靠在 dock 边并显示</summary>
				public static PaletteSet CreatePalette(string name, string title, System.Windows.Forms.Control con, DockSides dock, PaletteSetStyles style)
				{
					var ps = new PaletteSet(name);
					ps.Style = style;
					ps.Text = title;
					ps.Add(title, con);
					ps.Visible = true;
					ps.Dock = dock;
					return ps;
				}
			}

			/// <summary>命令：送到命令行执行</summary>
			public static class cmd
			{
				public static void RunCmd(string command)
				{
					doc.SendStringToExecute(command + " ", true, false, false);
				}
			}
		}
	}
}
