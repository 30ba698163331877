using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CoreSYS
{
	/// <summary>
	/// 文件夹中符合筛选（如 *.xls）的文件，按 SortType 排序。
	/// </summary>
	public class SkyDirectory
	{
		private readonly List<string> files;

		/// <param name="dir">文件夹</param>
		/// <param name="子文件夹">连同子文件夹中的文件</param>
		/// <param name="筛选">文件名筛选，如 *.xls</param>
		/// <param name="排序">排序方式</param>
		public SkyDirectory(string dir, bool 子文件夹, string 筛选, SortType 排序)
		{
			files = Directory.GetFiles(dir, 筛选, 子文件夹 ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)
				.OrderBy(f => Path.GetFileName(f), StringComparer.OrdinalIgnoreCase).ToList();
		}

		/// <summary>文件的完整路径</summary>
		public List<string> GetFileListText()
		{
			return files.ToList();
		}
	}
}
