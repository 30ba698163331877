// Stand-in for SourceGrid (DevAge's grid library, an outside library that can't be had here): the grid control.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SourceGrid.Cells;
using ColumnHeader = SourceGrid.Cells.ColumnHeader;

namespace SourceGrid
{
    /// <summary>A control with its own scroll bars; fixed rows and columns stay in place while the rest scrolls.</summary>
    public abstract class CustomScrollControl : Control
    {
        internal readonly HScrollBar HScroll = new HScrollBar { Visible = false };
        internal readonly VScrollBar VScroll = new VScrollBar { Visible = false };
        BorderStyle borderStyle;

        protected CustomScrollControl()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                     | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            HScroll.Dock = DockStyle.Bottom;
            VScroll.Dock = DockStyle.Right;
            HScroll.ValueChanged += (s, e) => ScrollMoved();
            VScroll.ValueChanged += (s, e) => ScrollMoved();
            Controls.Add(VScroll);
            Controls.Add(HScroll);
        }

        public BorderStyle BorderStyle { get => borderStyle; set { borderStyle = value; Invalidate(); } }

        /// <summary>The size of all cells, and of the fixed ones, in pixels.</summary>
        internal abstract Size ContentSize { get; }
        internal abstract Size FixedSize { get; }
        /// <summary>The top of a scrollable line (0 = the first row after the fixed ones), from the first scrollable row.</summary>
        internal abstract int LineTop(int line);
        internal virtual void ScrollMoved() => Invalidate();

        internal Rectangle CellArea
        {
            get
            {
                int b = borderStyle == BorderStyle.None ? 0 : 1;
                return new Rectangle(b, b, ClientSize.Width - 2 * b - (VScroll.Visible ? VScroll.Width : 0),
                                     ClientSize.Height - 2 * b - (HScroll.Visible ? HScroll.Height : 0));
            }
        }

        public void RecalcCustomScrollBars()
        {
            Size content = ContentSize, fix = FixedSize;
            for (int pass = 0; pass < 2; pass++)
            {
                Rectangle area = CellArea;
                VScroll.Visible = content.Height > area.Height;
                HScroll.Visible = content.Width > area.Width;
            }
            Set(VScroll, content.Height - fix.Height, CellArea.Height - fix.Height);
            Set(HScroll, content.Width - fix.Width, CellArea.Width - fix.Width);
            Invalidate();
        }

        static void Set(ScrollBar bar, int content, int view)
        {
            view = Math.Max(1, view);
            bar.Maximum = Math.Max(0, content - 1);
            bar.LargeChange = view;
            bar.SmallChange = 20;
            int max = Math.Max(0, content - view);
            if (bar.Value > max) bar.Value = max;
            if (!bar.Visible && bar.Value != 0) bar.Value = 0;
        }

        /// <summary>Scrolls so that the scrollable line stands first under the fixed rows.</summary>
        public void CustomScrollPageToLine(int line)
        {
            RecalcCustomScrollBars();
            if (!VScroll.Visible) return;
            int max = Math.Max(0, VScroll.Maximum - VScroll.LargeChange + 1);
            VScroll.Value = Math.Max(0, Math.Min(max, LineTop(line)));
        }

        protected override void OnResize(EventArgs e) { base.OnResize(e); RecalcCustomScrollBars(); }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!VScroll.Visible) return;
            int max = Math.Max(0, VScroll.Maximum - VScroll.LargeChange + 1);
            VScroll.Value = Math.Max(0, Math.Min(max, VScroll.Value - e.Delta / 120 * 3 * VScroll.SmallChange));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (borderStyle != BorderStyle.None)
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }
    }

    /// <summary>Draws the cells, follows the mouse and the keys, opens editors and sorts; the cells live in Grid.</summary>
    public abstract class GridVirtual : CustomScrollControl
    {
        internal readonly List<GridRow> RowList = new List<GridRow>();
        internal readonly List<GridColumn> ColumnList = new List<GridColumn>();
        readonly Selection.GridSelection selection;
        readonly ToolTip toolTip = new ToolTip();
        int fixedRows, fixedColumns;
        int[] rowTops = new int[1], columnLefts = new int[1];
        bool layoutDirty = true;
        string shownTip;
        Cell editCell;
        Position editPosition;
        Cells.Editors.EditorBase editor;
        int sortColumn = -1;
        bool sortAscending;

        protected GridVirtual() { selection = new Selection.GridSelection(this); }

        public Selection.IGridSelection Selection => selection;
        public GridSelectionMode SelectionMode { get; set; } = GridSelectionMode.Cell;
        public int FixedRows { get => fixedRows; set { fixedRows = value; LayoutChanged(); } }
        public int FixedColumns { get => fixedColumns; set { fixedColumns = value; LayoutChanged(); } }
        public bool EnableSort { get; set; }
        public CellOptimizeMode OptimizeMode { get; set; }
        /// <summary>The grid's own tip; a cell's ToolTipText shows over that cell.</summary>
        public string ToolTipText { get; set; }

        internal int RowCount => RowList.Count;
        internal int ColumnCount => ColumnList.Count;
        internal ICell GetCell(int row, int column) => RowList[row].Cells[column];

        internal void LayoutChanged()
        {
            layoutDirty = true;
            if (IsHandleCreated || Parent != null) RecalcCustomScrollBars(); else Invalidate();
        }

        void Measure()
        {
            if (!layoutDirty) return;
            rowTops = new int[RowList.Count + 1];
            for (int r = 0; r < RowList.Count; r++) rowTops[r + 1] = rowTops[r] + (RowList[r].Visible ? RowList[r].Height : 0);
            columnLefts = new int[ColumnList.Count + 1];
            for (int c = 0; c < ColumnList.Count; c++) columnLefts[c + 1] = columnLefts[c] + (ColumnList[c].Visible ? ColumnList[c].Width : 0);
            layoutDirty = false;
        }

        internal override Size ContentSize { get { Measure(); return new Size(columnLefts[ColumnList.Count], rowTops[RowList.Count]); } }
        internal override Size FixedSize
        {
            get { Measure(); return new Size(columnLefts[Math.Min(fixedColumns, ColumnList.Count)], rowTops[Math.Min(fixedRows, RowList.Count)]); }
        }
        internal override int LineTop(int line)
        {
            Measure();
            int first = Math.Min(fixedRows, RowList.Count), row = Math.Max(first, Math.Min(line + fixedRows, RowList.Count));
            return rowTops[row] - rowTops[first];
        }

        internal override void ScrollMoved() { EndEdit(true); base.ScrollMoved(); }

        /// <summary>Where a cell stands on the control (fixed cells do not scroll).</summary>
        Rectangle CellRectangle(int row, int column)
        {
            Measure();
            Rectangle area = CellArea;
            int x = area.X + columnLefts[column] - (column < fixedColumns ? 0 : HScroll.Value);
            int y = area.Y + rowTops[row] - (row < fixedRows ? 0 : VScroll.Value);
            return new Rectangle(x, y, columnLefts[column + 1] - columnLefts[column], rowTops[row + 1] - rowTops[row]);
        }

        public Position PositionAtPoint(Point p)
        {
            Measure();
            Rectangle area = CellArea;
            if (!area.Contains(p)) return Position.Empty;
            int row = Find(rowTops, p.Y - area.Y, fixedRows, VScroll.Value), column = Find(columnLefts, p.X - area.X, fixedColumns, HScroll.Value);
            return row < 0 || column < 0 ? Position.Empty : new Position(row, column);
        }

        static int Find(int[] starts, int at, int fixedCount, int offset)
        {
            int n = starts.Length - 1, fix = Math.Min(fixedCount, n);
            if (at >= starts[fix]) at += offset;
            for (int i = at < starts[fix] ? 0 : fix; i < n; i++)
                if (at >= starts[i] && at < starts[i + 1]) return i;
            return -1;
        }

        /// <summary>Scrolls until the cell shows.</summary>
        internal void ShowCell(Position p)
        {
            if (p.Row < fixedRows || p.Row >= RowList.Count) return;
            Rectangle cell = CellRectangle(p.Row, Math.Max(0, Math.Min(p.Column, ColumnList.Count - 1))), area = CellArea;
            int top = area.Y + FixedSize.Height;
            if (cell.Top < top) CustomScrollPageToLine(p.Row - fixedRows);
            else if (cell.Bottom > area.Bottom && VScroll.Visible)
                VScroll.Value = Math.Min(Math.Max(0, VScroll.Maximum - VScroll.LargeChange + 1), VScroll.Value + cell.Bottom - area.Bottom);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            Measure();
            Rectangle area = CellArea;
            Size fix = FixedSize;
            // scrollable cells, then the fixed column, the fixed rows and their corner on top of them
            Paint(g, Rectangle.Intersect(area, new Rectangle(area.X + fix.Width, area.Y + fix.Height, area.Width, area.Height)), fixedRows, RowList.Count, fixedColumns, ColumnList.Count);
            Paint(g, Rectangle.Intersect(area, new Rectangle(area.X, area.Y + fix.Height, fix.Width, area.Height)), fixedRows, RowList.Count, 0, fixedColumns);
            Paint(g, Rectangle.Intersect(area, new Rectangle(area.X + fix.Width, area.Y, area.Width, fix.Height)), 0, fixedRows, fixedColumns, ColumnList.Count);
            Paint(g, Rectangle.Intersect(area, new Rectangle(area.X, area.Y, fix.Width, fix.Height)), 0, fixedRows, 0, fixedColumns);
            base.OnPaint(e);
        }

        void Paint(Graphics g, Rectangle clip, int row0, int row1, int column0, int column1)
        {
            if (clip.Width <= 0 || clip.Height <= 0) return;
            g.SetClip(clip);
            for (int r = Math.Min(row0, RowList.Count); r < Math.Min(row1, RowList.Count); r++)
            {
                if (!RowList[r].Visible) continue;
                Rectangle rowBox = CellRectangle(r, 0);
                if (rowBox.Bottom < clip.Top) continue;
                if (rowBox.Top > clip.Bottom) break;
                for (int c = Math.Min(column0, ColumnList.Count); c < Math.Min(column1, ColumnList.Count); c++)
                    if (ColumnList[c].Visible) PaintCell(g, r, c, CellRectangle(r, c));
            }
            g.ResetClip();
        }

        void PaintCell(Graphics g, int row, int column, Rectangle box)
        {
            ICell cell = GetCell(row, column);
            bool isFixed = row < fixedRows || column < fixedColumns;
            Cells.Views.IView view = cell?.View ?? (isFixed ? Cells.Views.Cell.HeaderDefault : Cells.Views.Cell.Default);
            Color back = view.BackColor;
            var p = new Position(row, column);
            if (selection.Contains(p) && !isFixed)
                back = Color.FromArgb((back.R + 2 * SystemColors.Highlight.R) / 3, (back.G + 2 * SystemColors.Highlight.G) / 3, (back.B + 2 * SystemColors.Highlight.B) / 3);
            using (var brush = new SolidBrush(back)) g.FillRectangle(brush, box);
            string text = (cell as Cell)?.DisplayText ?? cell?.Value?.ToString() ?? "";
            if (column == sortColumn && row < fixedRows && cell is ColumnHeader) text += sortAscending ? " ▲" : " ▼";
            TextRenderer.DrawText(g, text, view.Font ?? Font, Rectangle.Inflate(box, -3, 0), view.ForeColor,
                (isFixed ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left) | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
            using (var pen = new Pen(isFixed ? SystemColors.ControlDark : Color.Gainsboro))
            {
                g.DrawLine(pen, box.Right - 1, box.Top, box.Right - 1, box.Bottom - 1);
                g.DrawLine(pen, box.Left, box.Bottom - 1, box.Right - 1, box.Bottom - 1);
            }
            if (p == selection.ActivePosition && Focused)
                using (var pen = new Pen(SystemColors.Highlight, 2)) g.DrawRectangle(pen, box.X + 1, box.Y + 1, box.Width - 3, box.Height - 3);
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            EndEdit(true);
            if (!Focused) Focus();
            Position p = PositionAtPoint(e.Location);
            if (p != Position.Empty)
            {
                ICell cell = GetCell(p.Row, p.Column);
                bool fixedRow = p.Row < fixedRows, fixedColumn = p.Column < fixedColumns;
                bool add = (ModifierKeys & Keys.Control) != 0 && selection.EnableMultiSelection;
                if (fixedRow && !fixedColumn)
                {
                    if (e.Button == MouseButtons.Left && EnableSort && cell is ColumnHeader) Sort(p.Column);
                    else if (SelectionMode == GridSelectionMode.Column) Select(p, add, false);
                }
                else if (fixedColumn && !fixedRow) Select(new Position(p.Row, fixedColumns < ColumnList.Count ? fixedColumns : p.Column), add, true);
                else if (!fixedRow && !(e.Button == MouseButtons.Right && selection.Contains(p)))
                {
                    if ((ModifierKeys & Keys.Shift) != 0 && selection.EnableMultiSelection && selection.ActivePosition != Position.Empty)
                    {
                        Range from = selection.Expand(selection.ActivePosition), to = selection.Expand(p);
                        selection.SelectRange(new Range(Math.Min(from.Start.Row, to.Start.Row), Math.Min(from.Start.Column, to.Start.Column),
                                                        Math.Max(from.End.Row, to.End.Row), Math.Max(from.End.Column, to.End.Column)), true);
                    }
                    else Select(p, add, false);
                }
                if (cell is Cells.Virtual.CellVirtual v)
                    foreach (var controller in v.Controller.List.ToList()) controller.OnMouseDown(new CellContext(p, cell), e);
            }
            base.OnMouseDown(e);
        }

        void Select(Position p, bool add, bool wholeRow)
        {
            if (!add) selection.ResetSelection(true);
            if (wholeRow) { selection.SelectCell(p, true); selection.SelectRow(p.Row, true); }
            else selection.SelectCell(p, true);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Position p = PositionAtPoint(e.Location);
            string tip = p == Position.Empty ? ToolTipText : GetCell(p.Row, p.Column)?.ToolTipText ?? ToolTipText;
            if (tip != shownTip) { shownTip = tip; toolTip.SetToolTip(this, tip ?? ""); }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            Position p = PositionAtPoint(PointToClient(MousePosition));
            if (p != Position.Empty) BeginEdit(p);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: return true;
                default: return base.IsInputKey(keyData);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || e.Modifiers != Keys.None) return;
            switch (e.KeyCode)
            {
                case Keys.Up: selection.MoveActiveCell(-1, 0); break;
                case Keys.Down: selection.MoveActiveCell(1, 0); break;
                case Keys.Left: selection.MoveActiveCell(0, -1); break;
                case Keys.Right: selection.MoveActiveCell(0, 1); break;
                case Keys.F2: if (selection.ActivePosition != Position.Empty) BeginEdit(selection.ActivePosition); break;
                default: return;
            }
            e.Handled = true;
        }

        /// <summary>Lays the cell's editor over it, with the cell's value as text.</summary>
        internal void BeginEdit(Position p)
        {
            EndEdit(true);
            if (p.Row < fixedRows || p.Column < fixedColumns || !(GetCell(p.Row, p.Column) is Cell cell) || cell.Editor == null) return;
            ShowCell(p);
            editCell = cell; editPosition = p; editor = cell.Editor;
            Control control = editor.EditControl;
            control.Text = cell.DisplayText;
            control.Font = cell.View?.Font ?? Font;
            control.Bounds = CellRectangle(p.Row, p.Column);
            control.KeyDown += EditKeyDown;
            control.Leave += EditLeave;
            Controls.Add(control);
            control.BringToFront();
            control.Visible = true;
            control.Focus();
        }

        void EditKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) { e.Handled = e.SuppressKeyPress = true; EndEdit(true); }
            else if (e.KeyCode == Keys.Escape) { e.Handled = e.SuppressKeyPress = true; EndEdit(false); }
        }

        void EditLeave(object sender, EventArgs e) => EndEdit(true);

        /// <summary>Closes an open editor; on commit the converted text becomes the value and the editor's Validated follows.</summary>
        internal void EndEdit(bool commit)
        {
            if (editor == null) return;
            Cell cell = editCell;
            Position p = editPosition;
            Cells.Editors.EditorBase ed = editor;
            editor = null; editCell = null;
            Control control = ed.EditControl;
            control.KeyDown -= EditKeyDown;
            control.Leave -= EditLeave;
            bool refocus = control.Focused;
            Controls.Remove(control);
            if (refocus) Focus();
            if (commit && ed.TryGetValue(out object value))
            {
                cell.Value = value;
                ed.OnValidated(new CellContextEventArgs(new CellContext(p, cell)));
            }
            Invalidate();
        }

        /// <summary>Sorts the rows under the fixed ones by a column, the other way at each click on its header.</summary>
        void Sort(int column)
        {
            sortAscending = column != sortColumn || !sortAscending;
            sortColumn = column;
            IComparer comparer = (GetCell(0, column) as ColumnHeader)?.SortComparer ?? new CellComparer();
            var body = RowList.Skip(fixedRows).ToList();
            var sorted = (sortAscending ? body.OrderBy(r => r.Cells[column], new Wrap(comparer)) : body.OrderByDescending(r => r.Cells[column], new Wrap(comparer))).ToList();
            RowList.RemoveRange(fixedRows, body.Count);
            RowList.AddRange(sorted);
            for (int i = 0; i < RowList.Count; i++) RowList[i].Index = i;
            selection.Forget();
            LayoutChanged();
        }

        sealed class Wrap : IComparer<ICell>
        {
            readonly IComparer inner;
            public Wrap(IComparer inner) { this.inner = inner; }
            public int Compare(ICell a, ICell b) => a == null ? (b == null ? 0 : -1) : b == null ? 1 : inner.Compare(a, b);
        }

        sealed class CellComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                object a = ((ICell)x).Value, b = ((ICell)y).Value;
                if (a is IComparable ca && b != null && a.GetType() == b.GetType()) return ca.CompareTo(b);
                return string.Compare(a?.ToString(), b?.ToString(), StringComparison.CurrentCulture);
            }
        }

        /// <summary>Fits the columns' widths and rows' heights to the text of the cells in the range.</summary>
        public void AutoSizeCells(Range range)
        {
            int lastRow = Math.Min(range.End.Row, RowList.Count - 1), lastColumn = Math.Min(range.End.Column, ColumnList.Count - 1);
            using (Graphics g = CreateGraphics())
            {
                var widths = new Dictionary<int, int>();
                for (int r = Math.Max(0, range.Start.Row); r <= lastRow; r++)
                {
                    int height = 0;
                    for (int c = Math.Max(0, range.Start.Column); c <= lastColumn; c++)
                    {
                        ICell cell = GetCell(r, c);
                        string text = (cell as Cell)?.DisplayText ?? "";
                        Size size = TextRenderer.MeasureText(g, text == "" ? " " : text, cell?.View?.Font ?? Font, Size.Empty, TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
                        int extra = cell is ColumnHeader ? 20 : 8;
                        widths[c] = Math.Max(widths.TryGetValue(c, out int w) ? w : 0, size.Width + extra);
                        height = Math.Max(height, size.Height + 6);
                    }
                    if (height > 0) RowList[r].Height = height;
                }
                foreach (var kv in widths) ColumnList[kv.Key].Width = kv.Value;
            }
        }

        public void AutoSizeCells() => AutoSizeCells(new Range(0, 0, RowList.Count - 1, ColumnList.Count - 1));
    }

    /// <summary>The grid of cells: Redim sets its size, the indexer puts and reads the cells.</summary>
    public class Grid : GridVirtual
    {
        public Grid()
        {
            Rows = new GridRows(RowList);
            Columns = new ColumnInfoCollection(ColumnList);
        }

        public GridRows Rows { get; }
        public ColumnInfoCollection Columns { get; }
        public int RowsCount => RowList.Count;
        public int ColumnsCount => ColumnList.Count;

        /// <summary>Sets the number of rows and columns; cells inside the new size stay.</summary>
        public void Redim(int rows, int columns)
        {
            EndEdit(false);
            while (ColumnList.Count > columns) ColumnList.RemoveAt(ColumnList.Count - 1);
            while (ColumnList.Count < columns) ColumnList.Add(new GridColumn { Grid = this, Index = ColumnList.Count });
            while (RowList.Count > rows) RowList.RemoveAt(RowList.Count - 1);
            foreach (GridRow row in RowList)
                if (row.Cells.Length != columns) { var cells = row.Cells; Array.Resize(ref cells, columns); row.Cells = cells; }
            while (RowList.Count < rows) RowList.Add(new GridRow { Grid = this, Index = RowList.Count, Cells = new ICell[columns] });
            Selection.ResetSelection(false);
            LayoutChanged();
        }

        public ICell this[int row, int column]
        {
            get => RowList[row].Cells[column];
            set
            {
                RowList[row].Cells[column] = value;
                if (value is Cell cell) { cell.Grid = this; cell.Row = RowList[row]; cell.Column = ColumnList[column]; }
                Invalidate();
            }
        }

        public ICell this[Position position] => this[position.Row, position.Column];
    }
}
