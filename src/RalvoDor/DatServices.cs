using System;
using System.Collections.Generic;

namespace RalvoDor
{
	/// <summary>
	/// 数据服务：常用的数据处理。
	/// </summary>
	public static class DatServices
	{
		// 取一项的键（去重、分组用）
		public delegate object 一参数<T>(T t);

		// 两项是否相同
		public delegate bool 二参数<T>(T a, T b);

		/// <summary>
		/// 由时间生成文件名，例如 20261210183015。
		/// </summary>
		public static string get年月日时分秒文件名(DateTime time)
		{
			return time.ToString("yyyyMMddHHmmss");
		}

		// 按键删除重复，保留每个键的第一项
		public static List<T> sc删除重复<T>(this IEnumerable<T> list, 一参数<T> 键)
		{
			return CoreSYS.LinqExp.Distinct(list, t => 键(t));
		}

		// 分组：与组内第一项相同的归为一组，组和组内的顺序不变
		public static List<List<T>> fz分组<T>(this IEnumerable<T> list, 二参数<T> 相同)
		{
			return CoreSYS.LinqExp.FenZu(list, (a, b) => 相同(a, b));
		}

		// 按键分组
		public static List<List<T>> fz分组<T>(IEnumerable<T> list, 一参数<T> 键)
		{
			return fz分组(list, (a, b) => Equals(键(a), 键(b)));
		}

		public static string jq取文本左边(string text, int 长度)
		{
			return text.Length > 长度 ? text.Substring(0, 长度) : text;
		}

		public static string jq取文本右边(string text, int 长度)
		{
			return text.Length > 长度 ? text.Substring(text.Length - 长度) : text;
		}

		// 转为数值，不是数值时为 0
		public static double toDouble(object value)
		{
			return double.TryParse(Convert.ToString(value), out double d) ? d : 0;
		}

		public static int toInt(object value)
		{
			return int.TryParse(Convert.ToString(value), out int i) ? i : 0;
		}

		public static bool sf是否整数(string text)
		{
			return int.TryParse(text, out _);
		}

		// 前面的文字和末尾的数字，如 "混3" 为 "混" 和 3；没有数字时为 0
		public static void fg前字后数分割(string text, out string 前字, out int 后数)
		{
			CoreSYS.YZ.TextToTextOrNum(text, out 前字, out string 数字);
			后数 = toInt(数字);
		}
	}
}
