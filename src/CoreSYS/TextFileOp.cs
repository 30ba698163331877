using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CoreSYS
{
	// 文本文件
	public static class TextFileOp
	{
		// 各行；文件不在时没有行
		public static List<string> ReadText(string path)
		{
			if (!File.Exists(path))
			{
				return new List<string>();
			}
			return new List<string>(File.ReadAllLines(path, Encoding.UTF8));
		}
	}
}
