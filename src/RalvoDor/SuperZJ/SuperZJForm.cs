using System;
using System.Linq;
using System.Windows.Forms;
using CoreUI;
using RalvoDor._3输出.导航.MapForm;
using SkyEngin;
using SkyEngin.ZJEngin;

namespace RalvoDor.SuperZJ
{
	/// <summary>
	/// 自定义注记的设置：勾选要画的注记（单行、多行、分子分母、分子分母面积、拐点、沿线），各填内容（标签脚本，
	/// 双击字段插入 [字段]），共用字高、图层。确定时 okconf 为新的配置，取消时为 null。
	/// </summary>
	public class SuperZJForm : TitleCenForm
	{
		public ZJConf okconf;

		readonly ListBox 字段 = new ListBox { Dock = DockStyle.Left, Width = 130 };
		readonly CheckBox c单行 = Check("单行注记"), c多行 = Check("多行注记(;分行)"), c分式 = Check("分子分母"), c面积 = Check("分子分母面积"), c拐点 = Check("拐点注记(前缀)"), c沿线 = Check("沿线注记");
		readonly TextBox t单行 = new TextBox(), t多行 = new TextBox(), t分子 = new TextBox(), t分母 = new TextBox(), t面积分子 = new TextBox(), t面积分母 = new TextBox(), t拐点 = new TextBox(), t沿线 = new TextBox(), t图层 = new TextBox();
		readonly CheckBox c共线 = Check("共线边只注一次");
		readonly NumericUpDown n字高 = new NumericUpDown { DecimalPlaces = 2, Minimum = 0.01m, Maximum = 10000, Value = 1 };
		readonly Button ok = new Button { Text = "确定" };
		TextBox last;

		static CheckBox Check(string text)
		{
			return new CheckBox { Text = text, AutoSize = true };
		}

		public SuperZJForm(zdCachOp map, ZJConf conf, object par1, object par2)
		{
			Title = Text = "自定义注记";
			ClientSize = new System.Drawing.Size(620, 440);
			conf = conf ?? new ZJConf();
			var t = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, Padding = new Padding(8) };
			Row(t, c单行, t单行, null);
			Row(t, c多行, t多行, null);
			Row(t, c分式, t分子, t分母);
			Row(t, c面积, t面积分子, t面积分母);
			Row(t, c拐点, t拐点, null);
			Row(t, c沿线, t沿线, c共线);
			Row(t, new Label { Text = "字高", AutoSize = true }, n字高, null);
			Row(t, new Label { Text = "图层", AutoSize = true }, t图层, null);
			Row(t, new Label(), ok, null);
			Controls.Add(t);
			Controls.Add(字段);
			t.BringToFront();
			字段.Items.AddRange((map?.AllNames ?? new System.Collections.Generic.List<string>()).Cast<object>().ToArray());
			字段.DoubleClick += (s, e) =>
			{
				if (last != null && 字段.SelectedItem != null)
				{
					last.SelectedText = "[" + 字段.SelectedItem + "]";
				}
			};

			注记项 any = null;
			Fill(conf.单行注记.FirstOrDefault(), c单行, t单行, ref any, i => t单行.Text = i.内容);
			Fill(conf.多行注记.FirstOrDefault(), c多行, t多行, ref any, i => t多行.Text = i.内容);
			Fill(conf.分子分母.FirstOrDefault(), c分式, t分子, ref any, i => { t分子.Text = i.内容; t分母.Text = i.分母; });
			Fill(conf.分子分母面积.FirstOrDefault(), c面积, t面积分子, ref any, i => { t面积分子.Text = i.内容; t面积分母.Text = i.分母; });
			Fill(conf.拐点注记.FirstOrDefault(), c拐点, t拐点, ref any, i => t拐点.Text = i.前缀);
			Fill(conf.沿线注记.FirstOrDefault(), c沿线, t沿线, ref any, i => { t沿线.Text = i.内容; c共线.Checked = i.注记.共线不注记; });
			t拐点.Text = t拐点.Text.Length == 0 ? "J" : t拐点.Text;
			t沿线.Text = t沿线.Text.Length == 0 ? "[实测长度]" : t沿线.Text;
			n字高.Value = (decimal)Math.Max(0.01, any?.字高 ?? 1);
			t图层.Text = any?.图层 ?? "注记";
			ok.Click += OkClick;
		}

		void Row(TableLayoutPanel t, Control a, Control b, Control c)
		{
			if (b is TextBox tb)
			{
				tb.Enter += (s, e) => last = tb;
			}
			if (c is TextBox tc)
			{
				tc.Enter += (s, e) => last = tc;
			}
			b.Dock = b is Button ? DockStyle.None : DockStyle.Fill;
			t.Controls.Add(a);
			t.Controls.Add(b);
			t.Controls.Add(c ?? new Label());
		}

		static void Fill<T>(T item, CheckBox c, TextBox box, ref 注记项 any, Action<T> fill) where T : 注记项
		{
			if (item != null)
			{
				c.Checked = true;
				fill(item);
				any = any ?? item;
			}
		}

		T Item<T>(T item, string 内容) where T : 注记项
		{
			item.内容 = 内容;
			item.字高 = (double)n字高.Value;
			item.图层 = t图层.Text.Trim().Length == 0 ? "注记" : t图层.Text.Trim();
			return item;
		}

		void OkClick(object sender, EventArgs e)
		{
			var conf = new ZJConf();
			if (c单行.Checked) conf.单行注记.Add(Item(new 单行注记项(), t单行.Text));
			if (c多行.Checked) conf.多行注记.Add(Item(new 多行注记项(), t多行.Text));
			if (c分式.Checked) conf.分子分母.Add(Item(new 分子分母项 { 分母 = t分母.Text }, t分子.Text));
			if (c面积.Checked) conf.分子分母面积.Add(Item(new 分子分母面积项 { 分母 = t面积分母.Text }, t面积分子.Text));
			if (c拐点.Checked) conf.拐点注记.Add(Item(new 拐点注记项 { 前缀 = t拐点.Text }, ""));
			if (c沿线.Checked)
			{
				var y = Item(new 沿线注记项(), t沿线.Text);
				y.注记.共线不注记 = c共线.Checked;
				conf.沿线注记.Add(y);
			}
			okconf = conf;
			isOK = true;
			Close();
		}
	}
}
