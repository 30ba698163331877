using System;
using System.Windows.Forms;
using CoreUI;
using LanriNex;
using RalvoDor;

namespace DistanceLabelSettings
{
	/// <summary>多段线距离批量注记的设置（jlConf）。确定时写回设置，Confirmed 为 true。</summary>
	public class DistanceLabelForm : TitleCenForm
	{
		/// <summary>用户已确定</summary>
		public bool Confirmed;

		readonly jlConf conf;
		readonly TextBox 样式 = new TextBox(), 图层 = new TextBox(), 内容 = new TextBox();
		readonly NumericUpDown 字高 = Num(), 间距 = Num(), 最小距离 = Num();
		readonly ComboBox 颜色 = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
		readonly ComboBox 字段 = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
		readonly CheckBox 不重复 = new CheckBox { Text = "不进行重复注记", AutoSize = true };
		readonly CheckBox 旋转 = new CheckBox { Text = "启用旋转", AutoSize = true };
		readonly CheckBox 外部 = new CheckBox { Text = "注记在外部", AutoSize = true };
		readonly Button ok = new Button { Text = "确定" };

		static NumericUpDown Num()
		{
			return new NumericUpDown { DecimalPlaces = 2, Maximum = 100000, Increment = 0.1m };
		}

		public DistanceLabelForm(jlConf conf, string[] zdnames)
		{
			this.conf = conf;
			Title = Text = "多段线距离批量注记";
			ClientSize = new System.Drawing.Size(420, 420);
			var t = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
			Row(t, "注记内容", 内容);
			Row(t, "插入字段", 字段);
			Row(t, "字体大小", 字高);
			Row(t, "字体颜色", 颜色);
			Row(t, "字体图层", 图层);
			Row(t, "字体样式", 样式);
			Row(t, "注记间距", 间距);
			Row(t, "注记最小距离", 最小距离);
			Row(t, "", 不重复);
			Row(t, "", 旋转);
			Row(t, "", 外部);
			Row(t, "", ok);
			Controls.Add(t);
			t.BringToFront();

			字段.Items.Add("实测长度");
			字段.Items.AddRange(zdnames);
			字段.SelectedIndexChanged += (s, e) =>
			{
				if (字段.SelectedItem != null)
				{
					内容.SelectedText = "[" + 字段.SelectedItem + "]";
				}
			};
			颜色.Items.AddRange(Enum.GetNames(typeof(CADColor)));
			内容.Text = conf.注记内容;
			字高.Value = (decimal)conf.字体大小;
			颜色.SelectedItem = conf.字体颜色.ToString();
			图层.Text = conf.字体图层;
			样式.Text = conf.字体样式;
			间距.Value = (decimal)conf.注记间距;
			最小距离.Value = (decimal)conf.注记最小距离;
			不重复.Checked = conf.不进行重复注记;
			旋转.Checked = conf.启用旋转;
			外部.Checked = conf.注记在外部;
			ok.Click += OkClick;
			AcceptButton = ok;
		}

		static void Row(TableLayoutPanel t, string label, Control c)
		{
			c.Dock = c is CheckBox || c is Button ? DockStyle.None : DockStyle.Fill;
			t.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
			t.Controls.Add(c);
		}

		void OkClick(object sender, EventArgs e)
		{
			if (图层.Text.Trim().Length == 0 || 内容.Text.Trim().Length == 0 || 字高.Value <= 0)
			{
				MessageBox.Show("注记内容、字体图层不能为空，字体大小要大于 0。");
				return;
			}
			conf.注记内容 = 内容.Text.Trim();
			conf.字体大小 = (double)字高.Value;
			conf.字体颜色 = (CADColor)Enum.Parse(typeof(CADColor), (string)颜色.SelectedItem ?? "Red");
			conf.字体图层 = 图层.Text.Trim();
			conf.字体样式 = 样式.Text.Trim();
			conf.注记间距 = (double)间距.Value;
			conf.注记最小距离 = (double)最小距离.Value;
			conf.不进行重复注记 = 不重复.Checked;
			conf.启用旋转 = 旋转.Checked;
			conf.注记在外部 = 外部.Checked;
			Confirmed = isOK = true;
			Close();
		}
	}
}
