using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using RalvoDor;
using RalvoDor._2权属线检查._1挂接;

namespace CadExcelLink
{
	/// <summary>户信息 Excel 挂接：Excel 文件与工作表，CAD 与 Excel 的关联字段、成员关系字段、户主关联字段，覆盖或合并</summary>
	public class ExcelCadLinkForm : Form
	{
		public bool isOK;

		public ExcelAttachSource LinkSettings;

		readonly TextBox file = new TextBox { Dock = DockStyle.Fill };
		readonly ComboBox sheet = Combo(), cadKey = Combo(), excelKey = Combo(), excelRelation = Combo(), cadHead = Combo(), excelHead = Combo();
		readonly CheckBox overwrite = new CheckBox { Text = "覆盖模式（不选为合并）", AutoSize = true };
		readonly TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, Padding = new Padding(8), AutoSize = true };

		public ExcelCadLinkForm(ExcelAttachSource settings, List<string> cadFields)
		{
			LinkSettings = settings;
			Text = "Excel 户信息挂接";
			StartPosition = FormStartPosition.CenterScreen;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			cadKey.Items.AddRange(cadFields.ToArray());
			cadHead.Items.AddRange(cadFields.ToArray());
			var browse = new Button { Text = "...", AutoSize = true };
			browse.Click += (s, e) => Browse();
			Row("Excel 文件", file, browse);
			Row("工作表", sheet, null);
			Row("CAD 关联字段", cadKey, null);
			Row("Excel 关联字段", excelKey, null);
			Row("Excel 成员关系字段", excelRelation, null);
			Row("CAD 户主关联字段", cadHead, null);
			Row("Excel 户主关联字段", excelHead, null);
			table.Controls.Add(overwrite, 1, table.RowCount++);
			var ok = new Button { Text = "确定", DialogResult = DialogResult.OK };
			var cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
			ok.Click += (s, e) => Accept();
			var buttons = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
			buttons.Controls.AddRange(new Control[] { ok, cancel });
			table.Controls.Add(buttons, 1, table.RowCount++);
			AcceptButton = ok;
			CancelButton = cancel;
			Controls.Add(table);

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

		static ComboBox Combo()
		{
			return new ComboBox { Width = 260, DropDownStyle = ComboBoxStyle.DropDown };
		}

		void Row(string caption, Control box, Control extra)
		{
			int row = table.RowCount++;
			table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
			table.Controls.Add(box, 1, row);
			if (extra != null)
			{
				table.Controls.Add(extra, 2, row);
			}
		}

		void Browse()
		{
			using (var dlg = new OpenFileDialog { Filter = "Excel文件(*.xls;*.xlsx)|*.xls;*.xlsx" })
			{
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					file.Text = dlg.FileName;
					LoadSheets();
				}
			}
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

		void Accept()
		{
			LinkSettings.Excel文件 = file.Text;
			LinkSettings.Excel工作表 = sheet.Text;
			LinkSettings.CAD关联字段 = cadKey.Text;
			LinkSettings.Excel关联字段 = excelKey.Text;
			LinkSettings.Excel成员关系字段 = excelRelation.Text;
			LinkSettings.CAD户主关联字段 = cadHead.Text;
			LinkSettings.Excel户主关联字段 = excelHead.Text;
			LinkSettings.is覆盖模式 = overwrite.Checked;
			isOK = true;
		}
	}
}
