/*
 * Links a layer list grid to a detail grid that edits the attribute rows of the chosen layer.
 * ApplySelection takes the first selected layer row as CurrentTarget, saves the previous target's
 * table when it is loaded, and calls RebuildGrid. RebuildGrid lays out each section as a header
 * row followed by one row per member, and stores the Household or HouseholdMember in the Tag of
 * the column-0 cell. Cell edits fire WriteBackGridValues, which copies every cell's text back into
 * those Keys and Values lists by column position. Adding, resetting and deleting rows change
 * WorkingRoot and then rebuild. ScheduleCadUpdate shows only the current target's bodies and then
 * queues an interactive pick that adds the matching buildings to the selected node's store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalvoDor;
using SourceGrid;
using CadLabeling;
using System.Windows.Forms;
using Households;
using HouseholdMembers;
using App.Grid;

using SkyGIS;

namespace CadLayerPanel
{
    class LayerPanelView
    {
        public AttributeGridPanel HostPanel;//父窗体
        public Grid LayerListGrid;//图层字段树
        public Grid DetailGrid;//属性编辑表
        public Household SelectedNode;//当前选中节点

        /// <summary>
        /// Style objects are created once, on the first RebuildGrid, and reused by every later
        /// rebuild, so all cells of one kind share the same instance.
        /// </summary>
        private SourceGrid.Cells.Views.Cell editableView, codeView, memberView;
        int lastTargetRow;

        /// <summary>
        /// Compared by reference with CurrentTarget in ApplySelection to decide whether the detail
        /// grid must be rebuilt and the previous table saved.
        /// </summary>
        CadLabeling.CadLabelTag lastTarget;//上次选中图层

        /// <summary>
        /// Set by ApplySelection from the Tag of the selected layer row. Most members dereference
        /// it without a null check, so a selection must have been applied first.
        /// </summary>
        public CadLabeling.CadLabelTag CurrentTarget;

        /// <summary>
        /// Only caches the host's grids; all detail grid setup happens in RebuildGrid.
        /// </summary>
        public LayerPanelView(AttributeGridPanel host)
        {
            HostPanel = host;
            LayerListGrid = host.Grid;
            DetailGrid = host.DetailGrid;
        }
        /// <summary>
        /// 获取属性表中选中的单元格
        /// </summary>
        /// <returns>单元格</returns>
        private SourceGrid.Cells.Cell GetSelectedCell()
        {
            // Only the first position of the first non-empty range counts. The result is null when
            // nothing is selected.
            foreach (SourceGrid.Range range in this.DetailGrid.Selection.GetSelectionRegion())
            {
                SourceGrid.PositionCollection position = range.GetCellsPositions();
                if (position.Count > 0)
                {
                    return DetailGrid[position[0]] as SourceGrid.Cells.Cell;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the column-0 Tag of the selected row, so a section row and any of its member rows
        /// resolve to the same Household. Any other Tag, or no selection, gives null.
        /// </summary>
        private Household GetSelectedHousehold()
        {
            SourceGrid.Cells.Cell cell = GetSelectedCell();
            if (cell != null)
            {
                object tag = DetailGrid[cell.Row.Index, 0].Tag;
                if (tag is Household)
                {
                    return (tag as Household);
                }
                if (tag is HouseholdMember)
                {
                    return (tag as HouseholdMember).GetOwner();
                }
            }
            return null;
        }
        int currentTargetRow;
        /// <summary>
        /// 获取属性表当前选中行号
        /// </summary>
        private int GetSelectedRowIndex()
        {
            int column;
            // The column is discarded; -1 means nothing is selected.
            return GetSelectionStart(out column);
        }

        public void RefreshSelection()
        {
            // Returns early with no household, leaving the splitter state and the store untouched.
            SelectedNode = GetSelectedHousehold();
            if (SelectedNode == null)
                return;

            // Keeps the old collapsed state so the layout is redone only when it actually changes.
            bool p = HostPanel.BottomSplit.Panel2Collapsed;

            // A working root with at most one section collapses the bottom panel; two or more
            // sections show it.
            if (CurrentTarget.Editor.WorkingRoot.Sections.Count <= 1)
            {
                HostPanel.BottomSplit.Panel2Collapsed = true;
            }
            else
            {
                HostPanel.BottomSplit.Panel2Collapsed = false;
            }

            if (p != HostPanel.BottomSplit.Panel2Collapsed)
            {
                HostPanel.LayoutSplitters();
            }

            SelectedNode.Store.Attach(this);
            return;
        }

        /// <summary>
        /// 单元格编辑完成
        /// </summary>
        private void OnCellValidated(object sender, SourceGrid.CellContextEventArgs e)
        {
            // Columns are resized first, then every cell in the grid, not only the edited one, is
            // copied back into the data lists.
            AutoSizeColumns();
            WriteBackGridValues();
        }

        /// <summary>
        /// 根据实体构建表格
        /// </summary>
        /// <param name="sel_zspath">需要选中的行数据</param>
        public void RebuildGrid(List<String> sel_zspath = null)
        {
            // Tracking stays off for the whole rebuild and is switched back on before the host's
            // selection handler is called once at the end.
            HostPanel.SetDetailGridTracking(false);

            SourceGrid.Cells.Editors.TextBox c = new SourceGrid.Cells.Editors.TextBox(System.Type.GetType("System.String"));
            SourceGrid.Cells.Editors.TextBox c2 = new SourceGrid.Cells.Editors.TextBox(System.Type.GetType("System.String"));
            c2.Validated += OnCellValidated;
            // Editor c is shared by all editable cells, so any committed edit triggers the full
            // write-back.
            c.Validated += OnCellValidated;

            c2.Control.ReadOnly = true;

            var model = CurrentTarget.Editor;
            if (editableView == null)
            {
                editableView = new SourceGrid.Cells.Views.Cell();
                editableView.BackColor = System.Drawing.Color.AntiqueWhite;
                codeView = new SourceGrid.Cells.Views.Cell();
                codeView.ForeColor = System.Drawing.Color.FromArgb(100, 100, 100);
                codeView.BackColor = System.Drawing.Color.AntiqueWhite;

                memberView = new SourceGrid.Cells.Views.Cell();
                memberView.BackColor = System.Drawing.Color.White;
            }
            
            DetailGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            DetailGrid.FixedRows = 1;
            DetailGrid.FixedColumns = 1;
            DetailGrid.SelectionMode = SourceGrid.GridSelectionMode.Row;
            DetailGrid.Selection.EnableMultiSelection = true;
            DetailGrid.Font = new System.Drawing.Font("宋体", 9F);
            // Redim(0, 0) clears the old cells. Rows are one header plus, for each section, one
            // row and one per member; for example, sections with 3 and 0 members give 1 + 4 + 1 =
            // 6 rows. Columns are one per field plus the row-header column.
            DetailGrid.Redim(0, 0);
            DetailGrid.Redim(model.WorkingRoot.Sections.Sum(t => t.Members.Count + 1) + 1, model.FieldTable.dats.Count + 1);
            var q = new SourceGrid.Cells.Header("图层");
            DetailGrid[0, 0] = q;
            for (int i = 0; i < model.FieldTable.dats.Count; i++)
            {
                var s1 = new SourceGrid.Cells.Header(model.FieldTable.dats[i].字段名);
                DetailGrid[0, i + 1] = s1;
            }
            // Falls back to the first data row when no row matches sel_zspath.
            int rowinde = 1;
            int j = 1;
            for (int i = 0; i < model.WorkingRoot.Sections.Count; i++)
            {
                var relation = model.WorkingRoot.Sections[i];
                // The comparison is by list reference, so only the exact list instance passed by
                // AddLayerRow or EditSelectedRow selects its row.
                if (relation.Keys == sel_zspath)
                {
                    rowinde = j;
                }
                int h = 1;
                DetailGrid[j, 0] = new SourceGrid.Cells.Header(j.ToString());
                // WriteBackGridValues, GetSelectedHousehold and the delete and reset actions all
                // depend on this Tag to find the row's data.
                DetailGrid[j, 0].Tag = relation;
                var items = relation.Keys;
                for (int k = 0; k < model.FieldTable.dats.Count; k++)
                {
                    var c1 = new SourceGrid.Cells.Cell(model.WorkingRoot.GetValueByHeader(items, model.FieldTable.dats[k].字段名));
                    // Section rows get no editor in the Code column, so Code is read-only there.
                    // Member rows at 202 always get editor c, Code included.
                    if (model.FieldTable.dats[k].字段名 == "Code")
                    {
                        c1.View = codeView;
                    }
                    else
                    {
                        c1.Editor = c;
                        c1.View = editableView;
                    }
                    DetailGrid[j, k + 1] = c1;
                }
                h++;
                j++;

                // Member rows follow their section directly, so j advances once per member,
                // matching the row count passed to Redim.
                for (int k = 0; k < relation.Members.Count; k++)
                {
                    DetailGrid[j, 0] = new SourceGrid.Cells.Header(j.ToString());
                    var relation1 = relation.Members[k];
                    DetailGrid[j, 0].Tag = relation1;
                    if (relation1.Values == sel_zspath)
                    {
                        rowinde = j;
                    }
                    var items1 = relation.Members[k].Values;
                    for (int kk1 = 0; kk1 < model.FieldTable.dats.Count; kk1++)
                    {
                        var c1 = new SourceGrid.Cells.Cell(model.WorkingRoot.GetValueByHeader(items1, model.FieldTable.dats[kk1].字段名));
                        c1.Editor = c;
                        c1.View = memberView;
                        DetailGrid[j, kk1 + 1] = c1;
                    }
                    h++;
                    j++;
                }
            }
            AutoSizeColumns();
            HostPanel.SetDetailGridTracking(true);

            // Runs the host's selection handler once with null arguments now that tracking is back
            // on.
            HostPanel.OnDetailSelectionChanged(null, null);
            // Rows are touched only when at least one section exists, because otherwise row 1 does
            // not exist. Row 1 is deselected first, then the matched row is selected.
            if (model.WorkingRoot.Sections.Count >= 1)
            {
                DetailGrid.Selection.SelectRow(1, false);
                DetailGrid.Selection.SelectRow(rowinde, true);
            }
        }
        /// <summary>
        /// 自动调整列宽度
        /// </summary>
        private void AutoSizeColumns()
        {
            // Sizes the header plus at most the first 10 data rows to bound the cost. With 50 data
            // rows the range covers rows 0 to 10. An empty grid or one with no columns is skipped.
            int lenth = this.DetailGrid.Rows.Count - 1;
            if (lenth > 10)
            {
                lenth = 10;
            }
            if (this.DetailGrid.Columns.Count <= 0 || lenth <= 0)
            {
                return;
            }
            this.DetailGrid.AutoSizeCells(new SourceGrid.Range(0, 0, lenth, this.DetailGrid.Columns.Count - 1));
        }

        /// <summary>
        /// 表格内容写回属性数据
        /// </summary>
        private void WriteBackGridValues()
        {
            // Sets the IsLoaded flag that ApplySelection checks before saving a target it switches
            // away from.
            CurrentTarget.Editor.IsLoaded = true;
            // Row 0 is the header. Column j is written to list index j-1 because column 0 holds
            // the row header, so each list needs at least ColumnsCount-1 entries. Missing cells
            // and null values become "".
            for (int i = 1; i < DetailGrid.RowsCount; i++)
            {
                List<string> anay;
                if (this.DetailGrid[i, 0].Tag is Household)
                {
                    anay = (this.DetailGrid[i, 0].Tag as Household).Keys;
                }
                else
                {
                    // Any Tag that is not a Household is treated as a HouseholdMember.
                    anay = (this.DetailGrid[i, 0].Tag as HouseholdMember).Values;
                }
                for (int j = 1; j < DetailGrid.ColumnsCount; j++)
                {
                    string items = "";
                    if (this.DetailGrid[i, j] == null)
                    {
                        items = "";
                    }
                    else if (this.DetailGrid[i, j].Value != null)
                    {
                        items = this.DetailGrid[i, j].Value.ToString();
                    }
                    anay[j - 1] = items;
                }
            }
        }

        /// <summary>
        /// 设置当前工作组中左侧选择组
        /// </summary>
        /// <param name="a">是否强制重建</param>
        public void ApplySelection(bool a = false)
        {
            int target = -1;
            // Only the first selected row from row 1 on is used. Its table is rebuilt when it has
            // no WorkingRoot or when the caller forces it.
            for (int i = 1; i < LayerListGrid.RowsCount; i++)
            {
                if (!LayerListGrid.Selection.IsSelectedRow(i))
                {
                    continue;
                }
                CurrentTarget = LayerListGrid[i, 0].Tag as CadLabelTag;
                if (CurrentTarget.Editor.WorkingRoot == null | a)
                {
                    this.CurrentTarget.Editor.RebuildTable();
                }
                target = i;
                break;
            }
            if (target == -1 || lastTargetRow == target)
            {
                return;
            }

            if (CurrentTarget == null)
            {
                return;
            }

            currentTargetRow = target;

            // A forced call on the same target rebuilds the table but does not redraw the grid,
            // because the grid is rebuilt only when the target object changes.
            if (lastTarget != CurrentTarget)
            {
                if (lastTarget != null && lastTarget.editor != null && lastTarget.editor.IsLoaded)
                {
                    lastTarget.editor.SaveTable();
                }
                this.RebuildGrid();
            }
            lastTarget = CurrentTarget;
        }
        /// <summary>
        /// 重新载入当前图层数据
        /// </summary>
        public void ReloadTargetData()
        {
            // Replaces the working root with a structural clone of CachedRoot, which discards
            // unsaved grid edits. The grid is then rebuilt, and writing back makes the lists match
            // the displayed text, so null values become "".
            CurrentTarget.editor.WorkingRoot = CurrentTarget.editor.CachedRoot.CloneStructure();
            RebuildGrid();
            WriteBackGridValues();
        }

        /// <summary>
        /// 增加属性
        /// </summary>
        public void AddLayerRow()
        {
            // The new section has one entry per field, with "label" in the Code field and ""
            // elsewhere. The same list is passed to RebuildGrid so that the new row ends up
            // selected.
            List<string> items = new List<string>();
            for (int i = 0; i < CurrentTarget.Editor.FieldTable.dats.Count; i++)
            {
                if (CurrentTarget.Editor.FieldTable.dats[i].字段名 == "Code")
                {
                    items.Add("label");
                    continue;
                }
                items.Add("");
            }
            CurrentTarget.Editor.WorkingRoot.Sections.Add(new Household(items));
            CurrentTarget.Editor.WorkingRoot.FillEmptyCells(true);
            RebuildGrid(items);
        }


        /// <summary>
        /// 重置选中属性项
        /// </summary>
        public void EditSelectedRow()
        {
            // A member row resolves to its owner, so the reset always acts on the section row.
            if (GetSelectedRowIndex() == -1)
            {
                return;
            }
            Household item;
            if (DetailGrid[GetSelectedRowIndex(), 0].Tag is Household)
            {
                item = DetailGrid[GetSelectedRowIndex(), 0].Tag as Household;
            }
            else
            {
                item = (DetailGrid[GetSelectedRowIndex(), 0].Tag as HouseholdMember).GetOwner();
            }
            List<string> liss = new List<string>();

            for (int j = 0; j < CurrentTarget.Editor.FieldTable.dats.Count; j++)
            {
                liss.Add("");
            }
            // Every key, Code included, becomes "", and passing liss to RebuildGrid keeps that
            // section selected.
            item.Keys = liss;
            RebuildGrid(liss);
        }
        /// <summary>
        /// 获取属性表选区的起始位置
        /// </summary>
        /// <param name="a">起始列</param>
        /// <returns>起始行，无选区时为-1</returns>
        private int GetSelectionStart(out int a)
        {
            SourceGrid.Position tmpRow;
            SourceGrid.RangeRegion temp;
            // Reads the host's detail grid selection and returns the start of the first range.
            temp = HostPanel.DetailGrid.Selection.GetSelectionRegion();
            if (temp.Count < 1)
            {
                a = -1;
                return -1;
            }
            tmpRow = temp[0].Start;
            a = tmpRow.Column;
            return tmpRow.Row;
        }
        /// <summary>
        /// 删除属性项
        /// </summary>
        public void DeleteSelectedRow()
        {
            if (GetSelectedRowIndex() == -1)
            {
                RalvoDor.UiHelper.qpk气泡框(DetailGrid, "请点选需要删除的属性项");
                return;
            }
            // Deleting a member row removes only that member from its owner. A section row is
            // removed unless it is the last one.
            Household item = DetailGrid[GetSelectedRowIndex(), 0].Tag as Household;
            if (item == null)
            {
                HouseholdMember member = DetailGrid[GetSelectedRowIndex(), 0].Tag as HouseholdMember;
                item = member.GetOwner();
                item.Members.Remove(member);
            }
            else
            {
                // The last section is kept: a message is shown and the first data row is
                // reselected instead.
                if (CurrentTarget.Editor.WorkingRoot.Sections.Count == 1)
                {
                    RalvoDor.UiHelper.qpk气泡框(DetailGrid, "至少保留一条属性记录。");
                    DetailGrid.Selection.SelectRange(new SourceGrid.Range(1, 1, 1, DetailGrid.ColumnsCount - 1), true);
                    return;
                }
                CurrentTarget.Editor.WorkingRoot.Sections.Remove(item);
            }

            // Captured before RebuildGrid, which changes the selection. After the rebuild the
            // cursor moves up one row when it was at row 2 or below and is clamped to the last
            // row; deleting row 5 selects row 4, and row 1 stays row 1.
            int selRow = GetSelectedRowIndex();
            RebuildGrid();
            DetailGrid.Selection.ResetSelection(false);
            if (selRow >= 2)
            {
                selRow--;
            }
            if (selRow >= DetailGrid.Rows.Count)
            {
                selRow = DetailGrid.RowsCount - 1;
            }

            DetailGrid.Selection.SelectRange(new SourceGrid.Range(selRow, 1, selRow, DetailGrid.ColumnsCount - 1), true);
        }

        /// <summary>
        /// 读取表格内容到属性数据
        /// </summary>
        public void ReadGridValues()
        {
            // Public entry point for the same write-back that cell validation triggers.
            WriteBackGridValues();
        }
        public void ScheduleCadUpdate()
        {
            // ShowTargetBodies runs under the CAD lock, the display is updated, and then
            // PickEntities is queued on the engine's sleep-run queue with the argument 100.
            SkyGIS.o.LockCAD_t(new SkyGIS.o.ObjMangFunction(ShowTargetBodies), true, true);
            SkyGIS.o.Update();
            SkyGIS.o.e.eve.sRun.AddFunOne(new LanriNex.Engine.Exp.SleepRun.RunFun(PickEntities), 100);
        }
        public void FlushSelectedNode()
        {
            // Needs SelectedNode, which RefreshSelection sets.
            SelectedNode.Store.DeleteSelectedRows();
        }

        //只显示当前图层的构件实体
        private void ShowTargetBodies(object sender)
        {
            // Hides every entity on the zrzLayers layers, then makes visible each body of every
            // building of the current target. Source must be a ParcelBuilding for fi to be usable.
            List<String> zr = new List<string>();
            zr.AddRange(RalvoDor.AppHost.AppContext.zrzLayers);
            LandParcels.ParcelBuilding fi = CurrentTarget.Source as LandParcels.ParcelBuilding;

            foreach (Autodesk.AutoCAD.DatabaseServices.Entity s in SkyGIS.o.d.layer.GetLayerEndID(zr.ToArray()))
            {
                s.Visible = false;
            }

            foreach (BuildingFloors.BuildingModel2 tt in fi.Buildings)
            {
                tt.ObjData.ForBody(delegate (SkyGIS.Engine.CadDatOp.ObjDat body, SkyGIS.Engine.CadDatOp.ObjDat par)
                {
                    // Opened for write because Visible is changed.
                    var en = SkyGIS.o.GetEn_(body.en.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
                    if (en != null)
                    {
                        en.Visible = true;
                    }
                });
            }
        }

        //选择实体
        private void PickEntities()
        {
            SkyGIS.o.LockCAD_t(new SkyGIS.o.ObjMangFunction(AddPickedBuildings), true, true);
        }

        //隐藏非本组的实体，并加入选中的构件
        private void AddPickedBuildings(object sender)
        {
            List<String> zr = new List<string>();

            // Records the layers that are on before the prompt so the list can be passed back to
            // SetLayerVis once the selection ends.
            foreach (LanriNex.Engine.Exp.Layer cs in SkyGIS.o.d.layer.layers)
            {
                if (cs.IsOff == true)
                {
                    continue;
                }
                zr.Add(cs.Name);
            }

            List<String> zr2 = new List<string>();
            zr2.AddRange(RalvoDor.AppHost.AppContext.zrzLayers);
            SkyGIS.o.d.layer.SetLayerVis(false, zr2, "", "", "", "");
            // The panel is disabled while the user picks objects in the drawing and is re-enabled
            // right after.
            HostPanel.Enabled = false;

            List<Autodesk.AutoCAD.DatabaseServices.ObjectId> objs = SkyGIS.o.e.sel.SelectObjs("");

            HostPanel.Enabled = true;
            SkyGIS.o.d.layer.SetLayerVis(false, zr, "", "", "", "");

            // With nothing picked, the entities on the zrzLayers layers are made visible again
            // before returning, as on every exit below.
            if (objs.Count == 0)
            {
                foreach (Autodesk.AutoCAD.DatabaseServices.Entity s in SkyGIS.o.d.layer.GetLayerEndID(zr2.ToArray()))
                {
                    s.Visible = true;
                }
                return;
            }

            var fi = CurrentTarget.Source as LandParcels.ParcelBuilding;
            List<BuildingFloors.BuildingModel2> model = new List<BuildingFloors.BuildingModel2>();
            foreach (var tt in fi.Buildings)
            {
                foreach (SkyGIS.Engine.CadDatOp.ObjDat zsobj in tt.ObjData.GetBodyDat())
                {
                    // Bodies are matched to picked objects by OldId. A building is added when any
                    // of its bodies was picked, and the break adds it at most once.
                    if (objs.Where(x => x.OldId == zsobj.en.ObjectId.OldId).Count() == 0)
                    {
                        continue;
                    }

                    model.Add(tt);
                    break;
                }
            }
            if (model.Count() == 0)
            {
                SkyGIS.o.e.sel.OutMsg("未找到相应构件!");
                foreach (Autodesk.AutoCAD.DatabaseServices.Entity s in SkyGIS.o.d.layer.GetLayerEndID(zr2.ToArray()))
                {
                    s.Visible = true;
                }
                return;
            }
            // The matched buildings are handed to the store of the household chosen in
            // RefreshSelection.
            SelectedNode.Store.AddMissingEntities(model);

            foreach (Autodesk.AutoCAD.DatabaseServices.Entity s in SkyGIS.o.d.layer.GetLayerEndID(zr2.ToArray()))
            {
                s.Visible = true;
            }
        }
    }
}
