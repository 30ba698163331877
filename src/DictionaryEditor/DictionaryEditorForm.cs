using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RalvoDor;

namespace DictionaryEditor
{
	/// <summary>
	/// 属性字典配置（x4）：左边是字典列表（新增、删除），右边是所选字典的名称、字段代码、说明和各项（编码、名称、说明）；
	/// 确定后写回 AppHost.zd字典 并保存，取消则不改。
	/// </summary>
	internal class DictionaryEditorForm : Form
	{
		private readonly List<字典> dicts = new List<字典>();
		private readonly ListBox dictList = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
		private readonly TextBox nameBox = new TextBox { Dock = DockStyle.Fill };
		private readonly TextBox codeBox = new TextBox { Dock = DockStyle.Fill };
		private readonly TextBox noteBox = new TextBox { Dock = DockStyle.Fill };
		private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
		private 字典 current;

		public DictionaryEditorForm()
		{
			Text = "属性字典配置";
			Width = 760;
			Height = 520;
			StartPosition = FormStartPosition.CenterScreen;
			foreach (字典 d in AppHost.zd字典.dats)
			{
				dicts.Add(Copy(d));
			}

			grid.Columns.Add("编码", "编码");
			grid.Columns.Add("名称", "名称");
			grid.Columns.Add("说明", "备注说明");

			var fields = new TableLayoutPanel { Dock = DockStyle.Top, Height = 84, ColumnCount = 2 };
			fields.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70));
			fields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			fields.Controls.Add(new Label { Text = "字典名称", Anchor = AnchorStyles.Left, AutoSize = true }, 0, 0);
			fields.Controls.Add(nameBox, 1, 0);
			fields.Controls.Add(new Label { Text = "字段代码", Anchor = AnchorStyles.Left, AutoSize = true }, 0, 1);
			fields.Controls.Add(codeBox, 1, 1);
			fields.Controls.Add(new Label { Text = "说明", Anchor = AnchorStyles.Left, AutoSize = true }, 0, 2);
			fields.Controls.Add(noteBox, 1, 2);

			var addButton = new Button { Text = "新增字典", Dock = DockStyle.Left };
			var deleteButton = new Button { Text = "删除字典", Dock = DockStyle.Right };
			var listButtons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
			listButtons.Controls.Add(addButton);
			listButtons.Controls.Add(deleteButton);

			var split = new SplitContainer { Size = new System.Drawing.Size(740, 450), Dock = DockStyle.Fill, SplitterDistance = 200 };
			split.Panel1.Controls.Add(dictList);
			split.Panel1.Controls.Add(listButtons);
			split.Panel2.Controls.Add(grid);
			split.Panel2.Controls.Add(fields);

			var okButton = new Button { Text = "确定", Dock = DockStyle.Right, Width = 80 };
			var cancelButton = new Button { Text = "取消", Dock = DockStyle.Right, Width = 80, DialogResult = DialogResult.Cancel };
			var bottom = new Panel { Dock = DockStyle.Bottom, Height = 30 };
			bottom.Controls.Add(okButton);
			bottom.Controls.Add(cancelButton);
			Controls.Add(split);
			Controls.Add(bottom);
			CancelButton = cancelButton;

			dictList.SelectedIndexChanged += (s, e) => ShowDict(dictList.SelectedIndex >= 0 ? dicts[dictList.SelectedIndex] : null);
			addButton.Click += OnAdd;
			deleteButton.Click += OnDelete;
			okButton.Click += OnOk;
			RefreshList(0);
		}

		private static 字典 Copy(字典 d)
		{
			var copy = new 字典 { 名称 = d.名称, 字段代码 = d.字段代码, 说明 = d.说明, dats = new List<字典项>() };
			foreach (字典项 item in d.dats ?? new List<字典项>())
			{
				copy.dats.Add(new 字典项 { 编码 = item.编码, 名称 = item.名称, 说明 = item.说明 });
			}
			return copy;
		}

		private void RefreshList(int select)
		{
			dictList.Items.Clear();
			foreach (字典 d in dicts)
			{
				dictList.Items.Add(d.名称 ?? "");
			}
			if (dicts.Count == 0)
			{
				ShowDict(null);
				return;
			}
			dictList.SelectedIndex = Math.Max(0, Math.Min(select, dicts.Count - 1));
		}

		// 先把界面上的改动写回正在编辑的字典，再显示另一个
		private void ShowDict(字典 d)
		{
			SaveCurrent();
			current = d;
			grid.Rows.Clear();
			nameBox.Text = d == null ? "" : d.名称;
			codeBox.Text = d == null ? "" : d.字段代码;
			noteBox.Text = d == null ? "" : d.说明;
			grid.Enabled = nameBox.Enabled = codeBox.Enabled = noteBox.Enabled = d != null;
			if (d == null)
			{
				return;
			}
			foreach (字典项 item in d.dats)
			{
				grid.Rows.Add(item.编码, item.名称, item.说明);
			}
		}

		private void SaveCurrent()
		{
			if (current == null)
			{
				return;
			}
			grid.EndEdit();
			current.名称 = nameBox.Text.Trim();
			current.字段代码 = codeBox.Text.Trim();
			current.说明 = noteBox.Text;
			current.dats = new List<字典项>();
			foreach (DataGridViewRow row in grid.Rows)
			{
				if (row.IsNewRow)
				{
					continue;
				}
				string code = Convert.ToString(row.Cells[0].Value) ?? "";
				string name = Convert.ToString(row.Cells[1].Value) ?? "";
				if (code == "" && name == "")
				{
					continue;
				}
				current.dats.Add(new 字典项 { 编码 = code, 名称 = name, 说明 = Convert.ToString(row.Cells[2].Value) ?? "" });
			}
		}

		private void OnAdd(object sender, EventArgs e)
		{
			SaveCurrent();
			int n = 1;
			while (dicts.Exists(d => d.名称 == "新字典" + n))
			{
				n++;
			}
			dicts.Add(new 字典 { 名称 = "新字典" + n, 字段代码 = "", 说明 = "", dats = new List<字典项>() });
			current = null;
			RefreshList(dicts.Count - 1);
		}

		private void OnDelete(object sender, EventArgs e)
		{
			int index = dictList.SelectedIndex;
			if (index < 0 || !UiHelper.sfk是否框("删除字典 " + dicts[index].名称 + "？"))
			{
				return;
			}
			current = null;
			dicts.RemoveAt(index);
			RefreshList(index);
		}

		private void OnOk(object sender, EventArgs e)
		{
			SaveCurrent();
			var names = new HashSet<string>();
			foreach (字典 d in dicts)
			{
				if (d.名称 == "" || !names.Add(d.名称))
				{
					UiHelper.qpk气泡框(dictList, "字典名称不能为空或重复：" + d.名称);
					return;
				}
			}
			AppHost.zd字典.dats = dicts;
			AppHost.zd字典.保存();
			DialogResult = DialogResult.OK;
		}
	}
}
