// Stand-in for SourceGrid (DevAge's grid library, an outside library that can't be had here): rows and columns.
using System.Collections;
using System.Collections.Generic;

namespace SourceGrid
{
    public class RowInfo
    {
        internal GridVirtual Grid;
        internal Cells.ICell[] Cells;
        int height = 20;
        bool visible = true;
        public int Index { get; internal set; }
        public object Tag { get; set; }
        public int Height { get => height; set { height = value; Grid?.LayoutChanged(); } }
        public bool Visible { get => visible; set { visible = value; Grid?.LayoutChanged(); } }
    }

    public class GridRow : RowInfo { }

    public class ColumnInfo
    {
        internal GridVirtual Grid;
        int width = 80;
        bool visible = true;
        public int Index { get; internal set; }
        public int Width { get => width; set { width = value; Grid?.LayoutChanged(); } }
        public bool Visible { get => visible; set { visible = value; Grid?.LayoutChanged(); } }
    }

    public class GridColumn : ColumnInfo { }

    public abstract class RowsBase
    {
        public abstract int Count { get; }
    }

    public class GridRows : RowsBase, IEnumerable<GridRow>
    {
        readonly List<GridRow> list;
        internal GridRows(List<GridRow> rows) { list = rows; }
        public override int Count => list.Count;
        public GridRow this[int index] => list[index];
        public IEnumerator<GridRow> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
    }

    public class ColumnInfoCollection : IEnumerable<GridColumn>
    {
        readonly List<GridColumn> list;
        internal ColumnInfoCollection(List<GridColumn> columns) { list = columns; }
        public int Count => list.Count;
        public GridColumn this[int index] => list[index];
        public IEnumerator<GridColumn> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
    }
}
