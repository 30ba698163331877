using System.Drawing;
using System.Windows.Forms;

namespace CoreUI
{
	/// <summary>
	/// 带边框的面板：边框颜色为 ColorBK。
	/// </summary>
	public class SkyPanel : Panel
	{
		private Color colorBK = Color.FromArgb(180, 180, 180);

		/// <summary>边框颜色</summary>
		public Color ColorBK
		{
			get { return colorBK; }
			set { colorBK = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (Pen pen = new Pen(colorBK))
			{
				e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
			}
		}
	}
}
