using System.Linq;
using System.Windows.Forms;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;

namespace LanriNex.Tool
{
	// 文本拓扑到扩展属性：闭合多段线里的文本写为它的字段
	public class PropertyForm : FieldForm
	{
		public readonly ComboBox textLayerBox, polygonLayerBox, fieldBox;

		public PropertyForm() : base("文本拓扑到扩展属性")
		{
			textLayerBox = AddCombo("文本图层", o.d.layer.layerNames);
			polygonLayerBox = AddCombo("多段线图层", o.d.layer.layerNames);
			fieldBox = AddCombo("字段", new string[0]);
		}

		protected override bool Accept()
		{
			string field = fieldBox.Text.Trim();
			if (field == "")
			{
				return false;
			}
			var texts = Texts(LayerObjs(textLayerBox.Text));
			int n = 0;
			foreach (ObjDat pol in Polygons(LayerObjs(polygonLayerBox.Text)))
			{
				ObjDat text = texts.FirstOrDefault(t => pol.ver.点是否在多边形内(t.ver.box.CenV3d));
				if (text != null)
				{
					pol.zd.SetZDvalue(field, text.zd.Text);
					pol.zd.SaveObjZD_();
					n++;
				}
			}
			o.e.sel.OutMsg(string.Format("已写入 {0} 个多段线的字段“{1}”。", n, field));
			return true;
		}
	}
}
