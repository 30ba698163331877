/*
 * Finds repeated values in one grid column and lists them as a tree, so that picking a tree node
 * selects and reveals the matching cells. Row 0 of the grid holds column headers, and column 0
 * holds each row's CadLabelTag, which the methods read to reach the row's data object. The same
 * partial class also edits and saves a column's check rule, and handles Ctrl+A. It flies the map
 * view to the active row's object or one of its boundary lines, and gathers the selected rows into
 * lists. The currentItem field stops FlyToSelectedObjects from flying again to the same row item
 * until OnSelectionReset clears it.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using LanriNex.Engine.DatError;
using SkyGIS.Engine.CadDatOp;

using SkyGe.GisBase;

using SourceGrid.Cells;

namespace App.Grid
{
    internal partial class AttributeGridPanel : UserControl
    {
        private void BuildTreeFromGrid(object sender, EventArgs e)
        {
            SourceGrid.RangeRegion rg = Grid.Selection.GetSelectionRegion();

            // With nothing selected there is no column to scan, so the tree is left as it was.
            if (rg.GetRangesCount() == 0)
            {
                return;
            }

            // Only the start column of the first range is used; any other ranges or columns are
            // ignored.
            var c1 = rg[0].Start.Column;

            var cells = new List<Cell>();
            // Starts at row 1 so the header row never takes part in the grouping.
            for (int i = 1; i < Grid.RowsCount; i++)
            {
                cells.Add(Grid[i, c1] as Cell);
            }

            //按单元格文本分组，只保留重复项
            var groups = RalvoDor.DatServices.fz分组<Cell>(cells, new RalvoDor.DatServices.二参数<Cell>(CellTextEquals));
            groups = groups.Where(group => group.Count > 1).ToList();

            // The title shows the number of duplicate groups; for a column reading A, B, A, C, C
            // it shows 2.
            TitlePanel.TitleText = string.Format(StringTable.StringTable.GetStringByToken(59862), groups.Count);

            var nodes = new List<TreeNode>();
            foreach (List<Cell> group in groups)
            {
                string text = GetCellText(group[0]);
                // The node text joins the shared value, the group size and two token strings. The
                // list in Tag is how OnTreeAfterSelect tells a group node from a cell node.
                TreeNode groupNode = new TreeNode(string.Concat(text, StringTable.StringTable.GetStringByToken(4492), group.Count.ToString(), StringTable.StringTable.GetStringByToken(59886)), 0, 0);
                groupNode.Tag = group;

                foreach (Cell cell in group)
                {
                    // Each child node names the cell's row and column index, and its Tag holds the
                    // cell itself.
                    TreeNode cellNode = new TreeNode(string.Concat(text, string.Format(StringTable.StringTable.GetStringByToken(59898), cell.Row.Index, cell.Column.Index)), 1, 1);
                    cellNode.Tag = cell;
                    groupNode.Nodes.Add(cellNode);
                }
                nodes.Add(groupNode);
            }

            // This trailing node has no Tag, so selecting it falls through to ShowAllRows in
            // OnTreeAfterSelect.
            nodes.Add(new TreeNode(StringTable.StringTable.GetStringByToken(49640), 0, 0));
            // Old nodes are cleared first so that repeated builds do not pile up in the tree.
            ClearNodes(LayerTree.Nodes);
            LayerTree.Nodes.AddRange(nodes.ToArray());

            // Pins the close button, 39 by 31, to the right edge of the title panel, then
            // uncollapses the pane that holds the tree.
            CloseButton.Location = new Point(TitlePanel.Size.Width - 39, TitlePanel.Location.Y);
            CloseButton.Size = new Size(39, 31);
            RightSplit.Panel1Collapsed = false;
        }

        private void OnTreeAfterSelect(object sender, TreeViewEventArgs e)
        {
            ReselectRegions();
            TreeNode node = LayerTree.SelectedNode;

            // A group node selects every cell of the group and then hides the rows that are not
            // selected.
            var group = node.Tag as List<Cell>;
            if (group != null)
            {
                ReselectRegions();
                foreach (Cell cell in group)
                {
                    Grid.Selection.SelectCell(new SourceGrid.Position(cell.Row.Index, cell.Column.Index), true);
                }
                HideUnselectedRows(null, null);
                return;
            }

            var target = node.Tag as Cell;
            // Neither a group nor a cell node, which is the trailing node added in
            // BuildTreeFromGrid.
            if (target == null)
            {
                ShowAllRows(null, null);
                return;
            }

            // When an active cell exists, it is moved by an offset instead of being reselected.
            // For example, active at row 3 column 2 with the target at row 7 column 5 gives a
            // shift of 4 rows and 3 columns.
            SourceGrid.Position p = Grid.Selection.ActivePosition;
            if (p.Row != -1)
            {
                var selection = Grid.Selection;
                int rowShift = target.Row.Index - selection.ActivePosition.Row;
                TryMoveActiveCell(selection, rowShift, target.Column.Index - Grid.Selection.ActivePosition.Column);
            }
            else
            {
                ReselectRegions();
                Grid.Selection.SelectCell(new SourceGrid.Position(target.Row.Index, target.Column.Index), true);
            }
            // Scrolls to one row above the target's index.
            ScrollToLine(Grid, target.Row.Index - 1);
        }

        private void CollapseLeftPanel(object sender, EventArgs e)
        {
            RightSplit.Panel1Collapsed = true;
        }

        void SaveSelectedRule(object sender, EventArgs e)
        {
            SourceGrid.RangeRegion rg = Grid.Selection.GetSelectionRegion();

            if (rg.GetRangesCount() == 0)
            {
                return;
            }

            var r = rg[0];
            var c1 = r.Start.Column;
            //修改值

            var info = ((Grid[0, c1] as SourceGrid.Cells.ColumnHeader).Tag as FieldData.DataFieldItem);

            var r2 = new TextWrapper.TextWrapForm(info.FieldDefinition.检查规则);

            r2.ShowDialog();

            // Cancelling the dialog leaves the rule and the saved fields untouched.
            if (!r2.DialogAccepted)
            {
                return;
            }

            info.FieldDefinition.检查规则 = r2.ResultText;

            // The rule is saved before the column is reformatted, so the cells are formatted
            // against the new rule.
            RalvoDor.AppHost.zd字段.保存();

            FormatCells(c1);
            ReselectRegions();
            SelectColumn(c1);
        }

        private void SubscribeEvents()
        {
            // Must be paired with UnsubscribeEvents; subscribing twice without it would run each
            // handler twice per event.
            Grid.Selection.SelectionChanged += HandleMainSelectionChanged;
            Grid.KeyUp += OnGridKeyUp;
        }

        private void UnsubscribeEvents()
        {
            Grid.Selection.SelectionChanged -= HandleMainSelectionChanged;
            Grid.KeyUp -= OnGridKeyUp;
        }

        private void OnGridKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.A)
            {
                // Selects rows 1 to the last and columns 1 to the last, leaving out the header row
                // and column 0.
                Grid.Selection.SelectRange(new SourceGrid.Range(1, 1, Grid.RowsCount - 1, Grid.ColumnsCount - 1), true);
            }
        }

        void OnSelectionReset(object sender, EventArgs e)
        {
            // Clearing currentItem defeats the same-item check, so the next call flies even to the
            // row already shown.
            currentItem = null;
            FlyToSelectedObjects();
        }

        private void FlyToSelectedObjects()
        {
            SourceGrid.Position p = Grid.Selection.ActivePosition;

            // With no active data row, it falls back to the first data cell (1,1) whenever at
            // least one data row and one data column exist.
            if (p.Row <= 0 && Grid.Rows.Count >= 2 && Grid.ColumnsCount >= 2)
            {
                p = new SourceGrid.Position(1, 1);
            }

            if (p.Row <= 0)
            {
                return;
            }

            FieldData.DataFieldItem info = this.Grid[p].Tag as FieldData.DataFieldItem;

            var k = Grid[p.Row, 0].Tag as CadLabeling.CadLabelTag;

            // Same row item as the last fly, so the view is not moved again.
            if (currentItem == k)
            {
                return;
            }
            currentItem = k;

            List<BoundaryPoint> ls = null;

            // A tagged line or point takes priority. It flies to the line's two endpoints and/or
            // the point, framed with the parcel object, and skips the field-based logic below.
            if (k.TagLine != null || k.TagPoint != null)
            {
                var ls1 = new List<BoundaryPoint>();
                if (k.TagLine != null)
                {
                    ls1.Add(k.TagLine.p1);
                    ls1.Add(k.TagLine.p2);
                }

                if (k.TagPoint != null)
                    ls1.Add(k.TagPoint);

                var nd = new NodeItem(ls1, null, "", false, true);
                var o = k.Source as LandParcels.ParcelBuilding;
                nd.flyObjs = new List<ObjDat>() { o.ParcelObject };
                nd.flyhd(60, true);
                return;
            }

            if (info != null)
            {
                // If the field name contains any of four tokens, one of the object's four boundary
                // lines is chosen. When several match, the later check below overwrites ls.
                if (info.FieldDefinition.字段名.Contains(StringTable.StringTable.GetStringByToken(29772)) || info.FieldDefinition.字段名.Contains(StringTable.StringTable.GetStringByToken(29778)) || info.FieldDefinition.字段名.Contains(StringTable.StringTable.GetStringByToken(29784)) || info.FieldDefinition.字段名.Contains(StringTable.StringTable.GetStringByToken(29790)))
                {
                    if (k.Dat.ver.四至 != null)
                    {
                        if (info.FieldDefinition.字段名.Contains(StringTable.StringTable.GetStringByToken(29772)))
                            ls = LanriNex.Engine.SZLine.V3dLineToListV3d(k.Dat.ver.四至.东);

                        if (info.FieldDefinition.字段名.Contains(StringTable.StringTable.GetStringByToken(29778)))
                            ls = LanriNex.Engine.SZLine.V3dLineToListV3d(k.Dat.ver.四至.南);

                        if (info.FieldDefinition.字段名.Contains(StringTable.StringTable.GetStringByToken(29784)))
                            ls = LanriNex.Engine.SZLine.V3dLineToListV3d(k.Dat.ver.四至.西);

                        if (info.FieldDefinition.字段名.Contains(StringTable.StringTable.GetStringByToken(29790)))
                            ls = LanriNex.Engine.SZLine.V3dLineToListV3d(k.Dat.ver.四至.北);
                    }
                }
            }

            // Fewer than two points cannot form a line to fly along, so the whole object is used
            // instead.
            if (ls == null || ls.Count < 2)
            {
                new NodeItem(k.Dat, null, true).flyhd(60, true);
                return;
            }

            new NodeItem(ls, null, "", false, true) { flyObjs = new List<ObjDat>() { k.Dat } }.fly(60, true, false);
        }

        /// <summary>
        /// Scans the data rows for selected ones. O is the first selected row index, or 0 when none
        /// is selected, since scanning starts at row 1.
        /// </summary>
        private int GetSelectedRows(out List<CadLabeling.CadLabelTag> F, out List<ObjDat> HFsdl, out int O, out string U, out List<object> param)
        {
            F = new List<CadLabeling.CadLabelTag>();
            HFsdl = new List<ObjDat>();
            param = new List<object>();
            U = "";
            O = 0;

            for (int i = 1; i < Grid.RowsCount; i++)
            {
                if (Grid.Selection.IsSelectedRow(i))
                {
                    if (O == 0)
                        O = i; //第一个选中的行

                    var info = Grid[i, 0].Tag as CadLabeling.CadLabelTag;
                    // HFsdl gets only rows with a data object, so it can be shorter than F, whose
                    // count is returned.
                    if (info.Dat != null)
                    {
                        HFsdl.Add(info.Dat);
                    }

                    F.Add(info);
                    // U lists each selected row index followed by a token separator, with a
                    // trailing separator after the last.
                    U = U + i.ToString() + StringTable.StringTable.GetStringByToken(3448);

                    // rowIndexes2 is a field that is appended to and never cleared here, so
                    // repeated calls add to it.
                    rowIndexes2.Add(i);
                    param.Add(info.Context);
                }
            }

            return F.Count;
        }
    }

}
