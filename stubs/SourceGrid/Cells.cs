// Stand-in for SourceGrid (DevAge's grid library, an outside library that can't be had here): cells, views, controllers.
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace SourceGrid.Cells.Views
{
    public interface IView
    {
        Color BackColor { get; set; }
        Color ForeColor { get; set; }
        Font Font { get; set; }
    }

    public class ViewBase : IView
    {
        public Color BackColor { get; set; } = SystemColors.Window;
        public Color ForeColor { get; set; } = SystemColors.WindowText;
        /// <summary>Null: the grid's font.</summary>
        public Font Font { get; set; }
    }

    public class Cell : ViewBase
    {
        internal static readonly Cell Default = new Cell();
        internal static readonly Cell HeaderDefault = new Cell { BackColor = SystemColors.Control, ForeColor = SystemColors.ControlText };
    }
}

namespace SourceGrid.Cells.Controllers
{
    /// <summary>Cell events: the sender is the cell's CellContext.</summary>
    public class CustomEvents
    {
        public event MouseEventHandler MouseDown;
        internal void OnMouseDown(CellContext sender, MouseEventArgs e) => MouseDown?.Invoke(sender, e);
    }

    public class ControllerContainer
    {
        internal readonly System.Collections.Generic.List<CustomEvents> List = new System.Collections.Generic.List<CustomEvents>();
        public void AddController(CustomEvents controller) { if (!List.Contains(controller)) List.Add(controller); }
    }
}

namespace SourceGrid.Cells.Virtual
{
    public abstract class CellVirtual
    {
        internal GridVirtual Grid;
        Views.IView view = Views.Cell.Default;
        public Views.IView View { get => view; set { view = value; Grid?.Invalidate(); } }
        public Controllers.ControllerContainer Controller { get; } = new Controllers.ControllerContainer();
    }
}

namespace SourceGrid.Cells
{
    public interface ICell
    {
        object Value { get; set; }
        object Tag { get; set; }
        string ToolTipText { get; set; }
        RowInfo Row { get; }
        Views.IView View { get; set; }
        Controllers.ControllerContainer Controller { get; }
    }

    public class Cell : Virtual.CellVirtual, ICell
    {
        object value;
        public Cell() { }
        public Cell(object value) { this.value = value; }
        public object Value { get => value; set { this.value = value; Grid?.Invalidate(); } }
        public string DisplayText => value?.ToString() ?? "";
        public object Tag { get; set; }
        public string ToolTipText { get; set; }
        public Editors.EditorBase Editor { get; set; }
        public RowInfo Row { get; internal set; }
        public ColumnInfo Column { get; internal set; }
    }

    /// <summary>A fixed cell (row numbers); drawn in the control colour, not edited.</summary>
    public class Header : Cell
    {
        public Header(object value) : base(value) { View = Views.Cell.HeaderDefault; }
    }

    /// <summary>A column caption; a click on it sorts the rows when the grid's EnableSort is on.</summary>
    public class ColumnHeader : Header
    {
        public ColumnHeader(object value) : base(value) { }
        /// <summary>Compares two cells of the column; null: by value, then by text.</summary>
        public IComparer SortComparer { get; set; }
    }
}
