using System.Windows.Forms;
using CoreSYS;

namespace RalvoDor
{
	// 界面提示：气泡框、是否框
	public static class UiHelper
	{
		public static void qpk气泡框(string text)
		{
			Steep.SteepShow(text);
		}

		// 在控件下方显示气泡提示
		public static void qpk气泡框(Control control, string text)
		{
			qpk气泡框(control, text, "");
		}

		public static void qpk气泡框(Control control, string text, string title)
		{
			var tip = new ToolTip { IsBalloon = true, ToolTipTitle = title };
			tip.Show(text, control, 0, control.Height, 3000);
		}

		public static void qpk气泡框(string title, string text, Control control)
		{
			qpk气泡框(control, text, title);
		}

		// 稍后（如打开的文件夹窗口出现后）再提示
		public static void ysqpk延时气泡框(string title, string text)
		{
			var timer = new Timer { Interval = 1000 };
			timer.Tick += (s, e) => { timer.Dispose(); Steep.SteepShow(title + "\n" + text); };
			timer.Start();
		}

		// 是否框，选“是”时返回 true
		public static bool sfk是否框(string text)
		{
			return sfk是否框("", text);
		}

		public static bool sfk是否框(string title, string text)
		{
			return OSEnvironment.ShowBox(text, title);
		}
	}
}
