// Stand-in for SourceGrid (DevAge's grid library, an outside library that can't be had here): positions, ranges, events.
using System;
using System.Collections.Generic;

namespace SourceGrid
{
    public enum GridSelectionMode { Cell, Row, Column }

    /// <summary>Kept for the callers; every mode draws the same.</summary>
    public enum CellOptimizeMode { ForRows }

    /// <summary>When an editor opens (F2 opens it too).</summary>
    public enum EditableMode { DoubleClick }

    public struct Position
    {
        internal static readonly Position Empty = new Position(-1, -1);
        public int Row { get; }
        public int Column { get; }
        public Position(int row, int column) { Row = row; Column = column; }
        public static bool operator ==(Position a, Position b) => a.Row == b.Row && a.Column == b.Column;
        public static bool operator !=(Position a, Position b) => !(a == b);
        public override bool Equals(object o) => o is Position p && p == this;
        public override int GetHashCode() => Row * 397 ^ Column;
    }

    /// <summary>A rectangle of cells, Start the top-left one, End the bottom-right one.</summary>
    public struct Range
    {
        public Position Start { get; }
        public Position End { get; }
        public Range(int startRow, int startColumn, int endRow, int endColumn)
        {
            Start = new Position(Math.Min(startRow, endRow), Math.Min(startColumn, endColumn));
            End = new Position(Math.Max(startRow, endRow), Math.Max(startColumn, endColumn));
        }
        public Range(Position cell) : this(cell.Row, cell.Column, cell.Row, cell.Column) { }

        public PositionCollection GetCellsPositions()
        {
            var list = new PositionCollection();
            for (int r = Start.Row; r <= End.Row; r++)
                for (int c = Start.Column; c <= End.Column; c++)
                    list.Add(new Position(r, c));
            return list;
        }
    }

    public class PositionCollection : List<Position> { }

    public class RangeRegion : List<Range>
    {
        public int GetRangesCount() => Count;
    }

    public class RangeRegionChangedEventArgs : EventArgs
    {
        public RangeRegion AddedRange { get; }
        internal RangeRegionChangedEventArgs(RangeRegion added) { AddedRange = added; }
    }

    public delegate void RangeRegionChangedEventHandler(object sender, RangeRegionChangedEventArgs e);

    /// <summary>A cell with its place in the grid: the sender of controller events.</summary>
    public struct CellContext
    {
        public Position Position { get; }
        public Cells.ICell Cell { get; }
        internal CellContext(Position position, Cells.ICell cell) { Position = position; Cell = cell; }
    }

    public class CellContextEventArgs : EventArgs
    {
        public CellContext CellContext { get; }
        internal CellContextEventArgs(CellContext context) { CellContext = context; }
    }

    public delegate void CellContextEventHandler(object sender, CellContextEventArgs e);
}
