// Stand-in for SourceGrid (DevAge's grid library, an outside library that can't be had here): the grid's selection.
using System.Collections.Generic;
using System.Linq;

namespace SourceGrid.Selection
{
    public interface IGridSelection
    {
        Position ActivePosition { get; }
        bool EnableMultiSelection { get; set; }
        event RangeRegionChangedEventHandler SelectionChanged;
        RangeRegion GetSelectionRegion();
        bool IsSelectedRow(int row);
        bool MoveActiveCell(int rowShift, int columnShift);
        void ResetSelection(bool keepActivePosition);
        void SelectCell(Position position, bool select);
        void SelectRange(Range range, bool select);
        void SelectRow(int row, bool select);
    }

    /// <summary>The selected cells, kept one by one; the region is rebuilt from them as rectangles, top first.</summary>
    internal sealed class GridSelection : IGridSelection
    {
        readonly GridVirtual grid;
        readonly HashSet<Position> cells = new HashSet<Position>();
        readonly Dictionary<int, int> perRow = new Dictionary<int, int>();

        internal GridSelection(GridVirtual grid) { this.grid = grid; }

        public Position ActivePosition { get; private set; } = Position.Empty;
        public bool EnableMultiSelection { get; set; } = true;
        public event RangeRegionChangedEventHandler SelectionChanged;

        internal bool Contains(Position p) => cells.Contains(p);

        public bool IsSelectedRow(int row) => perRow.ContainsKey(row);

        public RangeRegion GetSelectionRegion()
        {
            var region = new RangeRegion();
            var open = new Dictionary<(int, int), (int top, int bottom)>();
            foreach (var row in cells.GroupBy(p => p.Row).OrderBy(g => g.Key))
            {
                var runs = new List<(int, int)>();
                int[] cols = row.Select(p => p.Column).OrderBy(c => c).ToArray();
                for (int i = 0; i < cols.Length; i++)
                {
                    int j = i;
                    while (j + 1 < cols.Length && cols[j + 1] == cols[j] + 1) j++;
                    runs.Add((cols[i], cols[j]));
                    i = j;
                }
                foreach (var key in open.Keys.ToList())
                    if (!runs.Contains(key) || open[key].bottom != row.Key - 1) { Close(region, key, open[key]); open.Remove(key); }
                foreach (var run in runs)
                    open[run] = open.TryGetValue(run, out var span) ? (span.top, row.Key) : (row.Key, row.Key);
            }
            foreach (var kv in open) Close(region, kv.Key, kv.Value);
            region.Sort((a, b) => a.Start.Row != b.Start.Row ? a.Start.Row.CompareTo(b.Start.Row) : a.Start.Column.CompareTo(b.Start.Column));
            return region;
        }

        static void Close(RangeRegion region, (int left, int right) cols, (int top, int bottom) rows) =>
            region.Add(new Range(rows.top, cols.left, rows.bottom, cols.right));

        public void SelectRange(Range range, bool select)
        {
            if (select && !EnableMultiSelection) Clear();
            bool changed = false;
            int lastRow = grid.RowCount - 1, lastColumn = grid.ColumnCount - 1;
            for (int r = System.Math.Max(range.Start.Row, 0); r <= System.Math.Min(range.End.Row, lastRow); r++)
                for (int c = System.Math.Max(range.Start.Column, 0); c <= System.Math.Min(range.End.Column, lastColumn); c++)
                    changed |= select ? Add(new Position(r, c)) : Remove(new Position(r, c));
            grid.Invalidate();
            if (changed) SelectionChanged?.Invoke(grid, new RangeRegionChangedEventArgs(select ? new RangeRegion { range } : new RangeRegion()));
        }

        public void SelectRow(int row, bool select) => SelectRange(new Range(row, 0, row, grid.ColumnCount - 1), select);

        /// <summary>Selects the cell, its row or its column as the grid's SelectionMode says.</summary>
        public void SelectCell(Position position, bool select)
        {
            if (select) ActivePosition = position;
            SelectRange(Expand(position), select);
        }

        internal Range Expand(Position p)
        {
            switch (grid.SelectionMode)
            {
                case GridSelectionMode.Row: return new Range(p.Row, 0, p.Row, grid.ColumnCount - 1);
                case GridSelectionMode.Column: return new Range(0, p.Column, grid.RowCount - 1, p.Column);
                default: return new Range(p);
            }
        }

        public void ResetSelection(bool keepActivePosition)
        {
            if (!keepActivePosition) ActivePosition = Position.Empty;
            bool had = cells.Count > 0;
            Clear();
            grid.Invalidate();
            if (had) SelectionChanged?.Invoke(grid, new RangeRegionChangedEventArgs(new RangeRegion()));
        }

        /// <summary>Moves the active cell by the shifts and selects it alone; false when it would leave the grid.</summary>
        public bool MoveActiveCell(int rowShift, int columnShift)
        {
            Position from = ActivePosition == Position.Empty ? new Position(grid.FixedRows, grid.FixedColumns) : ActivePosition;
            var to = new Position(from.Row + rowShift, from.Column + columnShift);
            if (to.Row < 0 || to.Column < 0 || to.Row >= grid.RowCount || to.Column >= grid.ColumnCount) return false;
            Clear();
            SelectCell(to, true);
            grid.ShowCell(to);
            return true;
        }

        /// <summary>Forgets everything without an event (the grid was redimensioned or sorted).</summary>
        internal void Forget() { Clear(); ActivePosition = Position.Empty; }

        void Clear() { cells.Clear(); perRow.Clear(); }

        bool Add(Position p)
        {
            if (!cells.Add(p)) return false;
            perRow[p.Row] = perRow.TryGetValue(p.Row, out int n) ? n + 1 : 1;
            return true;
        }

        bool Remove(Position p)
        {
            if (!cells.Remove(p)) return false;
            if (--perRow[p.Row] == 0) perRow.Remove(p.Row);
            return true;
        }
    }
}
