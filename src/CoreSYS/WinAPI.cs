using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CoreSYS
{
	/// <summary>
	/// 鼠标操作（屏幕坐标）。
	/// </summary>
	public static class WinAPI
	{
		// 鼠标移到屏幕上的点
		public static void SetMouseXY(Point point)
		{
			Cursor.Position = point;
		}

		// 在鼠标所在处发出按键事件（Windows 的 user32 mouse_event）
		[DllImport("user32.dll")]
		public static extern void mouse_event(MouseEventFlag dwFlags, int dx, int dy, int dwData, UIntPtr dwExtraInfo);
	}

	/// <summary>mouse_event 的事件</summary>
	[Flags]
	public enum MouseEventFlag : uint
	{
		LeftDown = 0x0002,
		LeftUp = 0x0004,
	}
}
