using System.Collections.Generic;

namespace CoreSYS
{
	// 文本生成的简写
	public static class Z
	{
		// 编号文本：对齐 "r" 时左边补零到位数，如 NumToText(12, 3, "r") 为 "012"
		public static string NumToText(int num, int 位数, string 对齐)
		{
			return 对齐 == "r" ? ListHelper.AddZer(num, 位数) : num.ToString().PadRight(位数);
		}

		public static string ListToTextDelVoid<T>(IEnumerable<T> list, string 分隔符, string 包围符, params int[] 跳过序号)
		{
			return ListHelper.ListToTextDelVoid(list, 分隔符, 包围符, 跳过序号);
		}

		public static string 规范化字段(string text)
		{
			return ListHelper.规范化字段(text);
		}
	}
}
