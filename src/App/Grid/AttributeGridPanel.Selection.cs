/*
 * Keeps the attribute grid's selection in step with a property view, a status label and three
 * secondary grids. A change in the main grid's selection runs ReloadObjects, which rebuilds the
 * status label and gathers the selected rows. When the selection's status string changes, it feeds
 * the selected objects to a property view that is created on first use. It then marks the active
 * row in column 0 and may queue a delayed reset. The detail, bottom and mirror grids each have a
 * tracking switch that attaches selection and mouse-down handlers, and the detail and bottom
 * handlers remember the last row and column so that moving to a new cell relabels rows and
 * schedules a run.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SourceGrid;
using FieldData;
using CadLabeling;
using PropertyGridPanel;

namespace App.Grid
{
    internal partial class AttributeGridPanel : UserControl
    {
        /// <summary>
        /// Exceptions anywhere in the body are caught and dropped, so a failure part way through
        /// skips every later step, including the tooltip refresh and the queued reset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReloadObjects(bool scheduleReset)
        {
            try
            {
                RefreshSelection();
                // rowIndexes2 is emptied before GetSelectedRows runs, and its contents reach
                // rowIndexes only when the status string changes.
                rowIndexes2 = new List<int>();

                UpdateStatusLabel();

                List<CadLabelTag> tags;
                List<SkyGIS.Engine.CadDatOp.ObjDat> objDats;
                int objectCount;
                string status;
                List<object> selectedObjects;
                // A return value of zero means there is nothing to show, so the method leaves
                // before the view, the tooltips or currentItem are touched.
                if (GetSelectedRows(out tags, out objDats, out objectCount, out status, out selectedObjects) == 0) {
                    return;
                }

                // StatusText serves as a change key: selecting a set with the same status string
                // again skips rebuilding the view and reassigning its objects.
                if (status != StatusText) {
                    // The view is built once, and only in alternate icon mode, with its key and
                    // item-change handlers wired here, so later reloads reuse it.
                    if (ActiveViewState == null && IsAlternateIcon)
                    {
                        ActiveViewState = new PropertyGridView();
                        SetPropertyGridReadOnly(ActiveViewState.PropertyGrid, SkipPrompt);
                        ActiveViewState.OnKey = new PropertyGridView.KeyHandler(OnGridKeyUp);
                        ActiveViewState.SelectionChangedCallback = new PropertyGridView.GridItemChangedHandler(ApplyPropertyChange);
                        ActiveViewState.LayoutHeaderLabel();
                    }

                    StatusText = status;

                    if (ActiveViewState != null && ActiveViewState.PropertyGrid.SelectedGridItem != null && IsAlternateIcon)
                    {
                        List<GridItem> gridItems = ActiveViewState.GetAllGridItems();
                        // Only a selected grid item triggers this, and it expands the second item
                        // by label, which needs at least two items.
                        if (gridItems.Count >= 2) ActiveViewState.ExpandGridItemByLabel(gridItems[1].Label);
                    }

                    // ToList makes a separate copy, so clearing rowIndexes2 on the next reload
                    // leaves rowIndexes unchanged.
                    rowIndexes = rowIndexes2.ToList();
                    if (IsAlternateIcon) {
                        ActiveViewState.PropertyGrid.SelectedObjects = selectedObjects.ToArray();

                        string headerText = "";
                        // A single object's header is formatted with objectCount, and several
                        // objects use the number of selected objects, so three selected rows give
                        // 3.
                        if (selectedObjects.Count == 1) {
                            headerText = (string)FormatOneArg(StringTable.StringTable.GetStringByToken(59924), objectCount);
                        }
                        else {
                            headerText = (string)FormatOneArg(StringTable.StringTable.GetStringByToken(59960), selectedObjects.Count);
                        }
                        ActiveViewState.HeaderLabel.Text = headerText;
                        AddRightTab(fieldTable.名称, ActiveViewState);
                        RunDeferredAction(ActiveViewState);
                    }
                }

                SourceGrid.Position activePosition = Grid.Selection.ActivePosition;
                // Column -1 means there is no active cell. Otherwise the property whose label
                // equals that column's row-0 header text is expanded.
                if (activePosition.Column != -1 && IsAlternateIcon)
                {
                    ActiveViewState.ExpandGridItemByLabel(Grid[0, activePosition.Column].Value.ToString());
                }

                RefreshRowTooltips();
                currentItem = null;

                // The delayed ResetState2 call is queued with the value 100 only when the caller
                // asks for it and ShowHiddenCheckBox is checked.
                if (!scheduleReset) {
                    return;
                }
                if (!ShowHiddenCheckBox.Checked) {
                    return;
                }

                SkyGIS.o.e.eve.sRun.AddFunOne(new LanriNex.Engine.Exp.SleepRun.RunFun(ResetState2), 100);
            }
            catch (Exception) { }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleMainSelectionChanged(object sender, RangeRegionChangedEventArgs e)
        {
            // Main grid selection changes always request the delayed reset path.
            ReloadObjects(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateStatusLabel() {
            // Only the start cell of the first selected range decides the label. The label is
            // hidden if there is no selection, if the cell's tag is not a DataFieldItem, or if the
            // cleaned description is empty.
            SourceGrid.RangeRegion selectedRegions = ((SourceGrid.Selection.IGridSelection)GetSelection(Grid)).GetSelectionRegion();
            if (selectedRegions.Count < 1) {
                StatusLabel.Visible = false;
                return;
            }

            SourceGrid.Position start = selectedRegions[0].Start;
            DataFieldItem fieldItem = ((SourceGrid.Cells.ICell)GetCellValue(Grid, start.Row, start.Column)).Tag as DataFieldItem;
            if (fieldItem == null) {
                StatusLabel.Visible = false;
                return;
            }

            string description = fieldItem.FieldDefinition.说明.Trim();
            // Two table strings are removed from the trimmed description before the empty check,
            // so a description holding only those strings hides the label.
            description = (string)ReplaceText(description, StringTable.StringTable.GetStringByToken(17538), "");
            description = (string)ReplaceText(description, StringTable.StringTable.GetStringByToken(28716), "");

            if (!StringNotEquals(description, "")) {
                StatusLabel.Visible = false;
                return;
            }

            description = string.Concat(StringTable.StringTable.GetStringByToken(59994), description);
            // The visible text combines the field name with the prefixed, cleaned description,
            // while the tooltip keeps the raw description.
            SetItemText(StatusLabel, FormatWithArgs(StringTable.StringTable.GetStringByToken(20648), fieldItem.FieldDefinition.字段名, description));
            StatusLabel.Visible = true;
            SetItemToolTip(StatusLabel, fieldItem.FieldDefinition.说明);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CopyStatusText(object sender, EventArgs e)
        {
            // Shows the tooltip, which holds the full raw description rather than the shortened
            // label text.
            ShowSteepMessage(StatusLabel.ToolTipText);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetActiveRow() {
                SourceGrid.RangeRegion SelectedRegions;

                SelectedRegions = this.Grid.Selection.GetSelectionRegion();

                // Returns -1 for an empty selection, and otherwise the start row of the first
                // range.
                if (SelectedRegions.Count < 1)  return -1;
                SourceGrid.Range firstRange = SelectedRegions[0];
                SourceGrid.Position start = firstRange.Start;
                return start.Row;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshRowTooltips()
        {
            int activeRow = GetActiveRow();
            // Row 0 is the header, and an unchanged active row needs no work. For example, if the
            // active row is 3 and lastRow is 3, the method returns at once.
            if (activeRow == lastRow || activeRow <= 0) return;

            int rowIndex = 1;
            while (rowIndex < Grid.RowsCount)
            {
                if (rowIndex == activeRow)
                {
                    // A row's plain label lives in its tooltip text, so the active row shows that
                    // label plus cellSuffix.
                    Grid[activeRow, 0].Value = Grid[activeRow, 0].ToolTipText + cellSuffix;
                }
                else if (GetCellValue(Grid[rowIndex, 0]).ToString() != (string)GetCellToolTip(GetCellValue(Grid, rowIndex, 0)))
                {
                    // Any other row whose value differs from its tooltip, such as the row marked
                    // before, is restored to the plain label.
                    Grid[rowIndex, 0].Value = Grid[rowIndex, 0].ToolTipText;
                }
                rowIndex++;
            }

            // lastRow changes only after relabeling, so an exception inside the loop leaves the
            // old row recorded.
            lastRow = activeRow;

            if (ActiveTool == null) return;

            // Clearing highlightedRow and anchorRow makes the next detail selection count as a
            // first selection, which schedules no run.
            highlightedRow = -1;
            anchorRow = -1;
            ActiveTool.ApplySelection(false);
            // The lower panel stays open while the tool's working root has sections. Otherwise it
            // collapses and the layout is recomputed.
            if (GetCellListCount(ActiveTool.CurrentTarget.Editor.WorkingRoot.Sections) != 0) return;

            BottomSplit.Panel2Collapsed = true;
            DetailGrid.AutoSizeCells();
            LayoutSplitters();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDetailGridTracking(bool enabled)
        {
            if (enabled)
            {
                // Each handler is removed before it is added, so enabling tracking twice does not
                // attach it twice.
                RemoveSelectionChangedHandler(this.DetailGrid.Selection, new RangeRegionChangedEventHandler(OnDetailSelectionChanged));
                // Resetting highlightedRow to -1 keeps the first selection after enabling from
                // scheduling a run.
                highlightedRow = -1;
                ((SourceGrid.Selection.IGridSelection)GetSelection(this.DetailGrid)).SelectionChanged += new RangeRegionChangedEventHandler(OnDetailSelectionChanged);
                this.DetailGrid.MouseDown -= new MouseEventHandler(OnDetailGridMouseDown);
                AddMouseDownHandler(this.DetailGrid, new MouseEventHandler(OnDetailGridMouseDown));
            }
            else
            {
                RemoveSelectionChangedHandler(GetSelection(this.DetailGrid), new RangeRegionChangedEventHandler(OnDetailSelectionChanged));
                this.DetailGrid.MouseDown -= new MouseEventHandler(OnDetailGridMouseDown);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDetailGridMouseDown(object sender, MouseEventArgs e) {
            ScheduleFirstRun(null, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetDetailCell(out int column) {
            // Both the row and the column come back as -1 when nothing is selected. Otherwise they
            // are the start cell of the first range.
            column = -1;
            SourceGrid.RangeRegion selectedRegions = this.DetailGrid.Selection.GetSelectionRegion();
            if (GetRangeCount(selectedRegions) < 1) return -1;

            SourceGrid.Position start = GetRangeAt(selectedRegions, 0).Start;
            column = start.Column;
            SourceGrid.Range firstRange = GetRangeAt(selectedRegions, 0);
            return firstRange.Start.Row;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDetailSelectionChanged(object sender, RangeRegionChangedEventArgs e) {
            int targetRow, targetColumn;
            targetRow = GetDetailCell(out targetColumn);
            // A value of 0 or less is the header row or no selection, and the remembered cell
            // stays as it was.
            if (targetRow <= 0) return;

            // Moving from row 2 to row 5 sets row 5 to "5" plus cellSuffix and returns row 2 to
            // "2".
            if (targetRow != highlightedRow)
            {
                SetICellValue(DetailGrid[targetRow, 0], targetRow.ToString() + cellSuffix);
                if (highlightedRow != -1)
                    ((SourceGrid.Cells.ICell)GetCellValue(DetailGrid, highlightedRow, 0)).Value = highlightedRow.ToString();
                ActiveTool.RefreshSelection();
            }

            // A run is scheduled only when a cell was remembered and either the row or the column
            // changed. So going from (5,1) to (5,2) schedules a run, and the first pick after a
            // reset does not.
            if (!(highlightedRow == targetRow && anchorRow == targetColumn || highlightedRow == -1))
                ScheduleFirstRun(null, null);

            // The new cell is stored last so that the comparisons above see the earlier one.
            highlightedRow = targetRow;
            anchorRow = targetColumn;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSelectionModelClick(object sender, EventArgs e) {
            StartRefresh(ActiveTool);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSelectionModelActivated(object sender, EventArgs e)
        {
            StopRefresh(ActiveTool);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSecondaryGridTracking(bool enabled) {
            if (enabled)
            {
                RemoveSelectionChangedHandler(this.BottomGrid.Selection, new RangeRegionChangedEventHandler(OnSecondarySelectionChanged));
                // pivotRow and pivotColumn play the same role for the bottom grid that
                // highlightedRow and anchorRow play for the detail grid.
                pivotRow = -1;
                pivotColumn = -1;
                AddSelectionChangedHandler(this.BottomGrid.Selection, new RangeRegionChangedEventHandler(OnSecondarySelectionChanged));
                this.BottomGrid.MouseDown -= new MouseEventHandler(OnSecondaryGridMouseDown);
                this.BottomGrid.MouseDown += new MouseEventHandler(OnSecondaryGridMouseDown);
            }
            else
            {
                this.BottomGrid.Selection.SelectionChanged -= new RangeRegionChangedEventHandler(OnSecondarySelectionChanged);
                this.BottomGrid.MouseDown -= new MouseEventHandler(OnSecondaryGridMouseDown);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSecondaryGridMouseDown(object sender, MouseEventArgs e)
        {
            ScheduleSecondRun(null, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetSecondaryCell(out int column)
        {
            column = -1;
            SourceGrid.RangeRegion SelectedRegions = ((SourceGrid.Selection.IGridSelection)GetSelection(this.BottomGrid)).GetSelectionRegion();
            if (GetRangeCount(SelectedRegions) < 1) return -1;

            SourceGrid.Range firstRange = SelectedRegions[0];
            column = firstRange.Start.Column;
            SourceGrid.Position start = GetRangeAt(SelectedRegions, 0).Start;
            return start.Row;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSecondarySelectionChanged(object sender, RangeRegionChangedEventArgs e) {
            int column, row;

            row = GetSecondaryCell(out column);
            if (row <= 0) return;

            if (row != pivotRow)
            {
                ((SourceGrid.Cells.ICell)GetCellValue(BottomGrid, row, 0)).Value = row.ToString() + cellSuffix;
                if (pivotRow != -1)
                    BottomGrid[pivotRow, 0].Value = pivotRow.ToString();
                // The store is told about the range change only while the tool has a selected
                // node.
                if (ActiveTool.SelectedNode != null)
                    NotifyRangeChanged(ActiveTool.SelectedNode.Store, sender, e);
            }

            // This uses the same rule as the detail grid: a run is scheduled only when a cell was
            // remembered and the row or column moved.
            if (!(pivotRow == row && pivotColumn == column || pivotRow == -1))
                ScheduleSecondRun(null, null);

            pivotRow = row;
            pivotColumn = column;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFieldEditorChanged(object sender, EventArgs e) {
            // ActiveTool, its selected node and the store's selected item must all be present, or
            // this dereference throws.
            ActivateItem(ActiveTool.SelectedNode.Store.SelectedItem.Value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFieldEditorCommit(object sender, EventArgs e) {
            ActiveTool.SelectedNode.Store.SelectedItem.Value.RemoveSelectedFloors();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMirrorGridTracking(bool enabled)
        {
            if (enabled)
            {
                RemoveSelectionChangedHandler(this.MirrorGrid.Selection, new RangeRegionChangedEventHandler(OnLeftSelectionChanged));
                // Both mirror fields are set back to -1 before the handler is attached again.
                filterColumn = -1;
                filterRow = -1;
                this.MirrorGrid.Selection.SelectionChanged += new RangeRegionChangedEventHandler(OnLeftSelectionChanged);
                RemoveMouseDownHandler(this.MirrorGrid, new MouseEventHandler(OnMirrorGridMouseDown));
                AddMouseDownHandler(this.MirrorGrid, new MouseEventHandler(OnMirrorGridMouseDown));
            }
            else
            {
                this.MirrorGrid.Selection.SelectionChanged -= new RangeRegionChangedEventHandler(OnLeftSelectionChanged);
                this.MirrorGrid.MouseDown -= new MouseEventHandler(OnMirrorGridMouseDown);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMirrorGridMouseDown(object sender, MouseEventArgs e)
        {
            // Any mouse press in the mirror grid schedules a run, whatever cell it lands on.
            OnScheduleRun(null, null);
        }
    }
}
