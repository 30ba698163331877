using System.Collections.Generic;
using System.Windows.Forms;

namespace RalvoDor
{
	/// <summary>
	/// 一项配置：名称和它对应的值（挂接、入库的属性映射：名称 → 字段）。
	/// </summary>
	public class 配置项
	{
		public string 名称 = "";
		public string 值 = "";
		public string 描述 = "";
		public string 数据字典 = "";

		public 配置项()
		{
		}

		public 配置项(string 名称, string 值)
		{
			this.名称 = 名称;
			this.值 = 值;
		}

		public 配置项(string 名称, string 值, string 描述, string 数据字典) : this(名称, 值)
		{
			this.描述 = 描述;
			this.数据字典 = 数据字典;
		}
	}

	/// <summary>一节配置：名称、它的配置项和值可选的提示项。</summary>
	public class 配置节
	{
		public string 名称 = "";
		public List<配置项> 配置项 = new List<配置项>();
		public List<string> 提示项 = new List<string>();
	}

	/// <summary>一组配置节。</summary>
	public class 配置组
	{
		public string 名称 = "";
		public List<配置节> 配置集 = new List<配置节>();
	}

	/// <summary>
	/// 配置对话框：每节的配置项一行（名称、值、数据字典），值可改；确定后写回配置项。
	/// </summary>
	public class 配置支持
	{
		public 配置组 配置 = new 配置组();
		public bool 是否允许为空;
		public bool 是否仅使用提示项;
		public string 界面标题 = "";
		public string 名称标题 = "名称";
		public string 值标题 = "值";
		public string 数据字典标题 = "";
		public string 确定按钮标题 = "确定";

		public bool 弹出配置窗口()
		{
			using (var form = new Form { Text = 界面标题, Width = 520, Height = 420, StartPosition = FormStartPosition.CenterScreen })
			{
				var grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
				grid.Columns.Add(new DataGridViewTextBoxColumn { SortMode = DataGridViewColumnSortMode.NotSortable, HeaderText = 名称标题, ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
				grid.Columns.Add(new DataGridViewTextBoxColumn { SortMode = DataGridViewColumnSortMode.NotSortable, HeaderText = 值标题, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
				grid.Columns.Add(new DataGridViewTextBoxColumn { SortMode = DataGridViewColumnSortMode.NotSortable, HeaderText = 数据字典标题, ReadOnly = true, Visible = 数据字典标题 != "" });
				var rows = new List<配置项>();
				foreach (配置节 节 in 配置.配置集)
				{
					foreach (配置项 项 in 节.配置项)
					{
						int i = grid.Rows.Add(项.名称, 项.值, 项.数据字典);
						if (是否仅使用提示项)
						{
							var cell = new DataGridViewComboBoxCell();
							cell.Items.Add("");
							foreach (string 提示 in 节.提示项)
							{
								cell.Items.Add(提示);
							}
							if (项.值 != "" && !cell.Items.Contains(项.值))
							{
								cell.Items.Add(项.值);
							}
							cell.Value = 项.值;
							grid.Rows[i].Cells[1] = cell;
						}
						rows.Add(项);
					}
				}
				var ok = new Button { Text = 确定按钮标题, Dock = DockStyle.Bottom, Height = 30 };
				ok.Click += (s, e) =>
				{
					grid.EndEdit();
					for (int i = 0; i < rows.Count; i++)
					{
						if (!是否允许为空 && string.IsNullOrEmpty(grid.Rows[i].Cells[1].Value as string))
						{
							MessageBox.Show(string.Format("{0} 的{1}不能为空", rows[i].名称, 值标题));
							return;
						}
					}
					form.DialogResult = DialogResult.OK;
				};
				form.Controls.Add(grid);
				form.Controls.Add(ok);
				if (form.ShowDialog() != DialogResult.OK)
				{
					return false;
				}
				for (int i = 0; i < rows.Count; i++)
				{
					rows[i].值 = grid.Rows[i].Cells[1].Value as string ?? "";
				}
				return true;
			}
		}
	}
}
