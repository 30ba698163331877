using System;
using System.Drawing;
using System.Windows.Forms;

namespace CoreUI
{
	/// <summary>控件绘制的小工具：矩形、十字、点是否在矩形内</summary>
	public static class DrawHelper
	{
		public static bool RectInP(Rectangle r, int x, int y)
		{
			return r.Contains(x, y);
		}

		public static void DrawRectangle(Rectangle r, Graphics g, ARGB c)
		{
			using (Pen p = c.GetPen())
			{
				g.DrawRectangle(p, r);
			}
		}

		/// <summary>两角点 (x1,y1)、(x2,y2) 的矩形</summary>
		public static void DrawRectangle(double x1, double y1, double x2, double y2, Graphics g, ARGB c)
		{
			DrawRectangle(Rectangle.FromLTRB((int)Math.Min(x1, x2), (int)Math.Min(y1, y2), (int)Math.Max(x1, x2), (int)Math.Max(y1, y2)), g, c);
		}

		/// <summary>边框用 border，内部以 fill 浅填充</summary>
		public static void DrawRectangleBKorTC(Rectangle r, Graphics g, ARGB border, ARGB fill)
		{
			using (Brush b = new SolidBrush(Color.FromArgb(60, fill.Color)))
			{
				g.FillRectangle(b, r);
			}
			DrawRectangle(r, g, border);
		}

		/// <summary>以 (x,y) 为中心、半长 size 的十字</summary>
		public static void DrawCros(int x, int y, int size, Graphics g, ARGB c)
		{
			using (Pen p = c.GetPen())
			{
				g.DrawLine(p, x - size, y, x + size, y);
				g.DrawLine(p, x, y - size, x, y + size);
			}
		}
	}

	/// <summary>设计器中代替绘制：写出控件名</summary>
	public static class TextDrawer
	{
		public static void DrawMode(Graphics g, string name, Control con)
		{
			g.Clear(SystemColors.Control);
			TextRenderer.DrawText(g, name, con.Font, con.ClientRectangle, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
		}
	}
}
