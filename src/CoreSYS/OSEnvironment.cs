using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using System.Linq;
using Autodesk.AutoCAD.EditorInput;

namespace CoreSYS
{
	/// <summary>
	/// 操作系统环境：文件夹、文件和网址的打开与复制。
	/// </summary>
	public static class OSEnvironment
	{
		/// <summary>
		/// 选择文件夹（在 CAD 命令行输入路径），取消时返回 ""。
		/// </summary>
		public static object OpenDirectory(string title, string defaultPath)
		{
			var options = new PromptStringOptions(title) { AllowSpaces = true, DefaultValue = defaultPath, UseDefaultValue = defaultPath != "" };
			PromptResult result = Application.DocumentManager.MdiActiveDocument.Editor.GetString(options);
			return result.Status == PromptStatus.OK ? result.StringResult.Trim('"') : "";
		}

		// 建成或已有返回 true；路径为空时 false
		public static bool CreateDirectory(string path)
		{
			if (string.IsNullOrWhiteSpace(path))
			{
				return false;
			}
			Directory.CreateDirectory(path);
			return Directory.Exists(path);
		}

		/// <summary>
		/// 复制文件夹中的全部文件和子文件夹到目标文件夹。
		/// </summary>
		public static void CopyFolder(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from))
			{
				File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
			}
			foreach (string dir in Directory.GetDirectories(from))
			{
				CopyFolder(dir, Path.Combine(to, Path.GetFileName(dir)));
			}
		}

		/// <summary>
		/// 在文件管理器中打开文件或文件夹。
		/// </summary>
		public static void OpenFileBrow(string path)
		{
			Open(path);
		}

		/// <summary>
		/// 以系统关联的程序打开文件。
		/// </summary>
		public static void OpenCmd(string path, string arguments)
		{
			if (arguments == "")
			{
				Open(path);
			}
			else
			{
				Process.Start(path, arguments);
			}
		}

		/// <summary>
		/// 在浏览器中打开网址。
		/// </summary>
		public static void OpenUrl(string url)
		{
			Open(url);
		}

		/// <summary>
		/// 交给系统打开（Linux 上经 xdg-open）。
		/// </summary>
		private static void Open(string target)
		{
			if (Environment.OSVersion.Platform == PlatformID.Unix)
			{
				Process.Start("xdg-open", "\"" + target + "\"");
			}
			else
			{
				Process.Start(target);
			}
		}

		/// <summary>
		/// 扩展名（不带点）。
		/// </summary>
		public static string GetKZM(string path)
		{
			return Path.GetExtension(path).TrimStart('.');
		}

		// 文件名（带扩展名），也取文件夹的名称
		public static string GetDirName(string path)
		{
			return Path.GetFileName(path);
		}

		// 文件名（不带扩展名）
		public static string GetDirNameNoKZM(string path)
		{
			return Path.GetFileNameWithoutExtension(path);
		}

		// 所在的文件夹
		public static string GetDir(string path)
		{
			return Path.GetDirectoryName(path);
		}

		// 程序（插件）所在的文件夹
		public static string RunPath_Dir()
		{
			return Path.GetDirectoryName(typeof(OSEnvironment).Assembly.Location);
		}

		// 文件夹不存在或是空的
		public static bool GetDirectIsVoid(string dir)
		{
			return !Directory.Exists(dir) || !Directory.EnumerateFileSystemEntries(dir).Any();
		}

		// 删除文件或文件夹（连同其中的全部内容）
		public static void DeleteFileToTrash(string path)
		{
			if (Directory.Exists(path))
			{
				Directory.Delete(path, true);
			}
			else
			{
				File.Delete(path);
			}
		}

		// 是/否框，选“是”时返回 true
		public static bool ShowBox(string text, string caption)
		{
			return System.Windows.Forms.MessageBox.Show(text, caption, System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes;
		}

		// 保存文件对话框（在 CAD 命令行输入路径），取消时返回 ""
		public static string SaveFileDialog(string title, string filter, string fileName, string dir)
		{
			return RalvoDor.FileHelper.bcwj保存文件对话框(filter, "", title, fileName, dir);
		}

		// 窗体设计器中
		public static bool IsInDesignMode()
		{
			return LicenseManager.UsageMode == LicenseUsageMode.Designtime;
		}
	}
}
