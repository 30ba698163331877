using System.Collections.Generic;
using System.Linq;

namespace CoreSYS
{
	/// <summary>
	/// 列表帮助。
	/// </summary>
	public static class ListHelper
	{
		/// <summary>
		/// 把列表各项的文字用分隔符连起来；列表为空时返回 空文本；跳过序号在 跳过 中的项。
		/// </summary>
		public static string ListToText<T>(List<T> list, string 分隔符, string 空文本, params int[] 跳过)
		{
			List<string> texts = list.Where((t, i) => !跳过.Contains(i)).Select(t => t.ToString()).ToList();
			return texts.Count == 0 ? 空文本 : string.Join(分隔符, texts);
		}
	}
}
