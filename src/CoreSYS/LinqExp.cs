using System;
using System.Collections.Generic;
using System.Linq;

namespace CoreSYS
{
	// 列表的排序、去重与分组
	public static class LinqExp
	{
		// a 应排在 b 之后时返回 true（如 a > b 即升序）
		public delegate bool CachedSortComparison<T>(T a, T b);

		// 稳定排序：比较相等的项保持原来的先后
		public static void SortSky<T>(this List<T> list, CachedSortComparison<T> 在后)
		{
			SortSky(list, (a, b) => 在后(a, b) ? 1 : 在后(b, a) ? -1 : 0);
		}

		public static void SortSky<T>(this List<T> list, Comparison<T> comparison)
		{
			List<T> sorted = list.OrderBy(t => t, Comparer<T>.Create(comparison)).ToList();
			list.Clear();
			list.AddRange(sorted);
		}

		// 按键升序
		public static void SortSky<T, K>(this List<T> list, Func<T, K> key)
		{
			SortSky(list, (a, b) => Comparer<K>.Default.Compare(key(a), key(b)));
		}

		// 按键去重，保留每个键的第一项
		public static List<T> Distinct<T, K>(this IEnumerable<T> list, Func<T, K> key)
		{
			var seen = new HashSet<K>();
			return list.Where(t => seen.Add(key(t))).ToList();
		}

		// 分组：与组内第一项相同的归为一组，组和组内的顺序不变
		public static List<List<T>> FenZu<T>(this IEnumerable<T> list, Func<T, T, bool> 相同)
		{
			var groups = new List<List<T>>();
			foreach (T t in list)
			{
				List<T> group = groups.FirstOrDefault(g => 相同(g[0], t));
				if (group == null)
				{
					groups.Add(new List<T> { t });
				}
				else
				{
					group.Add(t);
				}
			}
			return groups;
		}
	}
}
