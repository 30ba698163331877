using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LanriNex.Engine.DatError;
using LanriNex.Tool;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;

namespace ContainmentForms
{
	// 多段线与文本包含性检查：不在任何闭合多段线里的文本、没有文本的、有多个文本的多段线，列入错误树
	public class CurrentForm : FieldForm
	{
		public readonly ComboBox polygonLayerBox, textLayerBox;

		public CurrentForm() : base("多段线与文本包含性检查")
		{
			polygonLayerBox = AddCombo("多段线图层", o.d.layer.layerNames);
			textLayerBox = AddCombo("文本图层", o.d.layer.layerNames);
		}

		protected override bool Accept()
		{
			ViewCon.errorList.Clear();
			ViewCon.errorList.AddRange(Check(Polygons(LayerObjs(polygonLayerBox.Text)), Texts(LayerObjs(textLayerBox.Text))));
			ViewCon.Show("多段线与文本包含性检查");
			return true;
		}

		public static List<NodeItem> Check(List<ObjDat> pols, List<ObjDat> texts)
		{
			var outside = new NodeItem("不在多段线内的文本", true, false, false);
			var none = new NodeItem("不含文本的多段线", true, false, false);
			var many = new NodeItem("含多个文本的多段线", true, false, false);
			var inner = pols.ToDictionary(p => p, p => texts.Where(t => p.ver.点是否在多边形内(t.ver.box.CenV3d)).ToList());
			foreach (ObjDat t in texts.Where(t => !inner.Values.Any(l => l.Contains(t))))
			{
				new NodeItem(t, outside, t.zd.Text, true);
			}
			foreach (var kv in inner)
			{
				if (kv.Value.Count == 0)
				{
					new NodeItem(kv.Key, none, kv.Key.id.Handle.ToString(), true);
				}
				else if (kv.Value.Count > 1)
				{
					new NodeItem(kv.Value.Concat(new[] { kv.Key }).ToList(), many, string.Join(",", kv.Value.Select(t => t.zd.Text)), true);
				}
			}
			return new List<NodeItem> { outside, none, many };
		}
	}
}
