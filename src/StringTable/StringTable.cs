using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace StringTable
{
	/// <summary>
	/// 字符串表：按编号取文本。文本在 StringTable.txt（编号、制表符、文本；\n 等转义），没有的编号返回编号本身。
	/// </summary>
	public static class StringTable
	{
		private static readonly Dictionary<int, string> texts = Load();

		private static Dictionary<int, string> Load()
		{
			var result = new Dictionary<int, string>();
			using (var reader = new StreamReader(typeof(StringTable).Assembly.GetManifestResourceStream("StringTable.txt")))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					int tab = line.IndexOf('\t');
					if (tab > 0 && int.TryParse(line.Substring(0, tab), out int token))
					{
						result[token] = Regex.Unescape(line.Substring(tab + 1));
					}
				}
			}
			return result;
		}

		public static string GetStringByToken(int token)
		{
			return texts.TryGetValue(token, out string text) ? text : token.ToString();
		}
	}
}
