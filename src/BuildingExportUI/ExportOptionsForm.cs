using System;
using System.Drawing;
using System.Windows.Forms;
using RalvoDor;

namespace BuildingExportUI
{
	/// <summary>分层图 / 分户图输出的选项：各 fct_ 设置与图名后缀；确定时保存设置</summary>
	class ExportOptionsForm : CoreUI.TitleCenForm
	{
		/// <summary>点了确定（设置已保存）</summary>
		public bool IsSaved;
		/// <summary>图名后缀（出图命令名的后一段）</summary>
		public string GTjGLANYYh = "";

		readonly JnySEytFCOid0k52mNH.ParcelSelection all;
		readonly bool isFenHu;
		readonly TextBox nameBox = new TextBox();
		readonly CheckBox 按宗成图 = new CheckBox();
		readonly CheckBox 一幢一图 = new CheckBox();
		readonly CheckBox 合并相同层 = new CheckBox();
		readonly CheckBox 楼层倒序输出 = new CheckBox();
		readonly CheckBox 输出专有建筑结构 = new CheckBox();
		readonly CheckBox 输出公摊建筑结构 = new CheckBox();
		readonly CheckBox 输出剩余建筑结构 = new CheckBox();
		readonly CheckBox 输出纯公摊面积楼层 = new CheckBox();
		readonly CheckBox 旋转指北针 = new CheckBox();

		public ExportOptionsForm(string title, JnySEytFCOid0k52mNH.ParcelSelection all, bool isFenHu)
		{
			this.all = all;
			this.isFenHu = isFenHu;
			Title = title;
			Text = title;
			ClientSize = new Size(360, 420);
			var c = AppHost.AppContext;
			int y = 60;
			Add(new Label { Text = "图名后缀", AutoSize = true }, ref y, 0);
			nameBox.Text = isFenHu ? "分户图" : "分层图";
			nameBox.Width = 300;
			Add(nameBox, ref y, 28);
			Add(Check(按宗成图, "按宗成图", c.fct_按宗成图), ref y, 24);
			Add(Check(一幢一图, "一幢一图", c.fct_一幢一图), ref y, 24);
			Add(Check(合并相同层, "合并相同层", c.fct_合并相同层), ref y, 24);
			Add(Check(楼层倒序输出, "楼层倒序输出", c.fct_楼层倒序输出), ref y, 24);
			Add(Check(输出专有建筑结构, "输出专有建筑结构", c.fct_输出专有建筑结构), ref y, 24);
			Add(Check(输出公摊建筑结构, "输出公摊建筑结构", c.fct_输出公摊建筑结构), ref y, 24);
			Add(Check(输出剩余建筑结构, "输出剩余建筑结构", c.fct_输出剩余建筑结构), ref y, 24);
			输出剩余建筑结构.Enabled = isFenHu;
			Add(Check(输出纯公摊面积楼层, "输出纯公摊面积楼层", c.fct_输出纯公摊面积楼层), ref y, 24);
			Add(Check(旋转指北针, "选择指北针", c.fct_旋转指北针), ref y, 32);
			var ok = new Button { Text = "确定", Location = new Point(180, y), Size = new Size(75, 30) };
			var cancel = new Button { Text = "取消", Location = new Point(265, y), Size = new Size(75, 30), DialogResult = DialogResult.Cancel };
			ok.Click += OnOkClick;
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
		}

		static CheckBox Check(CheckBox box, string text, bool value)
		{
			box.Text = text;
			box.AutoSize = true;
			box.Checked = value;
			return box;
		}

		void Add(Control con, ref int y, int step)
		{
			con.Location = new Point(20, y);
			Controls.Add(con);
			y += step == 0 ? 22 : step;
		}

		void OnOkClick(object sender, EventArgs e)
		{
			var c = AppHost.AppContext;
			c.fct_按宗成图 = 按宗成图.Checked;
			c.fct_一幢一图 = 一幢一图.Checked;
			c.fct_合并相同层 = 合并相同层.Checked;
			c.fct_楼层倒序输出 = 楼层倒序输出.Checked;
			c.fct_输出专有建筑结构 = 输出专有建筑结构.Checked;
			c.fct_输出公摊建筑结构 = 输出公摊建筑结构.Checked;
			c.fct_输出剩余建筑结构 = 输出剩余建筑结构.Checked;
			c.fct_输出纯公摊面积楼层 = 输出纯公摊面积楼层.Checked;
			c.fct_旋转指北针 = 旋转指北针.Checked;
			c.保存();
			GTjGLANYYh = nameBox.Text.Trim();
			IsSaved = true;
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
