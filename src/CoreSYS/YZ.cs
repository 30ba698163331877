using System.Text.RegularExpressions;

namespace CoreSYS
{
	// 文本验证
	public static class YZ
	{
		// 拆成前面的文本和末尾的数字，如 "A-007" 为 "A-" 和 "007"；末尾没有数字时数字为 ""
		public static void TextToTextOrNum(string text, out string 文本, out string 数字)
		{
			Match m = Regex.Match(text, @"^(.*?)(\d*)$", RegexOptions.Singleline);
			文本 = m.Groups[1].Value;
			数字 = m.Groups[2].Value;
		}

		// 末尾的数字（排序用），没有时为 -1
		public static long TextToNum(string text)
		{
			TextToTextOrNum(text ?? "", out _, out string 数字);
			return long.TryParse(数字, out long n) ? n : -1;
		}

		public static bool isNum(char c)
		{
			return c >= '0' && c <= '9';
		}

		public static bool isABC(char c)
		{
			return c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z';
		}

		// 汉字
		public static bool isHZ(char c)
		{
			return c >= '\u4e00' && c <= '\u9fa5';
		}
	}
}
