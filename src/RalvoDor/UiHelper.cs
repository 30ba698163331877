using System.Windows.Forms;

namespace RalvoDor
{
	/// <summary>
	/// 界面帮助：提示框等。
	/// </summary>
	public static class UiHelper
	{
		private static readonly ToolTip tip = new ToolTip();

		/// <summary>
		/// 在控件下方弹出气泡提示，几秒后消失。
		/// </summary>
		public static void qpk气泡框(Control con, string text)
		{
			tip.Show(text, con, 0, con.Height, 3000);
		}
	}
}
