using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace CoreSYS2
{
	// 标签集：一个对象（宗地、幢、户、层、界址点……）的标签项 dats，挂接的子集 bodys 和父集 parbodys。
	// 标签脚本（RunScript）把文本中的字段引用换成值：
	//   %字段名% 或 [字段名]（names_中括号 给出的写法）；整段脚本就是一个字段名时，取其值；
	//   名称带点的 "集名.字段名" 指名称为集名的父集、子集（或本集）中的字段。
	// 找值的次序：本集 → 子集 → 父集。子集（可多个，逐层往下）的值合起来：都是数时相加（如各层面积之和），
	// 否则不重复的非空值以分隔符连接（如各户的权利人）；父集逐层往上，取最近的一个。
	public class AreaReport3
	{
		public string name = "";
		public List<DataLabel> dats = new List<DataLabel>();
		public List<AreaReport3> bodys = new List<AreaReport3>();
		public List<AreaReport3> parbodys = new List<AreaReport3>();

		private static readonly Regex Reference = new Regex(@"%([^%\r\n]+)%|\[([^\[\]\r\n]+)\]");

		public AreaReport3()
		{
		}

		// 以给出的标签项列表为本集的项（同一个列表，不复制）
		public AreaReport3(List<DataLabel> dats)
		{
			this.dats = dats;
		}

		// 各项名称，加中括号，即脚本中引用的写法
		public List<string> names_中括号
		{
			get { return dats.Select(t => "[" + t.name + "]").ToList(); }
		}

		public List<string> names_中括号_无图形
		{
			get { return dats.Where(t => !t.图形).Select(t => "[" + t.name + "]").ToList(); }
		}

		// 复制本集：项逐个复制；子集、父集仍是原来的列表（调用处要分开时自行 ToList）
		public AreaReport3 Copy()
		{
			return new AreaReport3(dats.Select(t => t.Copy()).ToList()) { name = name, bodys = bodys, parbodys = parbodys };
		}

		// 设本集中名为 name 的项的值，没有就添一项
		public void SetDatsValue(string name, string value)
		{
			DataLabel dat = dats.FirstOrDefault(t => t.name == name);
			if (dat == null)
			{
				dats.Add(new DataLabel(name, value, false));
			}
			else
			{
				dat.value = value ?? "";
			}
		}

		// 几个集的项合为一集：同名的项，都是数时相加（名称带点的不加），值不同时以分隔符连接
		public static AreaReport3 MergeDatLab(List<AreaReport3> labs)
		{
			string separator = StringTable.StringTable.GetStringByToken(1858);
			AreaReport3 merged = new AreaReport3();
			foreach (DataLabel label in labs.SelectMany(t => t.dats))
			{
				DataLabel existing = merged.dats.FirstOrDefault(t => t.name == label.name);
				if (existing == null)
				{
					merged.dats.Add(label.Copy());
				}
				else if (!existing.name.Contains('.') && TryNumber(existing.value, out decimal a) && TryNumber(label.value, out decimal b))
				{
					existing.value = (a + b).ToString(CultureInfo.InvariantCulture);
				}
				else if (existing.value != label.value)
				{
					existing.value = existing.value.Trim() == "" ? label.value : existing.value + separator + label.value;
				}
			}
			return merged;
		}

		// 跑标签脚本；引用找不到时换成空文本。ext：调用处都给 ""，不用；bMsgBox：出错时提示，替换不会出错，不用；
		// ext_tag：子集的值以之连接，为 null 时用 "、"
		public string RunScript(string script, string ext, bool bMsgBox, string ext_tag)
		{
			return RunScript(script, ext, bMsgBox, false, ext_tag);
		}

		// b表达式是否MAC（调用处叫"是否保留"）：为 true 时找不到的 %引用% 原样留下，调用处可再用别的集跑一遍
		// （[引用] 找不到时总是原样留下，以免弄坏文本中的中括号）。只替换一遍：换进来的值不再展开
		public string RunScript(string script, string ext = "", bool bMsgBox = true, bool b表达式是否MAC = false, string ext_tag = null)
		{
			if (string.IsNullOrEmpty(script))
			{
				return "";
			}
			string separator = ext_tag ?? StringTable.StringTable.GetStringByToken(1858);
			string whole = Find(script.Trim(), separator);
			if (whole != null)
			{
				return whole;
			}
			return Reference.Replace(script, m =>
			{
				bool percent = m.Groups[1].Success;
				string value = Find((percent ? m.Groups[1] : m.Groups[2]).Value.Trim(), separator);
				if (value != null)
				{
					return value;
				}
				return percent && !b表达式是否MAC ? "" : m.Value;
			});
		}

		// 名为 fieldName 的值：本集 → 子集 → 父集；"集名.字段名" 在名称相符的集中找；都没有为 null
		private string Find(string fieldName, string separator)
		{
			string value = Below(fieldName, separator, new HashSet<AreaReport3> { this }) ?? Above(fieldName, new HashSet<AreaReport3> { this });
			int dot = fieldName.IndexOf('.');
			if (value != null || dot <= 0)
			{
				return value;
			}
			string setName = fieldName.Substring(0, dot);
			string field = fieldName.Substring(dot + 1);
			if (name == setName && (value = Below(field, separator, new HashSet<AreaReport3> { this })) != null)
			{
				return value;
			}
			return Combine(Sets(this, t => t.bodys, setName).Select(t => t.Below(field, separator, new HashSet<AreaReport3> { t })), separator)
				?? Sets(this, t => t.parbodys, setName).Select(t => t.Above(field, new HashSet<AreaReport3> { t })).FirstOrDefault(t => t != null);
		}

		private string Own(string fieldName)
		{
			DataLabel dat = dats.FirstOrDefault(t => t.name == fieldName);
			return dat == null ? null : dat.value;
		}

		// 本集有此项就取，否则子集逐层往下，合起来
		private string Below(string fieldName, string separator, HashSet<AreaReport3> seen)
		{
			return Own(fieldName) ?? Combine(bodys.Where(t => t != null && seen.Add(t)).Select(t => t.Below(fieldName, separator, seen)), separator);
		}

		// 本集有此项就取，否则父集逐层往上，取最近的一个
		private string Above(string fieldName, HashSet<AreaReport3> seen)
		{
			return Own(fieldName) ?? parbodys.Where(t => t != null && seen.Add(t)).Select(t => t.Above(fieldName, seen)).FirstOrDefault(t => t != null);
		}

		// 沿 next（子集或父集）逐层找名为 setName 的集
		private static List<AreaReport3> Sets(AreaReport3 from, System.Func<AreaReport3, List<AreaReport3>> next, string setName)
		{
			List<AreaReport3> found = new List<AreaReport3>();
			HashSet<AreaReport3> seen = new HashSet<AreaReport3> { from };
			Queue<AreaReport3> queue = new Queue<AreaReport3>(next(from).Where(t => t != null && seen.Add(t)));
			while (queue.Count > 0)
			{
				AreaReport3 set = queue.Dequeue();
				if (set.name == setName)
				{
					found.Add(set);
				}
				foreach (AreaReport3 t in next(set).Where(t => t != null && seen.Add(t)))
				{
					queue.Enqueue(t);
				}
			}
			return found;
		}

		// 几个值合为一个：没有值为 null；非空的都是数时相加；否则不重复的非空值以分隔符连接
		private static string Combine(IEnumerable<string> values, string separator)
		{
			List<string> list = values.Where(t => t != null).ToList();
			if (list.Count == 0)
			{
				return null;
			}
			List<string> filled = list.Where(t => t.Trim() != "").ToList();
			if (filled.Count > 0 && filled.All(t => TryNumber(t, out decimal _)))
			{
				return filled.Sum(t => { TryNumber(t, out decimal d); return d; }).ToString(CultureInfo.InvariantCulture);
			}
			return string.Join(separator, filled.Distinct());
		}

		private static bool TryNumber(string text, out decimal number)
		{
			return decimal.TryParse((text ?? "").Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		}
	}
}
