using System;
using System.Drawing;
using System.Windows.Forms;

namespace CoreSYS
{
	/// <summary>
	/// 提示框：在屏幕右下角显示几秒后自动关闭的提示。
	/// </summary>
	public static class Steep
	{
		public static void SteepShow(string text)
		{
			Rectangle area = Screen.PrimaryScreen.WorkingArea;
			Show(text, new Point(area.Right - Size.Width, area.Bottom - Size.Height));
		}

		// 在控件下方提示
		public static void SteepShowhd(Control control, string text)
		{
			Show(text, control.PointToScreen(new Point(0, control.Height)));
		}

		// 在窗口（句柄）中央提示
		public static void SteepShowhd(IntPtr hwnd, string text)
		{
			Control window = Control.FromHandle(hwnd);
			if (window == null)
			{
				SteepShow(text);
				return;
			}
			Rectangle r = window.RectangleToScreen(window.ClientRectangle);
			Show(text, new Point(r.Left + (r.Width - Size.Width) / 2, r.Top + (r.Height - Size.Height) / 2));
		}

		// 在屏幕坐标处提示
		public static void SteepShowXY(string text, int x, int y)
		{
			Show(text, new Point(x, y));
		}

		private static readonly Size Size = new Size(360, 80);

		private static void Show(string text, Point location)
		{
			var label = new Label { Text = text, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
			var form = new Form { FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = false, TopMost = true, StartPosition = FormStartPosition.Manual, Size = Size, BackColor = Color.LightYellow };
			form.Controls.Add(label);
			form.Location = location;
			var timer = new Timer { Interval = 3000 };
			timer.Tick += (s, e) => { timer.Dispose(); form.Close(); };
			form.Show();
			timer.Start();
		}
	}
}
