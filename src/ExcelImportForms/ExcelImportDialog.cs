using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using LanriNex.Tool;
using RalvoDor;
using RalvoDor._2权属线检查._1挂接;

namespace ExcelImportForms
{
	/// <summary>
	/// 挂接用的 Excel：文件、工作表、表中与对象挂接的字段（第一行为字段名）。确定时写回设置，
	/// ExcelSource 为读入的文件，isOK 为 true。
	/// </summary>
	public class ExcelImportDialog : FieldForm
	{
		public ExcelPar ExcelSource;

		readonly GJdat config;
		readonly TextBox file;
		readonly ComboBox sheet, key;

		public ExcelImportDialog(GJdat config) : base("挂接 Excel")
		{
			this.config = config;
			file = AddFile("Excel 文件", "Excel文件(*.xls;*.xlsx)|*.xls;*.xlsx", LoadSheets);
			sheet = Add("工作表", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
			key = Add("挂接字段", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });

			file.Text = config.gjExcel ?? "";
			LoadSheets();
			if (config.gjWork != null && sheet.Items.Contains(config.gjWork))
				sheet.SelectedItem = config.gjWork;
			LoadColumns();
			if (config.gjExcelZD != null && key.Items.Contains(config.gjExcelZD))
				key.SelectedItem = config.gjExcelZD;
			sheet.SelectedIndexChanged += (s, e) => LoadColumns();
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

		protected override bool Accept()
		{
			if (!File.Exists(file.Text) || sheet.SelectedItem == null || key.SelectedItem == null)
			{
				MessageBox.Show(this, "请选择 Excel 文件、工作表和挂接字段", Text);
				return false;
			}
			config.gjExcel = file.Text;
			config.gjWork = (string)sheet.SelectedItem;
			config.gjExcelZD = (string)key.SelectedItem;
			ExcelSource = new ExcelPar();
			ExcelSource.path = config.gjExcel;
			ExcelSource.字段所在列 = 1;
			ExcelSource.Open();
			return true;
		}
	}
}
