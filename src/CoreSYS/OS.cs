using System;
using System.Threading;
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

		// 剪贴板中的文本
		public static string GetCopyDat()
		{
			return Clipboard.GetText();
		}

		// 处理界面消息，再等待若干毫秒
		public static void DoEvents(int 毫秒 = 0)
		{
			Application.DoEvents();
			Thread.Sleep(毫秒);
		}

		// 让窗口得到焦点
		public static void SetFocus(IntPtr hwnd)
		{
			Control.FromHandle(hwnd)?.Focus();
		}
	}
}
