/*
 * Nests two helpers in the grid panel: one pairs a list of cells with a flag saying whether they
 * can be selected, the other holds the host panel and checks its key events for Return.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using SourceGrid;
using SourceGrid.Cells;

namespace App.Grid
{
    internal partial class AttributeGridPanel : System.Windows.Forms.UserControl
    {
        private class CellListHolder
        {
            public List<Cell> Cells;
            public bool IsSelectable;

            public CellListHolder(List<Cell> cells, bool isSelectable)
            {
                Cells = new List<Cell>();
                // Keeps the caller's list itself, not a copy, so later changes to it show here.
                Cells = cells;
                IsSelectable = isSelectable;
            }
        }

        private sealed partial class GridInputHandler
        {
            /// <summary>
            /// Must be set before Return is pressed, since the handler then reads Host.Grid.
            /// </summary>
            public AttributeGridPanel Host;
            public bool isOneRead;

            internal void HandleReturnKey(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Return)
                {
                    Position activePosition = Host.Grid.Selection.ActivePosition;
                }
            }
        }
    }
}
