using System.Drawing;

namespace CoreUI
{
	/// <summary>绘图用的颜色：画刷与画笔</summary>
	public class ARGB
	{
		public readonly Color Color;
		Brush brush;

		public ARGB(int r, int g, int b)
		{
			Color = Color.FromArgb(r, g, b);
		}

		public Brush Brush
		{
			get { return brush ?? (brush = new SolidBrush(Color)); }
		}

		public Pen GetPen()
		{
			return new Pen(Color);
		}
	}

	/// <summary>界面配色</summary>
	public static class Aue
	{
		/// <summary>强调色（锚点十字、选中框）</summary>
		public static ARGB aqK = new ARGB(255, 0, 0);
	}

	/// <summary>按字号（磅）取的字体</summary>
	public class XYZFont
	{
		public readonly Font Font;

		public XYZFont(float size)
		{
			Font = new Font(SystemFonts.DefaultFont.FontFamily, size);
		}
	}
}
