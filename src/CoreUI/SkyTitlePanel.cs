using System.Drawing;
using System.Windows.Forms;

namespace CoreUI
{
	/// <summary>
	/// 带标题的面板：顶部高 TitleHeight 的标题栏写 TitleText，下面是内容区（AllCon 等控件放在其中）。
	/// </summary>
	public class SkyTitlePanel : Panel
	{
		private int titleHeight = 30;
		private string titleText = "";

		/// <summary>标题文字的对齐方式</summary>
		public AliType aliType = AliType.Left;

		/// <summary>标题栏下的内容控件</summary>
		public Control AllCon;

		/// <summary>内容区不填充颜色</summary>
		public bool BodyNoBackColor;

		/// <summary>布局方向</summary>
		public Direction direction = Direction.Horizontal;

		/// <summary>是否自动颜色（由系统配色）</summary>
		public bool 是否自动颜色;

		public Color 内容填充颜色 = Color.FromArgb(250, 250, 250);

		public Color 字体颜色 = Color.Black;

		public Color 标题填充颜色 = Color.FromArgb(240, 240, 240);

		public Color 边框颜色 = Color.FromArgb(180, 180, 180);

		public SkyTitlePanel()
		{
			DoubleBuffered = true;
			ResizeRedraw = true;
		}

		/// <summary>标题栏高度</summary>
		public int TitleHeight
		{
			get { return titleHeight; }
			set { titleHeight = value; Invalidate(); }
		}

		/// <summary>标题文字</summary>
		public string TitleText
		{
			get { return titleText; }
			set { titleText = value ?? ""; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle title = new Rectangle(0, 0, Width, titleHeight);
			if (!BodyNoBackColor)
			{
				using (Brush body = new SolidBrush(是否自动颜色 ? SystemColors.Window : 内容填充颜色))
				{
					e.Graphics.FillRectangle(body, 0, titleHeight, Width, Height - titleHeight);
				}
			}
			using (Brush fill = new SolidBrush(是否自动颜色 ? SystemColors.Control : 标题填充颜色))
			{
				e.Graphics.FillRectangle(fill, title);
			}
			TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine;
			if (aliType == AliType.Center)
			{
				flags |= TextFormatFlags.HorizontalCenter;
			}
			else if (aliType == AliType.Right)
			{
				flags |= TextFormatFlags.Right;
			}
			title.Inflate(-6, 0);
			TextRenderer.DrawText(e.Graphics, titleText, Font, title, 字体颜色, flags);
			using (Pen pen = new Pen(边框颜色))
			{
				e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
				e.Graphics.DrawLine(pen, 0, titleHeight, Width, titleHeight);
			}
		}
	}
}
