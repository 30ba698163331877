using System;
using System.Collections.Generic;
using System.Linq;

namespace RalvoDor
{
	/// <summary>
	/// 数据服务：常用的数据处理。
	/// </summary>
	public static class DatServices
	{
		/// <summary>
		/// 由时间生成文件名，例如 20261210183015。
		/// </summary>
		public static string get年月日时分秒文件名(DateTime time)
		{
			return time.ToString("yyyyMMddHHmmss");
		}

		/// <summary>一个参数的委托：取对象的比较键等。</summary>
		public delegate object 一参数<T>(T a);

		/// <summary>
		/// 删除重复：按键去掉重复项，保留第一次出现的，返回新列表。
		/// </summary>
		public static List<T> sc删除重复<T>(List<T> list, 一参数<T> key)
		{
			HashSet<object> seen = new HashSet<object>();
			return list.Where(t => seen.Add(key(t))).ToList();
		}
	}
}
