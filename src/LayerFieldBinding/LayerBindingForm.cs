using System.Collections.Generic;
using System.Windows.Forms;
using LanriNex.Tool;
using RalvoDor;

namespace LayerFieldBinding
{
	/// <summary>
	/// 权属挂接设置：挂接方案（1 直接在图斑：对象取挂接图层中包含它的图斑的文字；2 独立表格：对象取挂接字段的值），
	/// 挂接图层，挂接字段（对象标注的字段）。确定时写回设置，isOK 为 true。
	/// </summary>
	public class LayerBindingForm : FieldForm
	{
		readonly GJdat config;
		readonly RadioButton byPolygon = new RadioButton { Text = "直接在图斑", AutoSize = true };
		readonly RadioButton byTable = new RadioButton { Text = "独立表格", AutoSize = true };
		readonly ComboBox layer, field;

		public LayerBindingForm(List<string> names, GJdat config) : base("权属挂接")
		{
			this.config = config;
			var mode = Add("挂接方案", new FlowLayoutPanel { AutoSize = true });
			mode.Controls.AddRange(new Control[] { byPolygon, byTable });
			layer = Add("挂接图层", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
			field = Add("挂接字段", new ComboBox());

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

		protected override bool Accept()
		{
			if (byPolygon.Checked && layer.Text == "")
			{
				MessageBox.Show(this, "请选择挂接图层", Text);
				return false;
			}
			if (byTable.Checked && field.Text.Trim() == "")
			{
				MessageBox.Show(this, "请选择挂接字段", Text);
				return false;
			}
			config.gj挂接方案 = byPolygon.Checked ? 1 : 2;
			config.gj挂接图层 = layer.Text;
			config.gj挂接字段 = field.Text.Trim();
			return true;
		}
	}
}
