using System.Collections.Generic;
using System.Globalization;
using CoreSYS2;

namespace SkyScript
{
	/// <summary>
	/// 行筛选：若干条筛选（fds），一个标签集条条都合才选中；没有一条时都选中。
	/// 存在 记忆 中（ShaiXuan、outDBShaiXuan），也经 FileHelper 存为文件、读回。
	/// </summary>
	public class FilterOp
	{
		public List<FilterItem> fds = new List<FilterItem>();

		public bool isSel(AreaReport3 lab)
		{
			foreach (FilterItem fd in fds)
			{
				// 字段写作 [名称]（names_中括号）；标签集中没有此项时值为空
				string name = (fd.字段 ?? "").Trim().TrimStart('[').TrimEnd(']');
				if (!Matches(fd, lab.RunScript("%" + name + "%", "", false, null)))
				{
					return false;
				}
			}
			return true;
		}

		private static bool Matches(FilterItem fd, string value)
		{
			string want = fd.值 ?? "";
			switch (fd.条件)
			{
				case "不等于": return value != want;
				case "包含": return value.Contains(want);
				case "不包含": return !value.Contains(want);
				case "大于": return Compare(value, want) > 0;
				case "小于": return Compare(value, want) < 0;
				case "为空": return value.Trim() == "";
				case "非空": return value.Trim() != "";
				default: return value == want;
			}
		}

		// 都是数时按数比，否则按文本比
		private static int Compare(string a, string b)
		{
			if (double.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out double x) && double.TryParse(b, NumberStyles.Float, CultureInfo.InvariantCulture, out double y))
			{
				return x.CompareTo(y);
			}
			return string.CompareOrdinal(a, b);
		}
	}
}
