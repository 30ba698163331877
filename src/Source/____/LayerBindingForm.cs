using System.Collections.Generic;
using System.Windows.Forms;
using RalvoDor;

namespace LayerFieldBinding
{
	/// <summary>
	/// 权属挂接设置：挂接方案（1 直接在图斑：对象取挂接图层中包含它的图斑的文字；2 独立表格：对象取挂接字段的值），
	/// 挂接图层，挂接字段（对象标注的字段）。确定时写回设置，isOK 为 true。
	/// </summary>
	public class LayerBindingForm : CoreUI.CenForm
	{
		readonly GJdat config;
		readonly RadioButton byPolygon = new RadioButton { Text = "直接在图斑", AutoSize = true };
		readonly RadioButton byTable = new RadioButton { Text = "独立表格", AutoSize = true };
		readonly ComboBox layer = new ComboBox { Width = 260, DropDownStyle = ComboBoxStyle.DropDownList };
		readonly ComboBox field = new ComboBox { Width = 260, DropDownStyle = ComboBoxStyle.DropDown };
		readonly TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8), AutoSize = true };

		public LayerBindingForm(List<string> names, GJdat config)
		{
			this.config = config;
			Text = "权属挂接";
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;

			var mode = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
			mode.Controls.AddRange(new Control[] { byPolygon, byTable });
			Row("挂接方案", mode);
			Row("挂接图层", layer);
			Row("挂接字段", field);
			var ok = new Button { Text = "确定" };
			var cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
			ok.Click += (s, e) => Accept();
			var buttons = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
			buttons.Controls.AddRange(new Control[] { ok, cancel });
			table.Controls.Add(buttons, 1, table.RowCount++);
			AcceptButton = ok;
			CancelButton = cancel;
			Controls.Add(table);

			layer.Items.AddRange(cad.图层.名称集.ToArray());
			if (names != null)
				field.Items.AddRange(names.ToArray());
			byPolygon.Checked = config.gj挂接方案 == 1;
			byTable.Checked = !byPolygon.Checked;
			layer.SelectedItem = config.gj挂接图层;
			field.Text = config.gj挂接字段 ?? "";
			byPolygon.CheckedChanged += (s, e) => layer.Enabled = byPolygon.Checked;
			layer.Enabled = byPolygon.Checked;
		}

		void Row(string caption, Control box)
		{
			int row = table.RowCount++;
			table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
			table.Controls.Add(box, 1, row);
		}

		void Accept()
		{
			if (byPolygon.Checked && layer.Text == "")
			{
				MessageBox.Show(this, "请选择挂接图层", Text);
				return;
			}
			if (byTable.Checked && field.Text.Trim() == "")
			{
				MessageBox.Show(this, "请选择挂接字段", Text);
				return;
			}
			config.gj挂接方案 = byPolygon.Checked ? 1 : 2;
			config.gj挂接图层 = layer.Text;
			config.gj挂接字段 = field.Text.Trim();
			isOK = true;
			DialogResult = DialogResult.OK;
		}
	}
}
