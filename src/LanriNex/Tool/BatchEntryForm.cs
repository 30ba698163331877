using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;

namespace LanriNex.Tool
{
	// 批量录入宗地属性：图层上每个闭合多段线一行（句柄、字段值），改好后写回
	public class BatchEntryForm : FieldForm
	{
		public readonly ComboBox layerBox, fieldBox;
		public readonly DataGridView grid = new DataGridView { Height = 120, AllowUserToAddRows = false };
		List<ObjDat> objs = new List<ObjDat>();

		public BatchEntryForm() : base("批量录入宗地属性")
		{
			Height = 400;
			layerBox = AddCombo("图层", o.d.layer.layerNames);
			fieldBox = AddCombo("字段", new string[0]);
			var read = Add("", new Button { Text = "读取" });
			Add("宗地", grid);
			grid.Columns.Add("handle", "句柄");
			grid.Columns.Add("value", "值");
			grid.Columns[0].ReadOnly = true;
			read.Click += (s, e) => Read();
		}

		public void Read()
		{
			o.t(x => objs = Polygons(FieldForm.LayerObjs(layerBox.Text)));
			grid.Rows.Clear();
			foreach (ObjDat obj in objs)
			{
				grid.Rows[grid.Rows.Add(obj.id.Handle.ToString(), obj.zd.GetZDvalue(fieldBox.Text.Trim(), "", CADCode.All))].Tag = obj;
			}
		}

		protected override bool Accept()
		{
			string field = fieldBox.Text.Trim();
			if (field == "")
			{
				return false;
			}
			for (int i = 0; i < objs.Count && i < grid.Rows.Count; i++)
			{
				var en = o.GetEn_(((ObjDat)grid.Rows[i].Tag).id, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
				var dat = new ObjDat(en, false, true);
				dat.zd.SetZDvalue(field, (grid.Rows[i].Cells[1].Value ?? "").ToString());
				dat.zd.SaveObjZD_();
			}
			return true;
		}
	}
}
