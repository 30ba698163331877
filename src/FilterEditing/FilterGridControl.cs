using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SkyScript;

namespace FilterEditing
{
	/// <summary>
	/// 筛选表：一行一条筛选（字段、条件、值），字段从标签集的项（[名称]）中选。
	/// Load 把筛选的各条列出，SaveFilter 把表中各行写回筛选（字段为空的行不要）。
	/// </summary>
	public class FilterGridControl : UserControl
	{
		private static readonly string[] Conditions = { "等于", "不等于", "包含", "不包含", "大于", "小于", "为空", "非空" };

		private readonly DataGridView grid;
		private readonly DataGridViewComboBoxColumn fieldColumn;
		private FilterOp op;

		public FilterGridControl()
		{
			fieldColumn = new DataGridViewComboBoxColumn { HeaderText = "字段", Width = 180 };
			var conditionColumn = new DataGridViewComboBoxColumn { HeaderText = "条件", Width = 90 };
			conditionColumn.Items.AddRange(Conditions);
			grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = true, AllowUserToDeleteRows = true, RowHeadersWidth = 24 };
			grid.Columns.Add(fieldColumn);
			grid.Columns.Add(conditionColumn);
			grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "值", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
			grid.DataError += (s, e) => e.ThrowException = false;
			Controls.Add(grid);
		}

		public new void Load(FilterOp op, List<string> names)
		{
			this.op = op;
			fieldColumn.Items.Clear();
			fieldColumn.Items.AddRange(names.Union(op.fds.Select(t => t.字段)).Distinct().Cast<object>().ToArray());
			grid.Rows.Clear();
			foreach (FilterItem fd in op.fds)
			{
				grid.Rows.Add(fd.字段, Conditions.Contains(fd.条件) ? fd.条件 : Conditions[0], fd.值);
			}
		}

		public void SaveFilter()
		{
			grid.EndEdit();
			op.fds = grid.Rows.Cast<DataGridViewRow>()
				.Where(r => !r.IsNewRow && !string.IsNullOrEmpty(r.Cells[0].Value as string))
				.Select(r => new FilterItem { 字段 = (string)r.Cells[0].Value, 条件 = r.Cells[1].Value as string ?? Conditions[0], 值 = r.Cells[2].Value as string ?? "" })
				.ToList();
		}
	}
}
