using System;
using System.Drawing;
using System.Windows.Forms;

namespace CoreUI.Cons.baseCon
{
	/// <summary>
	/// 帮助按钮：一个小“?”按钮，点击时在 HelpCon 旁边显示 HelpText。
	/// </summary>
	public class HelpButtion : Control
	{
		private readonly ToolTip tip = new ToolTip();

		/// <summary>帮助文字说明的控件</summary>
		public Control HelpCon;

		/// <summary>帮助文字</summary>
		public string HelpText = "";

		public HelpButtion()
		{
			Size = new Size(24, 24);
			Cursor = Cursors.Hand;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (BackgroundImage == null)
			{
				TextRenderer.DrawText(e.Graphics, "?", Font, ClientRectangle, Color.DodgerBlue, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			Control target = HelpCon ?? this;
			tip.Show(HelpText, target, 0, target.Height, 5000);
		}
	}
}
