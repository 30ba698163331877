using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using CoreSYS;

namespace RalvoDor
{
	/// <summary>
	/// 文件助手：文件对话框（由 CAD 编辑器的文件选择提示回答），对象与文件的互转。
	/// </summary>
	public static class FileHelper
	{
		/// <summary>
		/// 保存文件对话框，取消时返回 ""；没有扩展名时加上过滤器中的第一个扩展名。
		/// </summary>
		public static string bcwj保存文件对话框(string 过滤器, string 名称, string 标题, string 默认文件名, string 初始目录)
		{
			var options = new PromptSaveFileOptions(标题) { DialogCaption = 标题, Filter = 过滤器, InitialFileName = 默认文件名, InitialDirectory = 初始目录 };
			PromptFileNameResult result = Application.DocumentManager.MdiActiveDocument.Editor.GetFileNameForSave(options);
			if (result.Status != PromptStatus.OK)
			{
				return "";
			}
			Match ext = Regex.Match(过滤器, @"\*\.(\w+)");
			return Path.HasExtension(result.StringResult) || !ext.Success ? result.StringResult : result.StringResult + "." + ext.Groups[1].Value;
		}

		/// <summary>
		/// 打开文件对话框，取消时返回 ""。
		/// </summary>
		public static string dkwj打开文件对话框(string 过滤器, string 名称, string 标题)
		{
			var options = new PromptOpenFileOptions(标题) { DialogCaption = 标题, Filter = 过滤器 };
			PromptFileNameResult result = Application.DocumentManager.MdiActiveDocument.Editor.GetFileNameForOpen(options);
			return result.Status == PromptStatus.OK ? result.StringResult : "";
		}

		/// <summary>
		/// 从 XML 文件读出对象。
		/// </summary>
		public static T wjddx文件到对象<T>(string path)
		{
			using (var stream = File.OpenRead(path))
			{
				return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
			}
		}

		// 对象以 XML 保存到文件，失败时返回 false
		public static bool dxdwj对象到文件<T>(T obj, string path)
		{
			try
			{
				using (var stream = File.Create(path))
				{
					new XmlSerializer(typeof(T)).Serialize(stream, obj);
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		// 在文件管理器中打开文件所在的文件夹
		public static void llwjj浏览文件夹(string path)
		{
			OSEnvironment.OpenFileBrow(Directory.Exists(path) ? path : Path.GetDirectoryName(path));
		}
	}
}
