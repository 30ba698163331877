using System;
using System.Collections.Generic;
using System.Linq;

namespace CoreSYS
{
	// 列表与文本的互转
	public static class ListHelper
	{
		// 列表连成文本：每项加上包围符，跳过给出的序号
		public static string ListToText<T>(IEnumerable<T> list, string 分隔符, string 包围符, params int[] 跳过序号)
		{
			return string.Join(分隔符, list.Where((t, i) => !跳过序号.Contains(i)).Select(t => 包围符 + t + 包围符));
		}

		// 同 ListToText，空项不连
		public static string ListToTextDelVoid<T>(IEnumerable<T> list, string 分隔符, string 包围符, params int[] 跳过序号)
		{
			return ListToText(list.Where(t => t != null && t.ToString() != ""), 分隔符, 包围符, 跳过序号);
		}

		// 倒序的新列表
		public static List<T> Invertj<T>(List<T> list)
		{
			var result = new List<T>(list);
			result.Reverse();
			return result;
		}

		// 数字前补零到指定位数，如 AddZer(7, 4) 为 "0007"
		public static string AddZer(int num, int 位数)
		{
			return num.ToString().PadLeft(位数, '0');
		}

		public static bool isInt(string text)
		{
			return int.TryParse(text, out _);
		}

		// 字段值规范化：去掉首尾空白，全角字母数字与符号转半角
		public static string 规范化字段(string text)
		{
			char[] cs = (text ?? "").Trim().ToCharArray();
			for (int i = 0; i < cs.Length; i++)
			{
				if (cs[i] == '\u3000')
				{
					cs[i] = ' ';
				}
				else if (cs[i] >= '\uFF01' && cs[i] <= '\uFF5E')
				{
					cs[i] = (char)(cs[i] - 0xFEE0);
				}
			}
			return new string(cs);
		}

		private static readonly Random random = new Random();

		// 随机的 CAD 颜色号（1 到 最大-1）
		public static short GetRandomColor(int 最大)
		{
			return (short)random.Next(1, 最大);
		}
	
		// 属性表单元格显示文字前加的标记（比较、取值时去掉）
		public const string 字符_属性前缀 = "◆";
	}
}
