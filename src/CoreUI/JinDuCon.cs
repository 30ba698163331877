using System.Drawing;
using System.Windows.Forms;

namespace CoreUI
{
	/// <summary>进度条，Text 为进度的文字</summary>
	public class JinDuCon : ProgressBar
	{
		public Color TextColor = Color.Black;

		public Font TextFont;
	}
}
