using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using LanriNex.Tool;
using RalvoDor;
using RalvoDor._2权属线检查._1挂接;

namespace CadExcelLink
{
	/// <summary>户信息 Excel 挂接：Excel 文件与工作表，CAD 与 Excel 的关联字段、成员关系字段、户主关联字段，覆盖或合并</summary>
	public class ExcelCadLinkForm : FieldForm
	{
		public ExcelAttachSource LinkSettings;

		readonly TextBox file;
		readonly ComboBox sheet, cadKey, excelKey, excelRelation, cadHead, excelHead;
		readonly CheckBox overwrite;

		public ExcelCadLinkForm(ExcelAttachSource settings, List<string> cadFields) : base("Excel 户信息挂接")
		{
			LinkSettings = settings;
			Height = 340;
			file = AddFile("Excel 文件", "Excel文件(*.xls;*.xlsx)|*.xls;*.xlsx", LoadSheets);
			sheet = Add("工作表", new ComboBox());
			cadKey = Add("CAD 关联字段", new ComboBox());
			excelKey = Add("Excel 关联字段", new ComboBox());
			excelRelation = Add("Excel 成员关系字段", new ComboBox());
			cadHead = Add("CAD 户主关联字段", new ComboBox());
			excelHead = Add("Excel 户主关联字段", new ComboBox());
			overwrite = AddCheck("覆盖模式（不选为合并）");
			cadKey.Items.AddRange(cadFields.ToArray());
			cadHead.Items.AddRange(cadFields.ToArray());

			file.Text = settings.Excel文件;
			sheet.Text = settings.Excel工作表;
			cadKey.Text = settings.CAD关联字段;
			excelKey.Text = settings.Excel关联字段;
			excelRelation.Text = settings.Excel成员关系字段;
			cadHead.Text = settings.CAD户主关联字段;
			excelHead.Text = settings.Excel户主关联字段;
			overwrite.Checked = settings.is覆盖模式;
			LoadSheets();
			sheet.TextChanged += (s, e) => LoadColumns();
		}

		// 工作表名称；所选的表不在其中时取第一个
		void LoadSheets()
		{
			sheet.Items.Clear();
			if (!File.Exists(file.Text))
			{
				return;
			}
			List<string> names = ExcelPar.SheetNames(file.Text);
			sheet.Items.AddRange(names.ToArray());
			// 工作表名不分大小写
			if (!names.Contains(sheet.Text, StringComparer.OrdinalIgnoreCase) && names.Count > 0)
			{
				sheet.Text = names[0];
			}
			LoadColumns();
		}

		// Excel 的字段：所选工作表第一行的文字
		void LoadColumns()
		{
			List<string> names = ExcelPar.HeaderNames(file.Text, sheet.Text);
			foreach (ComboBox box in new[] { excelKey, excelRelation, excelHead })
			{
				box.Items.Clear();
				box.Items.AddRange(names.ToArray());
			}
		}

		protected override bool Accept()
		{
			LinkSettings.Excel文件 = file.Text;
			LinkSettings.Excel工作表 = sheet.Text;
			LinkSettings.CAD关联字段 = cadKey.Text;
			LinkSettings.Excel关联字段 = excelKey.Text;
			LinkSettings.Excel成员关系字段 = excelRelation.Text;
			LinkSettings.CAD户主关联字段 = cadHead.Text;
			LinkSettings.Excel户主关联字段 = excelHead.Text;
			LinkSettings.is覆盖模式 = overwrite.Checked;
			return true;
		}
	}
}
