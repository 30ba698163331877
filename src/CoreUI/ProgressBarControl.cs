using System.Drawing;
using System.Windows.Forms;

namespace CoreUI
{
	/// <summary>进度条（也写作 JinDuCon），Text 为进度的文字</summary>
	public class ProgressBarControl : ProgressBar
	{
		public Color TextColor = Color.Black;

		public Font TextFont;
	}
}
