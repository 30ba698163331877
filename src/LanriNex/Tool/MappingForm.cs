using System.Linq;
using System.Windows.Forms;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;

namespace LanriNex.Tool
{
	// 大区到小区批量赋属性：小区（闭合多段线）内部点所在的大区的字段抄给小区
	public class MappingForm : FieldForm
	{
		public readonly ComboBox bigLayerBox, smallLayerBox;
		public readonly TextBox fieldsBox;

		public MappingForm() : base("大区到小区批量赋属性")
		{
			bigLayerBox = AddCombo("大区图层", o.d.layer.layerNames);
			smallLayerBox = AddCombo("小区图层", o.d.layer.layerNames);
			fieldsBox = Add("字段(逗号分开，空为全部)", new TextBox());
		}

		protected override bool Accept()
		{
			string[] fields = fieldsBox.Text.Split(',', '，').Select(t => t.Trim()).Where(t => t != "").ToArray();
			var bigs = Polygons(LayerObjs(bigLayerBox.Text));
			int n = 0;
			foreach (ObjDat small in Polygons(LayerObjs(smallLayerBox.Text)))
			{
				ObjDat big = bigs.FirstOrDefault(b => b.en != small.en && b.ver.点是否在多边形内(small.ver.x内部最佳点));
				if (big == null)
				{
					continue;
				}
				foreach (ZDdat d in big.zd.xdat.Where(d => fields.Length == 0 || fields.Contains(d.name)))
				{
					small.zd.SetZDvalue(d.name, d.value);
				}
				small.zd.SaveObjZD_();
				n++;
			}
			o.e.sel.OutMsg(string.Format("已给 {0} 个小区赋属性。", n));
			return true;
		}
	}
}
