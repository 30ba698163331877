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
			var label = new Label { Text = text, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
			var form = new Form { FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = false, TopMost = true, StartPosition = FormStartPosition.Manual, Size = new Size(360, 80), BackColor = Color.LightYellow };
			form.Controls.Add(label);
			Rectangle area = Screen.PrimaryScreen.WorkingArea;
			form.Location = new Point(area.Right - form.Width, area.Bottom - form.Height);
			var timer = new Timer { Interval = 3000 };
			timer.Tick += (s, e) => { timer.Dispose(); form.Close(); };
			form.Show();
			timer.Start();
		}
	}
}
