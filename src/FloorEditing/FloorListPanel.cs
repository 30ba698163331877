/*
 * Keeps a list of per-floor allocation entries for one building, shows them in the owner panel's
 * SourceGrid, and converts the list to and from a delimited string. Each entry holds a floor
 * number text (RawCount) and a value text (RawAmount). BindSelection must run before any grid
 * method, because it sets Owner and Building, and RebuildGrid and the other grid methods
 * dereference Owner. RebuildGrid stores each entry in the Tag of its row header, and
 * GetSelectedTag, ApplyGridValues and OnSelectionChanged read it back from there. Cell edits flow
 * through the shared editor into ApplyGridValues, which writes the text back into Items and
 * re-validates every row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using SourceGrid;
using SourceGrid.Cells;

namespace FloorEditing
{
    internal class FloorListPanel
    {
        /// <summary>
        /// Source of truth for the grid. Row i+1 of the grid shows Items[i], and the grid is
        /// rebuilt from this list after any add or remove.
        /// </summary>
        public List<App.Allocation.AllocationSettings> Items = new List<App.Allocation.AllocationSettings>();

        /// <summary>
        /// Serialized text is split on these two characters, so a count, amount or record value
        /// containing either one would break the split into records and fields.
        /// </summary>
        public static char FieldSeparator = '︽';
        public static char RecordSeparator = '︾';
        public CadLayerPanel.LayerPanelView Owner;
        public BuildingFloors.BuildingModel2 Building;

        private Telemetry.SensorReading reading;
        private SourceGrid.Cells.Views.Cell validView;
        private SourceGrid.Cells.Views.Cell invalidView;


        public App.Allocation.AllocationSettings SelectedItem;

        /// <summary>
        /// Picks the building whose ResolveScriptValue equals the reading's label; the first match
        /// wins. If none matches, Building keeps whatever it held before, and floor validation and
        /// AddFloor then depend on that value.
        /// </summary>
        public void BindSelection(CadLayerPanel.LayerPanelView a, Telemetry.SensorReading b)
        {
            Owner = a;
            reading = b;

            foreach (BuildingFloors.BuildingModel2 building in (a.CurrentTarget.Source as LandParcels.ParcelBuilding).Buildings)
            {
                if (building.ResolveScriptValue() == b.Label)
                {
                    Building = building;
                    break;
                }
            }
            RebuildGrid(null);
        }

        /// <summary>
        /// 生成源网格单元
        /// </summary>
        /// <param name="a">文本内容</param>
        /// <param name="b">引用文本内容</param>
        /// <returns>源网格单元</returns>
        private SourceGrid.Cells.Views.Cell GetFloorView(string a, out string b)
        {
            NameFilter filter = new NameFilter();
            filter.SearchName = a;
            b = filter.SearchName;
            if (Items.Count(filter.MatchesName) >= 2) {
                return invalidView;
            }
            if (Building == null)
            {
                return invalidView;
            }
            int floor = 0;
            if (int.TryParse(filter.SearchName, out floor))
            {
                if (floor != 0 &&
                    -1 * Building.地下层数 <= floor && floor <= Building.地上层数)
                {
                    b = floor.ToString();
                    return validView;
                }
            }
            return invalidView;
        }

        /// <summary>
        /// A missing value is first filled with the default string. Anything that does not parse,
        /// or parses to zero or less, gets the red invalid view.
        /// </summary>
        private void CheckValueCell(SourceGrid.Cells.Cell a)
        {
            double num = 0;
            if (a.Value == null)
            {
                a.Value = StringTable.StringTable.GetStringByToken(3556);
            }
            double.TryParse(a.Value.ToString(), out num);
            if (num > 0)
            {
                a.View = validView;
            }
            else
            {
                a.View = invalidView;
            }
        }

        /// <summary>
        /// The views are created only once and then shared by every cell, so later changes to them
        /// restyle all rows. The argument is the entry to select after the rebuild. When it is
        /// null, row 1 is selected instead. When it is not in Items, no row is selected.
        /// </summary>
        public void RebuildGrid(App.Allocation.AllocationSettings a = null)
        {
            if (validView == null)
            {
                validView = new SourceGrid.Cells.Views.Cell();

                invalidView = new SourceGrid.Cells.Views.Cell();
                invalidView.ForeColor = Color.Red;
                invalidView.BackColor = Color.LightPink;
            }

            SelectedItem = null;
            Owner.HostPanel.SetMirrorGridTracking(false);
            Grid grid = Owner.HostPanel.MirrorGrid;
            grid.BorderStyle = BorderStyle.FixedSingle;
            grid.FixedRows = 1;
            grid.FixedColumns = 1;
            grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
            grid.Selection.EnableMultiSelection = true;

            Font font = new Font(StringTable.StringTable.GetStringByToken(1556), 9f);
            grid.Font = font;

            // Shrinking to zero first drops every old cell before the grid is sized to the header
            // row plus one row per entry.
            grid.Redim(0, 0);
            grid.Redim(Items.Count + 1, 3);
            grid.Tag = this;

            SourceGrid.Cells.Header rowHeader = new SourceGrid.Cells.Header(StringTable.StringTable.GetStringByToken(24282));
            grid[0, 0] = rowHeader;
            SourceGrid.Cells.Header floorHeader = new SourceGrid.Cells.Header(StringTable.StringTable.GetStringByToken(24290));
            SourceGrid.Cells.Header valueHeader = new SourceGrid.Cells.Header(StringTable.StringTable.GetStringByToken(24300));
            grid[0, 1] = floorHeader;
            grid[0, 2] = valueHeader;

            // One editor serves every editable cell. Its Validated event triggers ApplyGridValues.
            SourceGrid.Cells.Editors.TextBox editor = new SourceGrid.Cells.Editors.TextBox(
                typeof(string));
            editor.Validated += new CellContextEventHandler(OnEditorValidated);

            if (Items.Count == 0)
            {
                Owner.HostPanel.TotalLabel.Visible = true;
            }
            else
            {
                Owner.HostPanel.TotalLabel.Visible = false;
            }
            for (int i = 0; i < Items.Count; i++)
            {
                SourceGrid.Cells.Header numberHeader = new SourceGrid.Cells.Header((i + 1).ToString());
                // The header tag links the row to its entry. Selection lookup and write-back both
                // depend on it.
                numberHeader.Tag = (Items[i]);

                SourceGrid.Cells.Cell floorCell = new SourceGrid.Cells.Cell(Items[i].RawCount);
                string floorText = "";
                floorCell.View = GetFloorView(
                    Items[i].RawCount, out floorText
                    );
                floorCell.Value = floorText;

                SourceGrid.Cells.Cell valueCell = new SourceGrid.Cells.Cell(Items[i].RawAmount);
                CheckValueCell(valueCell);
                floorCell.Editor = editor;
                valueCell.Editor = editor;

                grid[i + 1, 0] = numberHeader;
                grid[i + 1, 1] = floorCell;
                grid[i + 1, 2] = valueCell;

                if (a != null && a == Items[i])
                {
                    grid.Selection.SelectRow(i + 1, true);
                }
            }

            grid.AutoSizeCells();
            grid.AutoSizeCells();

            if (Items.Count >= 1 && a == null)
            {
                grid.Selection.SelectRow(1, true);
            }

            Owner.HostPanel.SetMirrorGridTracking(true);

            // With rows present, the selection handler is called directly so that SelectedItem and
            // its record are attached to the row just selected.
            if (Items.Count != 0)
            {
                Owner.HostPanel.PreviewSplit.Panel2Collapsed = false;
                OnSelectionChanged(null, null);
                return;
            }

            Owner.HostPanel.PreviewSplit.Panel2Collapsed = true;
        }

        /// <summary>
        /// Takes the first selected row's entry as SelectedItem and attaches that entry's record to
        /// the owner and the current reading.
        /// </summary>
        public void OnSelectionChanged(object a, SourceGrid.RangeRegionChangedEventArgs b)
        {
            SourceGrid.Cells.ICell headerCell;
            object tag = GetSelectedTag(Owner.HostPanel.MirrorGrid, out headerCell);
            if (tag == null)
            {
                return;
            }
            SelectedItem = tag as App.Allocation.AllocationSettings;
            SelectedItem.Record.Attach(Owner, reading, SelectedItem);
        }

        private void OnEditorValidated(object a, CellContextEventArgs b)
        {
            ApplyGridValues();
        }


        /// <summary>
        /// 值变化数据更新
        /// </summary>
        private void ApplyGridValues()
        {
            SourceGrid.Grid grid = Owner.HostPanel.MirrorGrid;
            for (int i = 1; i < grid.Rows.Count; i++)
            {
                App.Allocation.AllocationSettings item = grid[i, 0].Tag as App.Allocation.AllocationSettings;
                item.RawCount = ToText(grid[i, 1].Value);

                item.RawAmount = ToText(grid[i, 2].Value);
                SourceGrid.Cells.Cell floorCell = grid[i, 1] as SourceGrid.Cells.Cell;
                string floorText = "";
                floorCell.View = GetFloorView(
                    item.RawCount, out floorText
                    );
                floorCell.Value = floorText;
                CheckValueCell(grid[i, 2] as SourceGrid.Cells.Cell);
            }
            Owner.CurrentTarget.Editor.IsLoaded = true;
        }
        string ToText(object a)
        {
            if (a == null)
            {
                return "";
            }
            return a.ToString();
        }

        /// <summary>
        /// Scans upward from the lowest basement floor, skipping 0 and any floor text already
        /// present, and adds the first free floor with the default value. With 2 basement floors
        /// and entries "-2" and "1", it adds "-1". Past the top floor it only shows a message.
        /// </summary>
        public void AddFloor()
        {
            if (Building == null)
            {
                CoreSYS.Steep.SteepShow(StringTable.StringTable.GetStringByToken(24334));
                return;
            }
            FloorNumberMatcher matcher = new FloorNumberMatcher();
            matcher.FloorNumber = 0 - Building.地下层数;
            while (true)
            {
                if (matcher.FloorNumber > Building.地上层数)
                {
                    CoreSYS.Steep.SteepShow(StringTable.StringTable.GetStringByToken(24312));
                    return;
                }
                if (matcher.FloorNumber == 0 || Items.Count(matcher.MatchesFloorNumber) != 0)
                {
                    matcher.FloorNumber++;
                }
                else
                {
                    App.Allocation.AllocationSettings item = new App.Allocation.AllocationSettings();
                    item.RawCount = matcher.FloorNumber.ToString();
                    item.RawAmount = StringTable.StringTable.GetStringByToken(3556);
                    Items.Add(item);
                    Owner.CurrentTarget.Editor.IsLoaded = true;
                    RebuildGrid(item);
                    return;
                }
            }
        }

        /// <summary>
        /// Removes only the entry from the first selected range. It then selects the row at the
        /// same position, clamped to the last row. With three rows, removing row 3 leaves a row
        /// count of 3, so row 2 is selected. When no data rows remain, the index is 0 and nothing
        /// is selected.
        /// </summary>
        public void RemoveSelectedFloors()
        {
            SourceGrid.Grid grid = Owner.HostPanel.MirrorGrid;
            SourceGrid.Cells.ICell headerCell;
            var tag = GetSelectedTag(grid, out headerCell);
            if (tag == null)
            {
                return;
            }
            if (tag is App.Allocation.AllocationSettings)
            {
                App.Allocation.AllocationSettings item = tag as App.Allocation.AllocationSettings;
                Items.Remove(item);
                int rowIndex = headerCell.Row.Index;

                Owner.CurrentTarget.Editor.IsLoaded = true;
                RebuildGrid(null);
                if (rowIndex >= grid.RowsCount)
                {
                    rowIndex = grid.RowsCount - 1;
                }
                if (rowIndex <= 0) return;
                // RebuildGrid has already selected row 1, so that selection is cleared first.
                grid.Selection.ResetSelection(false);
                grid.Selection.SelectRow(rowIndex, true);
            }
        }

        /// <summary>
        /// Uses only the first cell of the first selection range. The out parameter gets the
        /// column-0 header of that cell's row, and the return value is that header's tag. Both stay
        /// null when nothing is selected.
        /// </summary>
        public static object GetSelectedTag(SourceGrid.Grid a, out SourceGrid.Cells.ICell b)
        {
            SourceGrid.Cells.Cell selectedCell = null;
            b = null;

            foreach (SourceGrid.Range range in a.Selection.GetSelectionRegion())
            {
                SourceGrid.PositionCollection positions = range.GetCellsPositions();
                selectedCell = a[positions[0]] as SourceGrid.Cells.Cell;
                break;
            }
            if (selectedCell == null)
            {
                return null;
            }
            b = a[selectedCell.Row.Index, 0];

            return a[selectedCell.Row.Index, 0].Tag;
        }

        public string ToSerializedString()
        {
            return SerializeItems(this);
        }
        /// <summary>
        /// 类转为文本字符串
        /// </summary>
        /// <param name="a">转换类</param>
        /// <returns>转换文本</returns>
        public static string SerializeItems(FloorListPanel a)
        {
            string result = "";
            for (int i = 0; i < a.Items.Count; i++)
            {
                string separator = RecordSeparator.ToString();
                if (i == a.Items.Count - 1)
                {
                    separator = "";
                }
                result += (string.Format(StringTable.StringTable.GetStringByToken(24364), a.Items[i].RawCount, FieldSeparator, a.Items[i].RawAmount, FieldSeparator, a.Items[i].GetRecordValue(), separator));
            }
            return result;
        }

        /// <summary>
        /// Expects the field order count, amount, record. Pieces with fewer than two fields are
        /// skipped, so an empty string yields no entries, and fields after the third are ignored.
        /// The new panel has no Owner, so BindSelection must run before any grid call.
        /// </summary>
        public static FloorListPanel Deserialize(string a)
        {
            FloorListPanel panel = new FloorListPanel();
            string[] records = a.Split(new char[] { RecordSeparator });
            for (int i = 0; i < records.Length; i++)
            {
                string[] fields = records[i].Split(new char[] { FieldSeparator });
                if (fields.Length < 2)
                {
                    continue;
                }
                App.Allocation.AllocationSettings item = new App.Allocation.AllocationSettings();
                item.RawCount = fields[0];
                item.RawAmount = fields[1];
                if (fields.Length >= 3)
                {
                    item.LoadRecord(fields[2]);
                }
                panel.Items.Add(item);
            }

            return panel;
        }

        /// <summary>
        /// Predicate for Enumerable.Count that matches RawCount against SearchName by exact,
        /// ordinal text comparison.
        /// </summary>
        private sealed class NameFilter
        {
            public string SearchName;
            internal bool MatchesName(App.Allocation.AllocationSettings t)
            {
                return t.RawCount == SearchName;
            }
        }

        /// <summary>
        /// Matches by the integer's ToString, so an entry stored as "01" does not count as floor 1.
        /// </summary>
        private sealed class FloorNumberMatcher
        {
            public int FloorNumber;
            internal bool MatchesFloorNumber(App.Allocation.AllocationSettings t)
            {
                return t.RawCount == FloorNumber.ToString();
            }
        }
    }
}
