using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using RalvoDor;
using RalvoDor._2权属线检查._1挂接;

namespace ExcelImportForms
{
	/// <summary>
	/// 挂接用的 Excel：文件、工作表、表中与对象挂接的字段（第一行为字段名）。确定时写回设置，
	/// ExcelSource 为读入的文件，isOK 为 true。
	/// </summary>
	public class ExcelImportDialog : CoreUI.CenForm
	{
		public ExcelPar ExcelSource;

		readonly GJdat config;
		readonly TextBox file = new TextBox { Width = 260 };
		readonly ComboBox sheet = new ComboBox { Width = 260, DropDownStyle = ComboBoxStyle.DropDownList };
		readonly ComboBox key = new ComboBox { Width = 260, DropDownStyle = ComboBoxStyle.DropDownList };
		readonly TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, Padding = new Padding(8), AutoSize = true };

		public ExcelImportDialog(GJdat config)
		{
			this.config = config;
			Text = "挂接 Excel";
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;

			var browse = new Button { Text = "...", AutoSize = true };
			browse.Click += (s, e) => Browse();
			Row("Excel 文件", file, browse);
			Row("工作表", sheet, null);
			Row("挂接字段", key, null);
			var ok = new Button { Text = "确定" };
			var cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
			ok.Click += (s, e) => Accept();
			var buttons = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
			buttons.Controls.AddRange(new Control[] { ok, cancel });
			table.Controls.Add(buttons, 1, table.RowCount++);
			AcceptButton = ok;
			CancelButton = cancel;
			Controls.Add(table);

			file.Text = config.gjExcel ?? "";
			LoadSheets();
			if (config.gjWork != null && sheet.Items.Contains(config.gjWork))
				sheet.SelectedItem = config.gjWork;
			if (config.gjExcelZD != null && key.Items.Contains(config.gjExcelZD))
				key.SelectedItem = config.gjExcelZD;
			sheet.SelectedIndexChanged += (s, e) => LoadColumns();
		}

		void Row(string caption, Control box, Control extra)
		{
			int row = table.RowCount++;
			table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
			table.Controls.Add(box, 1, row);
			if (extra != null)
				table.Controls.Add(extra, 2, row);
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

		// 工作表名称，选第一个
		void LoadSheets()
		{
			sheet.Items.Clear();
			sheet.Items.AddRange(ExcelPar.SheetNames(file.Text).ToArray());
			if (sheet.Items.Count > 0)
				sheet.SelectedIndex = 0;
			LoadColumns();
		}

		// 字段：所选工作表第一行的文字
		void LoadColumns()
		{
			key.Items.Clear();
			if (sheet.SelectedItem != null)
				key.Items.AddRange(ExcelPar.HeaderNames(file.Text, (string)sheet.SelectedItem).Distinct().ToArray());
		}

		void Accept()
		{
			if (!File.Exists(file.Text) || sheet.SelectedItem == null || key.SelectedItem == null)
			{
				MessageBox.Show(this, "请选择 Excel 文件、工作表和挂接字段", Text);
				return;
			}
			config.gjExcel = file.Text;
			config.gjWork = (string)sheet.SelectedItem;
			config.gjExcelZD = (string)key.SelectedItem;
			ExcelSource = new ExcelPar();
			ExcelSource.path = config.gjExcel;
			ExcelSource.字段所在列 = 1;
			ExcelSource.Open();
			isOK = true;
			DialogResult = DialogResult.OK;
		}
	}
}
