/*
 * Shows a SkyTable in a SourceGrid grid in which row 0 holds column headers and column 0 holds row
 * headers, so data rows start at index 1. BindData passes the table to grid1_binddata, which
 * reorders columns, fills cells and stores each source row in its grid row's Tag. gotorow and
 * Selection_SelectionChanged both write 当前运行行号, and every current-row query reads it. Mouse
 * handlers and selection changes pass that row index and its Tag to delegates callers add through
 * the Add/Remove methods. HighlightRow arms a flash counter that this_LocationChanged counts down,
 * swapping the row between two views.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using ColumnHeader = SourceGrid.Cells.ColumnHeader;
using Printing.Table;
using RalvoDor;
using CoreUI;
using CoreSYS;

namespace PrintTableGrid
{
    /// <summary>
    /// 用 SourceGrid 表格显示 SkyTable 数据的控件
    /// </summary>
    partial class TableGridControl : UserControl
    {
        /// <summary>
        /// Set by BindData on every bind, including binds that come through SetDataSource.
        /// </summary>
        public SkyTable Table;
        /// <summary>
        /// SetDataSource compares this by reference to decide whether it must rebuild the grid.
        /// </summary>
        public 字典 DataSource;

        /// <summary>
        /// 高亮之前该行原来的样式
        /// </summary>
        SourceGrid.Cells.Views.IView row2back_grey;
        /// <summary>
        /// 高亮行的样式(红色背景)
        /// </summary>
        SourceGrid.Cells.Views.IView backcolor_white_or_color;
        /// <summary>
        /// 剩余的闪烁次数
        /// </summary>
        int f_rowCount;

        public delegate void RowEventHandler(TableGridControl grid, int row, SkyList item);

        RowEventHandler rightClick;
        RowEventHandler leftClick;
        RowEventHandler selectionChanged;
        RowEventHandler rowActivated;
        RowEventHandler headerClick;

        /// <summary>
        /// Row last reported to selectionChanged, so the same row is not reported twice in a row.
        /// </summary>
        public int LastSelectedRow;

        /// <summary>
        /// 当前运行行号
        /// </summary>
        int 当前运行行号;

        private System.ComponentModel.IContainer components;
        public SourceGrid.Grid Grid;

        /// <summary>
        /// The mouse handlers are attached after InitializeComponent because Grid is created there.
        /// </summary>
        public TableGridControl()
        {
            InitializeComponent();
            Grid.MouseDown += grid1_MouseDown;
            Grid.MouseClick += grid1_MouseClick;
            Grid.DoubleClick += grid1_DoubleClick;
        }

        /// <summary>
        /// title2display becomes the leading column order and skipfield the hidden columns. amid
        /// names the field shown in the row-header column; an empty amid hides that column.
        /// </summary>
        public void BindData(SkyTable skyTable, List<string> skipfield = null, string amid = "序号", List<string> title2display = null, int selrow = 1)
        {
            this.Table = skyTable;

            grid1_binddata(Grid, skyTable, title2display, skipfield, amid);

            // -1 means the last data row: with 10 data rows the grid has 11 rows, so selrow
            // becomes 10.
            if (selrow == -1)
            {
                selrow = Grid.Rows.Count - 1;
            }

            SetCurrentRow(selrow);
            Grid.Selection.SelectionChanged += Selection_SelectionChanged;
            // Registers this_LocationChanged as a callback with ConMove.m.AddCon; each invocation
            // advances a flash started by HighlightRow.
            ConMove.m.AddCon(this, this_LocationChanged);
        }

        /// <summary>
        /// Passing the same dictionary object again only reselects selrow. A different one is
        /// converted through GetTable and rebound with no row-header column, and row 1 is then
        /// selected.
        /// </summary>
        public void SetDataSource(字典 dict, int selrow = 1)
        {
            if (DataSource == dict)
            {
                SetCurrentRow(selrow);
                return;
            }

            DataSource = dict;
            var skt = SkyTable.ForDataTable(dict.GetTable());
            BindData(skt, null, "", null, 1);
        }

        private void grid1_MouseDown(object sender, MouseEventArgs e)
        {
            // Selecting the row under the cursor on mouse-down, without scrolling, makes a
            // following click or context action apply to that row; row 0, the header row, is
            // ignored.
            Position p = Grid.PositionAtPoint(new Point(e.X, e.Y));
            int selrow = p.Row;

            if (selrow > 0 && (!Grid.Selection.IsSelectedRow(selrow)))
                gotorow(selrow, false);
        }

        /// <summary>
        /// 按字段表生成列标题
        /// </summary>
        public void BuildColumns(字段表 fields)
        {
            // Rebuilds the grid as a single header row with one column per field, titled by 显示名称;
            // no row-header column or data rows are added, and FixedColumns = 1 freezes the first
            // field's column.
            Grid.BorderStyle = BorderStyle.FixedSingle;
            Grid.Redim(0, 0);
            Grid.Redim(1, fields.dats.Count);
            Grid.FixedRows = 1;
            Grid.FixedColumns = 1;
            Grid.SelectionMode = GridSelectionMode.Row;
            Grid.Font = new System.Drawing.Font(StringTable.StringTable.GetStringByToken(1556), 9F);

            var controller = new CustomEvents();

            for (int c = 0; c < fields.dats.Count; c++)
            {
                Grid[0, c] = new ColumnHeader(fields.dats[c].显示名称);
                Grid[0, c].Controller.AddController(controller);
            }

            Grid.AutoSizeCells();
        }

        /// <summary>
        /// 把某行所有单元格设为指定样式
        /// </summary>
        public void ApplyRowView(int row, SourceGrid.Cells.Views.IView view)
        {
            for (int c = 0; c < Grid.ColumnsCount; c++)
            {
                Grid[row, c].View = view;
            }
        }

        /// <summary>
        /// 选中某行并让它闪烁几次
        /// </summary>
        public void HighlightRow(int row)
        {
            // Restores the saved view on the row currently selected before the new row's view is
            // captured, so at most one row is left recoloured.
            if (CurrentRow() > 0 && row2back_grey != null)
            {
                ApplyRowView(CurrentRow(), row2back_grey);
            }

            row2back_grey = Grid[row, 0].View;

            if (backcolor_white_or_color == null)
            {
                backcolor_white_or_color = new SourceGrid.Cells.Views.Cell();
                backcolor_white_or_color.BackColor = Color.Red;
            }

            // If row is not below Grid.Rows.Count, gotorow ignores it and the flash applies to
            // whichever row is already current.
            SetCurrentRow(row);
            f_rowCount = 5;
        }

        private void grid1_MouseClick(object sender, MouseEventArgs e)
        {
            Position p = Grid.PositionAtPoint(new Point(e.X, e.Y));
            int selrow = p.Row;

            // Row 0 is the header row; non-positive rows raise no events.
            if (selrow <= 0)
                return;

            gotorow(selrow, false);

            // Right-click goes to rightClick; every other button goes to leftClick. Both receive
            // the row just selected.
            if (e.Button == MouseButtons.Right)
            {
                if (rightClick != null)
                    rightClick(this, CurrentRow(), GetCurrentItem());
            }
            else
            {
                if (leftClick != null)
                    leftClick(this, CurrentRow(), GetCurrentItem());
            }
        }

        private void grid1_DoubleClick(object sender, EventArgs e)
        {
            // Acts on the current row, not the point double-clicked; only rows whose Tag is a
            // SkyList raise rowActivated.
            if (CurrentRow() < 0 || CurrentRow() >= Grid.RowsCount)
                return;

            SkyList dr = Grid.Rows[CurrentRow()].Tag as SkyList;

            if (dr != null && rowActivated != null)
                rowActivated(this, CurrentRow(), dr);
        }

        #region 事件

        /// <summary>
        /// Each Add/Remove pair combines or removes a delegate on one private multicast field;
        /// raising code checks for null, so having no handlers is allowed.
        /// </summary>
        public void AddRightClickHandler(RowEventHandler handler)
        {
            rightClick += handler;
        }

        public void RemoveRightClickHandler(RowEventHandler handler)
        {
            rightClick -= handler;
        }

        public void AddLeftClickHandler(RowEventHandler handler)
        {
            leftClick += handler;
        }

        public void RemoveLeftClickHandler(RowEventHandler handler)
        {
            leftClick -= handler;
        }

        public void AddSelectionChangedHandler(RowEventHandler handler)
        {
            selectionChanged += handler;
        }

        public void RemoveSelectionChangedHandler(RowEventHandler handler)
        {
            selectionChanged -= handler;
        }

        public void AddRowActivatedHandler(RowEventHandler handler)
        {
            rowActivated += handler;
        }

        public void RemoveRowActivatedHandler(RowEventHandler handler)
        {
            rowActivated -= handler;
        }

        public void AddHeaderClickHandler(RowEventHandler handler)
        {
            headerClick += handler;
        }

        public void RemoveHeaderClickHandler(RowEventHandler handler)
        {
            headerClick -= handler;
        }

        #endregion

        /// <summary>
        /// 填充表格; show_fieldnames 中的字段排在前面, hide_titles 中的列隐藏
        /// </summary>
        private void grid1_binddata(SourceGrid.Grid maingrid, SkyTable skyTable, List<string> show_fieldnames = null, List<string> hide_titles = null, string pretitle = "")
        {
            if (show_fieldnames == null)
            {
                show_fieldnames = new List<string>();
            }

            // Duplicates are removed so that a requested field is not placed twice at the front.
            show_fieldnames = LinqExp.Distinct(show_fieldnames, t => t).ToList();

            maingrid.BorderStyle = BorderStyle.FixedSingle;
            maingrid.Redim(0, 0);
            maingrid.Redim(skyTable.Rows.Count + 1, skyTable.Fields.dats.Count + 1);
            maingrid.FixedRows = 1;
            maingrid.FixedColumns = 1;
            maingrid.SelectionMode = GridSelectionMode.Row;
            maingrid.Font = new System.Drawing.Font(StringTable.StringTable.GetStringByToken(1556), 9F);

            var controller2 = new CustomEvents();

            maingrid[0, 0] = new ColumnHeader(StringTable.StringTable.GetStringByToken(24282));
            if (pretitle == "")
            {
                maingrid.Columns[0].Visible = false;
            }
            else
            {
                maingrid[0, 0].Value = pretitle;
            }

            // set column header
            List<int> order = new List<int>();

            // Requested fields come first in request order, then the rest in table order: fields
            // [A,B,C] with request [C,A] give order [2,0,1]. Requested names not in the table are
            // skipped.
            for (int i3 = 0; i3 < show_fieldnames.Count; i3++)
                for (int i4 = 0; i4 < skyTable.Fields.Count; i4++)
                    if (show_fieldnames[i3] == skyTable.Fields.dats[i4])
                    {
                        order.Add(i4);
                    }

            for (int i = 0; i < skyTable.Fields.Count; i++)
            {
                if (order.Count(t => t == i) == 0)
                {
                    order.Add(i);
                }
            }

            //----------复制数据
            for (int c = 0; c < skyTable.Fields.Count; c++)
            {
                // Grid column c+1 shows source field order[c], and the cells below use the same
                // mapping.
                maingrid[0, c + 1] = new ColumnHeader(skyTable.Fields.dats[order[c]]);
                maingrid[0, c + 1].Controller.AddController(controller2);
            }

            var controller = new CustomEvents();
            controller.MouseDown += controller_MouseDown;

            for (int r = 0; r < skyTable.Rows.Count; r++)
            {
                // When pretitle equals the default header text, rows are numbered from 1;
                // otherwise each row header shows that row's pretitle field.
                if (pretitle == StringTable.StringTable.GetStringByToken(24282))
                {
                    maingrid[r + 1, 0] = new Header(r + 1);
                }
                else
                {
                    maingrid[r + 1, 0] = new Header(skyTable.Rows[r][pretitle]);
                }

                // The source row is kept in the Tag; GetCurrentItem, the click handlers and the
                // selection events all read it from here.
                maingrid.Rows[r + 1].Tag = skyTable.Rows[r];
                maingrid[r + 1, 0].Controller.AddController(controller);
                for (int c = 0; c < skyTable.Fields.Count; c++)
                {
                    Cell cel = new Cell(skyTable.Rows[r][order[c]]);
                    maingrid[r + 1, c + 1] = cel;
                }
            }

            for (int v = 1; v < maingrid.Columns.Count; v++)
            {
                string title = maingrid[0, v].Value.ToString();
                // The field shown in the row-header column is hidden from the body so it does not
                // appear twice.
                if (title == pretitle)
                {
                    maingrid.Columns[v].Visible = false;
                }
                if (hide_titles != null && hide_titles.Count(t => t == title) != 0)
                {
                    maingrid.Columns[v].Visible = false;
                }
            }

            // 只按前100行计算单元格尺寸
            int lastRow = maingrid.Rows.Count - 1;
            // Limits auto-sizing to rows 0..100: with 500 data rows, only the header and the first
            // 100 data rows are measured.
            if (lastRow > 100)
            {
                lastRow = 100;
            }

            var reg = new SourceGrid.Range(0, 0, lastRow, maingrid.Columns.Count - 1);
            maingrid.AutoSizeCells(reg);
            maingrid.RecalcCustomScrollBars();
        }

        void controller_MouseDown(object sender, MouseEventArgs e)
        {
            Header cc = ((CellContext)sender).Cell as Header;

            if (e.Button == MouseButtons.Left && headerClick != null)
            {
                // Reads the header's text as a grid row index, which matches the row when headers
                // carry the 1-based row numbers.
                int number1 = int.Parse(cc.Value.ToString());
                headerClick(this, number1, Grid.Rows[number1].Tag as SkyList);
            }
        }

        private void Selection_SelectionChanged(object sender, RangeRegionChangedEventArgs e)
        {
            if (e.AddedRange != null && e.AddedRange.Count != 0)
            {
                SourceGrid.Range add = e.AddedRange[0];
                int pos = add.Start.Row;

                // A range starting on the header row leaves the current row unchanged.
                if (pos == 0)
                    return;

                // If the range starts on the current row, its end row is taken: current row 3 with
                // an added range of rows 3..5 gives 5.
                if (pos != 当前运行行号)
                    当前运行行号 = pos;
                else
                    当前运行行号 = e.AddedRange[0].End.Row;
            }

            if (CurrentRow() == LastSelectedRow)
                return;

            // An out-of-range current row raises nothing and leaves LastSelectedRow unchanged.
            if (CurrentRow() < 0 || CurrentRow() >= Grid.Rows.Count)
                return;

            SkyList dr = Grid.Rows[CurrentRow()].Tag as SkyList;

            if (selectionChanged != null)
                selectionChanged(this, CurrentRow(), dr);

            LastSelectedRow = CurrentRow();
        }

        #region 选中的行

        /// <summary>
        /// 当前行号
        /// </summary>
        public int CurrentRow()
        {
            return 当前运行行号;
        }

        public void SetCurrentRow(int row)
        {
            gotorow(row, true);
        }

        /// <summary>
        /// 选中某行
        /// </summary>
        /// <param name="pos"> 行号</param>
        /// <param name="scroll"> 是否滚动到该行</param>
        private void gotorow(int pos, bool scroll = true)
        {
            // Rows past the end are ignored and the current row stays the same.
            if (pos >= Grid.Rows.Count)
                return;

            // Clearing first keeps the selection to a single row.
            Grid.Selection.ResetSelection(false);
            Grid.Selection.SelectRow(pos, true);

            if (scroll)
            {
                // The grid is scrolled to pos - 1, not pos.
                Grid.CustomScrollPageToLine(pos - 1);
            }

            // Set last, so handlers fired by the selection calls above may still see the previous
            // row.
            当前运行行号 = pos;
        }

        /// <summary>
        /// 当前行绑定的数据行
        /// </summary>
        public SkyList GetCurrentItem()
        {
            // Returns null when the current row is out of range or its Tag is not a SkyList.
            if (GetCurrentGridRow() == null)
                return null;

            return GetCurrentGridRow().Tag as SkyList;
        }

        public GridRow GetCurrentGridRow()
        {
            return FindCurrentGridRow();
        }

        GridRow FindCurrentGridRow()
        {
            // Row 0, the header row, is in range here, so this can return the header row.
            if (CurrentRow() >= 0 && CurrentRow() < Grid.RowsCount)
            {
                return Grid.Rows[CurrentRow()];
            }
            return null;
        }

        #endregion

        /// <summary>
        /// 高亮行的闪烁
        /// </summary>
        private void this_LocationChanged()
        {
            // Starting from 5, calls apply the red view at 5, 3 and 1 and the saved view at 4 and
            // 2, then stop at 0, leaving the row red.
            if (f_rowCount == 0)
                return;

            if (f_rowCount % 2 != 1)
            {
                ApplyRowView(CurrentRow(), row2back_grey);
            }
            else
            {
                ApplyRowView(CurrentRow(), backcolor_white_or_color);
            }

            f_rowCount--;
            Grid.Refresh();
        }

        /// <summary>
        /// Disposes the designer container when it exists, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets SelectionMode to Cell; BindData and BuildColumns change it to Row.
        /// </summary>
        private void InitializeComponent()
        {
            this.Grid = new SourceGrid.Grid();
            this.SuspendLayout();
            // 
            // Grid
            // 
            this.Grid.BackColor = Color.FromArgb(250, 250, 250);
            this.Grid.Dock = DockStyle.Fill;
            this.Grid.EnableSort = true;
            this.Grid.Location = new Point(0, 0);
            this.Grid.Name = StringTable.StringTable.GetStringByToken(1760);
            this.Grid.OptimizeMode = CellOptimizeMode.ForRows;
            this.Grid.SelectionMode = GridSelectionMode.Cell;
            this.Grid.Size = new Size(278, 194);
            this.Grid.TabIndex = 1;
            this.Grid.TabStop = true;
            this.Grid.ToolTipText = "";
            // 
            // TableGridControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Grid);
            this.Name = StringTable.StringTable.GetStringByToken(25132);
            this.Size = new Size(278, 194);
            this.ResumeLayout(false);
        }
    }
}
