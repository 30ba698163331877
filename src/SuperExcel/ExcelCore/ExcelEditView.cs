using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using LanriNex.Engine.Exp;
using SkyGIS.Engine.CadDatOp;

namespace SuperExcel.ExcelCore
{
	/// <summary>表格：Saved 为 false 时表中有改过而还没按“保存”写回的值（字段属性表 sxb 据此先要求保存）</summary>
	public class OfficeOp : DataGridView
	{
		public bool Saved = true;
	}

	/// <summary>
	/// 图层的字段属性表：层上每个图形一行，每个字段（XData）一列；改过的格子按“保存”写回图形的字段。
	/// readOnly 时只看不改。
	/// </summary>
	public class ExcelEditView : UserControl
	{
		public readonly OfficeOp officeOp1 = new OfficeOp { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
		public readonly Button save = new Button { Text = "保存", Dock = DockStyle.Top };
		private readonly List<ObjDat> objs;
		private readonly List<string> names;

		public ExcelEditView(Layer layer, bool readOnly)
		{
			objs = layer.ObjDats.objs;
			names = objs.SelectMany(t => t.zd.GetZDnames()).Distinct().ToList();
			foreach (string name in names)
			{
				officeOp1.Columns.Add(name, name);
			}
			foreach (ObjDat obj in names.Count > 0 ? objs : new List<ObjDat>())   // 没有字段时表格没有列，不能加行
			{
				int r = officeOp1.Rows.Add(names.Select(n => (object)obj.zd.GetZDvalue(n, "", CADCode.All)).ToArray());
				officeOp1.Rows[r].Tag = r;
			}
			officeOp1.ReadOnly = readOnly;
			save.Enabled = !readOnly;
			officeOp1.CellValueChanged += (s, e) => officeOp1.Saved = false;
			save.Click += (s, e) => Save();
			Controls.Add(officeOp1);
			Controls.Add(save);
		}

		/// <summary>改过的格子写回各图形的字段</summary>
		public void Save()
		{
			officeOp1.EndEdit();
			SkyGIS.o.t(t =>
			{
				for (int k = 0; k < officeOp1.Rows.Count; k++)
				{
					int i = (int)officeOp1.Rows[k].Tag;
					var changed = names.Select((n, j) => (n, v: (officeOp1.Rows[k].Cells[j].Value ?? "").ToString()))
						.Where(c => c.v != objs[i].zd.GetZDvalue(c.n, "", CADCode.All)).ToList();
					if (changed.Count == 0)
					{
						continue;
					}
					var obj = new ObjDat(SkyGIS.o.GetDB_(objs[i].id, OpenMode.ForWrite), false, true);
					changed.ForEach(c => obj.zd.SetZDvalue(c.n, c.v));
					obj.zd.SaveObjZD_();
					objs[i] = obj;
				}
			});
			officeOp1.Saved = true;
		}
	}
}
