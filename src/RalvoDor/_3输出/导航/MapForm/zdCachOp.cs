using System.Collections.Generic;
using System.Linq;
using CoreSYS2;

namespace RalvoDor._3输出.导航.MapForm
{
	/// <summary>各图层的字段（标签）缓存：注记、出图时可选的字段名</summary>
	public class zdCachOp
	{
		/// <summary>图层名 → 字段名（不重复，先见先列）</summary>
		public Dictionary<string, List<string>> layers = new Dictionary<string, List<string>>();

		/// <summary>记下一个对象（图层 layer，标签集 lab）的字段名；isReplace 为 true 时换掉该层已有的</summary>
		public void Add(string layer, AreaReport3 lab, bool isReplace)
		{
			if (!layers.TryGetValue(layer ?? "", out List<string> names) || isReplace)
			{
				layers[layer ?? ""] = names = new List<string>();
			}
			foreach (DataLabel d in lab?.dats ?? new List<DataLabel>())
			{
				if (!names.Contains(d.name))
				{
					names.Add(d.name);
				}
			}
		}

		/// <summary>所有图层的字段名（不重复）</summary>
		public List<string> AllNames
		{
			get { return layers.Values.SelectMany(n => n).Distinct().ToList(); }
		}
	}
}
