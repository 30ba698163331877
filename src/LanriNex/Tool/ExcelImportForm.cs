using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;

namespace LanriNex.Tool
{
	// 导入Excel到扩展属性：第一张表第一行为字段名；按关键字段的值找到图层上的图元，写入该行其余各列
	public class ExcelImportForm : FieldForm
	{
		public readonly TextBox fileBox, keyBox;
		public readonly ComboBox layerBox;

		public ExcelImportForm() : base("导入Excel到扩展属性")
		{
			fileBox = AddFile("Excel文件", "Excel|*.xlsx;*.xls", null);
			layerBox = AddCombo("图层(空为全部)", new[] { "" }.Concat(o.d.layer.layerNames));
			keyBox = Add("关键字段", new TextBox());
		}

		// 表的各行：字段名到值
		public static List<Dictionary<string, string>> ReadRows(string file)
		{
			var rows = new List<Dictionary<string, string>>();
			using (var stream = File.OpenRead(file))
			{
				ISheet sheet = WorkbookFactory.Create(stream).GetSheetAt(0);
				var formatter = new DataFormatter();
				IRow head = sheet.GetRow(sheet.FirstRowNum);
				for (int r = sheet.FirstRowNum + 1; r <= sheet.LastRowNum; r++)
				{
					IRow row = sheet.GetRow(r);
					if (row == null || head == null)
					{
						continue;
					}
					var d = new Dictionary<string, string>();
					foreach (ICell h in head.Cells)
					{
						string name = formatter.FormatCellValue(h).Trim();
						if (name != "")
						{
							d[name] = formatter.FormatCellValue(row.GetCell(h.ColumnIndex)).Trim();
						}
					}
					rows.Add(d);
				}
			}
			return rows;
		}

		protected override bool Accept()
		{
			string key = keyBox.Text.Trim();
			if (key == "" || !File.Exists(fileBox.Text))
			{
				return false;
			}
			var rows = ReadRows(fileBox.Text).Where(r => r.ContainsKey(key) && r[key] != "").ToList();
			int n = 0;
			foreach (ObjDat obj in LayerObjs(layerBox.Text))
			{
				string value = obj.zd.GetZDvalue(key, "", CADCode.All);
				var row = rows.FirstOrDefault(r => value != "" && r[key] == value);
				if (row == null)
				{
					continue;
				}
				foreach (var cell in row.Where(c => c.Key != key))
				{
					obj.zd.SetZDvalue(cell.Key, cell.Value);
				}
				obj.zd.SaveObjZD_();
				n++;
			}
			o.e.sel.OutMsg(string.Format("已从 Excel 写入 {0} 个图元的属性。", n));
			return true;
		}
	}
}
