using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;

namespace LanriNex.Tool
{
	// 按属性批量编辑图元：字段值相符的图元改图层、颜色
	public class BatchAttributeForm : FieldForm
	{
		readonly List<ObjDat> objs;
		public readonly ComboBox fieldBox;
		public readonly TextBox valueBox, layerBox, colorBox;

		public BatchAttributeForm(List<ObjDat> objs) : base("按属性批量编辑图元")
		{
			this.objs = objs;
			fieldBox = AddCombo("字段", FieldNames(objs));
			valueBox = Add("字段值", new TextBox());
			layerBox = Add("改到图层(空为不改)", new TextBox());
			colorBox = Add("改颜色号(空为不改)", new TextBox());
		}

		protected override bool Accept()
		{
			short color = 0;
			if (colorBox.Text.Trim() != "" && !short.TryParse(colorBox.Text.Trim(), out color))
			{
				return false;
			}
			string layer = layerBox.Text.Trim();
			if (layer != "")
			{
				o.d.layer.CreateLayer_(layer);
			}
			foreach (ObjDat obj in objs.Where(t => t.zd.GetZDvalue(fieldBox.Text.Trim(), null, CADCode.All) == valueBox.Text))
			{
				var en = o.GetEn_(obj.id, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
				if (layer != "")
				{
					en.Layer = layer;
				}
				if (color > 0)
				{
					en.ColorIndex = color;
				}
			}
			return true;
		}
	}
}
