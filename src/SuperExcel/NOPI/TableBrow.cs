using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid.Cells;

namespace SuperExcel.NOPI
{
	// 点击行头（表格第 0 列）
	public delegate void HeadClickFun(Header header);

	// 表格浏览控件：一张 Excel 表显示在表格里，可查找行与空行
	public class TableBrow : UserControl
	{
		// 表格：第 0 行为字段名，第 0 列为行号（行头），第 y 行是表的第 y-1 行
		public SourceGrid.Grid grid;

		// 为 true 时改了格子不报（不调用 editFun）
		public bool 禁用检查;

		// 格子改过后调用
		public Action editFun;

		// 点击行头
		public event HeadClickFun EventHeadClick;

		DataTable dt;
		readonly SourceGrid.Cells.Controllers.CustomEvents headEvents = new SourceGrid.Cells.Controllers.CustomEvents();
		readonly SourceGrid.Cells.Editors.TextBox editor = new SourceGrid.Cells.Editors.TextBox(typeof(string));

		public TableBrow()
		{
			grid = new SourceGrid.Grid();
			grid.Dock = DockStyle.Fill;
			grid.BorderStyle = BorderStyle.FixedSingle;
			grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
			Controls.Add(grid);

			headEvents.MouseDown += Head_MouseDown;
			editor.Validated += Editor_Validated;
		}

		// 显示表
		public void init(DataTable dt)
		{
			this.dt = dt;
			grid.Redim(dt.Rows.Count + 1, dt.Columns.Count + 1);
			grid.FixedRows = 1;
			grid.FixedColumns = 1;
			grid[0, 0] = new Header("");
			for (int c = 0; c < dt.Columns.Count; c++)
				grid[0, c + 1] = new SourceGrid.Cells.ColumnHeader(dt.Columns[c].ColumnName);
			for (int r = 0; r < dt.Rows.Count; r++)
			{
				Header head = new Header((r + 1).ToString());
				head.Controller.AddController(headEvents);
				grid[r + 1, 0] = head;
				for (int c = 0; c < dt.Columns.Count; c++)
					grid[r + 1, c + 1] = new Cell(dt.Rows[r][c].ToString()) { Editor = editor };
			}
			UpView();
		}

		// 刷新显示：行头的 Tag 是空的集合（该行没有对应的对象）时行头标红；列宽行高按文字
		public void UpView()
		{
			for (int r = 1; r < grid.RowsCount; r++)
			{
				ICollection tag = grid[r, 0].Tag as ICollection;
				grid[r, 0].View = new SourceGrid.Cells.Views.Cell
				{
					BackColor = SystemColors.Control,
					ForeColor = tag != null && tag.Count == 0 ? Color.Red : SystemColors.ControlText
				};
			}
			grid.AutoSizeCells();
			grid.Invalidate();
		}

		// 值为 text 的行（表格行号，从 1 起）；zdName 不为空时比较该字段的值，否则比较 keys（表的各行依次的值）；
		// 规范化时两边都先规范化（去首尾空白、全角转半角）
		public List<int> FindRow(string text, string zdName, List<string> keys, bool 规范化)
		{
			if (规范化)
				text = CoreSYS.ListHelper.规范化字段(text);
			List<int> rows = new List<int>();
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				string key = Key(i, zdName, keys, 规范化);
				if (key == text)
					rows.Add(i + 1);
			}
			return rows;
		}

		// 值不在 values 中的行（表格行号，从 1 起）：表里有、对象里没有的行；值为空的行只在 含空值 时算
		public List<int> FindVoid(List<string> keys, List<string> values, bool 含空值, bool 规范化)
		{
			HashSet<string> set = new HashSet<string>();
			foreach (string v in values)
				set.Add(规范化 ? CoreSYS.ListHelper.规范化字段(v) : v);
			List<int> rows = new List<int>();
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				string key = Key(i, "", keys, 规范化);
				if (!含空值 && (key ?? "").Trim() == "")
					continue;
				if (!set.Contains(key))
					rows.Add(i + 1);
			}
			return rows;
		}

		string Key(int i, string zdName, List<string> keys, bool 规范化)
		{
			string key = string.IsNullOrEmpty(zdName) ? keys[i] : dt.Rows[i][zdName].ToString();
			return 规范化 ? CoreSYS.ListHelper.规范化字段(key) : key;
		}

		private void Head_MouseDown(object sender, MouseEventArgs e)
		{
			SourceGrid.CellContext context = (SourceGrid.CellContext)sender;
			Header head = context.Cell as Header;
			if (head != null && context.Position.Row > 0 && EventHeadClick != null)
				EventHeadClick(head);
		}

		// 改过的值写回表；不禁用检查时调用 editFun
		private void Editor_Validated(object sender, SourceGrid.CellContextEventArgs e)
		{
			SourceGrid.Position p = e.CellContext.Position;
			dt.Rows[p.Row - 1][p.Column - 1] = e.CellContext.Cell.Value ?? "";
			if (!禁用检查 && editFun != null)
				editFun();
		}
	}
}
