using System.Windows.Forms;
using Autodesk.AutoCAD.Windows;

namespace SkyGIS
{
	public static partial class o
	{
		public static partial class e
		{
			/// <summary>界面：停靠面板</summary>
			public static class ui
			{
				/// <summary>建一个面板（PaletteSet），放入控件，停靠后显示</summary>
				public static PaletteSet CreatePalette(string name, string title, UserControl con, DockSides dock, PaletteSetStyles style)
				{
					PaletteSet ps = new PaletteSet(name);
					ps.Style = style;
					ps.Add(title, con);
					ps.Dock = dock;
					ps.Visible = true;
					return ps;
				}
			}
		}
	}
}
