// 鼠标操作；其中 mouse_event 是 Windows user32 的替身（stand-in）：Mono/Linux 下没有 user32，点击在本进程的窗体内完成。
using System;
using System.Drawing;
using System.Reflection;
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

		// 在鼠标所在处发出按键事件（Windows 的 user32 mouse_event 在 Mono/Linux 下没有）：在本进程内，按下交给鼠标下的
		// 控件（OnMouseDown），抬起交给按下时的控件（OnMouseUp、OnClick、OnMouseClick）
		public static void mouse_event(MouseEventFlag dwFlags, int dx, int dy, int dwData, UIntPtr dwExtraInfo)
		{
			Point point = Cursor.Position;
			if ((dwFlags & MouseEventFlag.LeftDown) != 0)
			{
				pressed = ControlAt(point);
				Raise(pressed, "OnMouseDown", point);
			}
			if ((dwFlags & MouseEventFlag.LeftUp) != 0 && pressed != null)
			{
				Control control = pressed;
				pressed = null;
				Raise(control, "OnMouseUp", point);
				typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
				Raise(control, "OnMouseClick", point);
			}
		}

		static Control pressed;

		// 屏幕上 point 处最上层的可见控件
		static Control ControlAt(Point point)
		{
			Control found = null;
			foreach (Form form in Application.OpenForms)
			{
				if (form.Visible && form.Bounds.Contains(point))
				{
					found = form;
				}
			}
			for (Control child = found; child != null; child = found.GetChildAtPoint(found.PointToClient(point), GetChildAtPointSkip.Invisible))
			{
				found = child;
			}
			return found;
		}

		static void Raise(Control control, string method, Point point)
		{
			if (control == null)
			{
				return;
			}
			Point p = control.PointToClient(point);
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
		}
	}

	/// <summary>mouse_event 的事件</summary>
	[Flags]
	public enum MouseEventFlag : uint
	{
		LeftDown = 0x0002,
		LeftUp = 0x0004,
	}
}
