using System.Collections.Generic;

namespace SkyEngin
{
	/// <summary>图层转义：把实际图层归到出图配置里的名称（如 宗地、自然幢、房屋 各对应若干图层）</summary>
	public class LayerConvert
	{
		readonly Dictionary<string, string> map = new Dictionary<string, string>();

		/// <summary>layers 中的各图层都转义为 name</summary>
		public void Add(string name, List<string> layers)
		{
			foreach (string layer in layers)
			{
				map[layer] = name;
			}
		}

		/// <summary>图层转义后的名称；不在任何一组时为图层名本身</summary>
		public string 图层转义(string layer)
		{
			return map.TryGetValue(layer ?? "", out string name) ? name : layer;
		}
	}
}
