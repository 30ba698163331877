using System.Windows.Forms;

namespace CoreUI
{
	/// <summary>区域控件的基类：记下鼠标左键是否按下与两次移动之间的偏移（像素）</summary>
	public class ZoneBaseControl : UserControl
	{
		/// <summary>本次鼠标移动的横向偏移</summary>
		public double MouseMoveOffsetX;
		/// <summary>本次鼠标移动的纵向偏移</summary>
		public double MouseMoveOffsetY;
		public bool isMouseLeftDown;

		int lastX, lastY;

		public ZoneBaseControl()
		{
			DoubleBuffered = true;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				isMouseLeftDown = true;
			}
			lastX = e.X;
			lastY = e.Y;
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			MouseMoveOffsetX = e.X - lastX;
			MouseMoveOffsetY = e.Y - lastY;
			lastX = e.X;
			lastY = e.Y;
			base.OnMouseMove(e);
			if (isMouseLeftDown)
			{
				Invalidate();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				isMouseLeftDown = false;
			}
			base.OnMouseUp(e);
		}
	}
}
