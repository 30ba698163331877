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

		/// <summary>记下图层 layer 的一个字段名 name（ext 为它的附注，如所属的类）；已有时 isReplace 为 true 则换掉附注</summary>
		public void Add(string layer, string name, bool isReplace, string ext)
		{
			if (!layers.TryGetValue(layer ?? "", out List<string> names))
			{
				layers[layer ?? ""] = names = new List<string>();
			}
			if (!names.Contains(name))
			{
				names.Add(name);
			}
			else if (!isReplace)
			{
				return;
			}
			exts[(layer ?? "") + "\n" + name] = ext;
		}

		/// <summary>字段的附注：图层 + 换行 + 字段名 → 附注</summary>
		public Dictionary<string, string> exts = new Dictionary<string, string>();

		/// <summary>副本（各层的字段表各自一份）</summary>
		public zdCachOp Copy()
		{
			var c = new zdCachOp();
			foreach (var kv in layers)
			{
				c.layers[kv.Key] = new List<string>(kv.Value);
			}
			foreach (var kv in exts)
			{
				c.exts[kv.Key] = kv.Value;
			}
			return c;
		}

		/// <summary>读图中这些图层上各对象的字段</summary>
		public void ReadToCAD(string[] layerNames)
		{
			foreach (SkyGIS.Engine.CadDatOp.ObjDat obj in SkyGIS.o.GetAllObjs_(layerNames))
			{
				Add(obj.en.Layer, obj.Lab, false);
			}
		}

		/// <summary>一个图层的字段做成的标签集（值为空），供标签浏览；没有这个图层时为 null</summary>
		public AreaReport3 GetLayerDatLabOpObject(string layer)
		{
			if (!layers.TryGetValue(layer ?? "", out List<string> names))
			{
				return null;
			}
			var lab = new AreaReport3 { name = layer };
			foreach (string n in names)
			{
				lab.dats.Add(new DataLabel(n, ""));
			}
			return lab;
		}

		/// <summary>所有图层的字段名（不重复）</summary>
		public List<string> AllNames
		{
			get { return layers.Values.SelectMany(n => n).Distinct().ToList(); }
		}
	}
}
