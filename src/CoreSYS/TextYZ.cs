using System.Text.RegularExpressions;

namespace CoreSYS
{
	// 按检查规则验证文本
	public static class TextYZ
	{
		// 规则是正则表达式，整段文本须匹配；规则为空时都通过
		public static bool YZ(string text, string 规则)
		{
			return string.IsNullOrWhiteSpace(规则) || Regex.IsMatch(text ?? "", "^(?:" + 规则.Trim() + ")$");
		}
	}
}
