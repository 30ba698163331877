using System.Windows.Forms;

namespace CoreSYS
{
	/// <summary>
	/// 系统操作。
	/// </summary>
	public static class OS
	{
		/// <summary>
		/// 复制文本到剪贴板。
		/// </summary>
		public static void SetCopyDat(string text)
		{
			Clipboard.SetText(text);
		}

		/// <summary>
		/// 取剪贴板上的文本。
		/// </summary>
		public static string GetCopyDat()
		{
			return Clipboard.GetText();
		}
	}
}
