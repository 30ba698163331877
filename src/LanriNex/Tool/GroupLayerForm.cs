using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;

namespace LanriNex.Tool
{
	// 按属性批量分图层：所选图层上的图元按一个字段的值移到以该值为名的图层
	public class GroupLayerForm : FieldForm
	{
		readonly List<string> layers;
		public readonly ComboBox fieldBox;

		public GroupLayerForm(List<string> layers) : base("按属性批量分图层")
		{
			this.layers = layers;
			fieldBox = AddCombo("字段", FieldNames(layers.SelectMany(LayerObjs)));
		}

		protected override bool Accept()
		{
			string field = fieldBox.Text.Trim();
			if (field == "")
			{
				return false;
			}
			foreach (ObjDat obj in layers.SelectMany(LayerObjs).ToList())
			{
				string value = obj.zd.GetZDvalue(field, "", CADCode.All).Trim();
				if (value != "")
				{
					o.d.layer.CreateLayer_(value);
					obj.en.Layer = value;
				}
			}
			return true;
		}
	}
}
