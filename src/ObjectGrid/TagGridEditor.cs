/*
 * Shows a list of SensorReading items in a three-column SourceGrid on the host panel's bottom
 * grid, with a row number, a label and a raw value, and stores that list as a delimited string.
 * RebuildGrid redraws every row from Items and checks each label against the buildings of
 * Host.CurrentTarget through MatchLayer, marking labels and values that fail with warningView.
 * Cell edits come back through OnEditorValidated into ApplyGridEdits, which writes every row back
 * into its SensorReading. Attach must run before any grid method, because they all read Host.
 * SerializeItems and Deserialize turn Items into text and back using the two static separators.
 */
using Telemetry;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BuildingFloors;
using SourceGrid;
using SourceGrid.Cells;
using CadLayerPanel;

namespace ObjectGrid
{
    partial class TagGridEditor
    {

        /// <summary>
        /// 属性数据
        /// </summary>
        public List<SensorReading> Items;

        /// <summary>
        /// 直接属性分割符
        /// </summary>
        public static char FieldSeparator;

        /// <summary>
        /// 不同属性之间分隔符
        /// </summary>
        public static char RecordSeparator;

        /// <summary>
        /// 主界面
        /// </summary>
        public LayerPanelView Host;

        /// <summary>
        /// 默认渲染：字体
        /// </summary>
        private SourceGrid.Cells.Views.Cell normalView;

        /// <summary>
        /// 突出渲染：红字粉底
        /// </summary>
        private SourceGrid.Cells.Views.Cell warningView;

        /// <summary>
        /// 当前选中属性规则
        /// </summary>
        public SensorReading SelectedItem;

        /// <summary>
        /// Sets the two separators once for the whole type, and SerializeItems and Deserialize both
        /// depend on them; the Bootstrap calls run before the separators are assigned.
        /// </summary>
        static TagGridEditor()
        {
            Bootstrap3.StaticInitializer.Initialize();
            Bootstrap2.Bootstrapper.Flush();
            // Neither separator character can appear inside a label, raw value or value text,
            // because Deserialize splits on every occurrence of it.
            FieldSeparator = '`';
            RecordSeparator = '※';

        }

        /// <summary>
        /// Items starts empty, so Deserialize can add to it and RebuildGrid can count it without a
        /// null check.
        /// </summary>
        public TagGridEditor()
        {
            Bootstrap2.Bootstrapper.Flush();

            Items = new List<SensorReading>();
        }
        /// <summary>
        /// 视图:按实体编号查找图层名
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="layerName"></param>
        /// <returns></returns>
        bool FindLayerByObjectId(string ids, out string layerName)
        {
            // Scans the buildings of the current target and compares each entity's OldId, as text,
            // with ids. It returns the first match's resolved script value in layerName, or false
            // and an empty string if none match. CurrentTarget.Source must be a ParcelBuilding,
            // because the `as` cast yields null for any other type.
            var result = false;
            layerName = "";
            var entMapper = Host.CurrentTarget.Source as LandParcels.ParcelBuilding;
            foreach (var ent in entMapper.Buildings)
            {
                var id = GetObjectId(ent.ObjData.en);
                var idOld = id.OldId;
                if (idOld.ToString() == ids)
                {
                    layerName = ent.ResolveScriptValue();
                    result = true;
                    break;
                }
            }
            return result;
        }


        /// <summary>
        /// 视图:判断实体是否符合图层规则
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="curLayerName">匹配实体的编号</param>
        /// <param name="newLayerName">匹配实体的图层名</param>
        /// <returns></returns>
        bool MatchLayer(string ids, out string curLayerName, out string newLayerName)
        {
            // Looks for the first building whose resolved script value equals ids. On a match it
            // returns that value as newLayerName and the entity's OldId text as curLayerName. On
            // no match both outputs stay empty.
            var result = false;
            newLayerName = "";
            curLayerName = "";
            var entMapper = Host.CurrentTarget.Source as LandParcels.ParcelBuilding;

            foreach (var ent in entMapper.Buildings)
            {
                var layerName = (string)GetEntityHandle(ent);
                int layerNum;
                int idsNum;
                bool matched;
                // Compares as integers when both sides parse, so "007" and "7" match and the
                // building's "7" is returned. Otherwise the comparison is exact and
                // case-sensitive, so "A1" does not match "a1".
                if (int.TryParse(layerName, out layerNum) && int.TryParse(ids, out idsNum))
                {
                    matched = layerNum == idsNum;
                }
                else
                {
                    matched = layerName == ids;
                }
                if (matched)
                {
                    newLayerName = layerName;
                    // Reaches the entity's ObjectId through ObjData.en, as FindLayerByObjectId
                    // does, but by way of the cast helpers below.
                    curLayerName = GetObjectId(GetDataObject(ent.ObjData)).OldId.ToString();
                    result = true;
                    break;
                }
            }

            return result;
        }
        #region 单元格属性
        /// <summary>
        /// 界面属性单元格：颜色突出（突出与不符合的实体不一致的属性）
        /// </summary>
        /// <param name="cell"></param>
        void UpdateValueCellView(SourceGrid.Cells.Cell cell)
        {
            // A null value is first replaced by a string-table text, so the ToString call below
            // cannot fail on null.
            if (cell.Value == null)
            {
                cell.Value = StringTable.StringTable.GetStringByToken(3556);
            }
            var i = 0d;
            // TryParse leaves i at 0 when parsing fails. Only values that parse above zero get
            // normalView: "2.5" is shown normally, while "0", "-1" and "abc" all get warningView.
            double.TryParse(cell.Value.ToString(), out i);
            if (i > 0)
            {
                cell.View = normalView;
            }
            else
            {
                cell.View = warningView;
            }
        }
        #endregion

        /// <summary>
        /// Stores the host and draws the grid with no selection list, so the first data row is
        /// selected if any exist.
        /// </summary>
        public void Attach(LayerPanelView a)
        {
            Host = a;
            RebuildGrid(null);
        }
        /// <summary>
        /// 显示或刷新选项卡界面
        /// </summary>
        public void RebuildGrid(List<SensorReading> selectedItems = null)
        {

            // Both views are created once and shared by every cell that uses them; warningView
            // shows red text on a pink background.
            if (normalView == null)
            {
                normalView = new SourceGrid.Cells.Views.Cell();
                warningView = new SourceGrid.Cells.Views.Cell();
                warningView.ForeColor = Color.Red;
                warningView.BackColor = Color.LightPink;
            }

            // SelectedItem is cleared and tracking is switched off until the grid is rebuilt.
            // Tracking is switched back on below, and then OnSecondarySelectionChanged is called
            // once explicitly.
            SelectedItem = null;
            Host.HostPanel.SetSecondaryGridTracking(false);
            var sg_AttrView = Host.HostPanel.BottomGrid;
            sg_AttrView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            sg_AttrView.FixedRows = 1;
            sg_AttrView.FixedColumns = 1;
            sg_AttrView.SelectionMode = SourceGrid.GridSelectionMode.Row;
            sg_AttrView.Selection.EnableMultiSelection = true;
            sg_AttrView.Font = new System.Drawing.Font(StringTable.StringTable.GetStringByToken(1556), 9);
            // Redim(0, 0) drops all old cells before the resize to one header row plus one row per
            // item, by 3 columns.
            sg_AttrView.Redim(0, 0);
            sg_AttrView.Redim(Items.Count + 1, 3);
            // The grid's Tag points back to this editor, so code that holds only the grid can
            // reach it.
            sg_AttrView.Tag = this;

            #region 顶部标题栏
            var cell = new SourceGrid.Cells.Header(StringTable.StringTable.GetStringByToken(24282));
            sg_AttrView[0, 0] = cell;
            var cell1 = new SourceGrid.Cells.Header(StringTable.StringTable.GetStringByToken(24700));
            var cell2 = new SourceGrid.Cells.Header(StringTable.StringTable.GetStringByToken(24300));
            sg_AttrView[0, 1] = cell1;
            sg_AttrView[0, 2] = cell2;
            #endregion

            #region 主体
            // One TextBox editor serves the label and value cells of every row. Its Validated
            // event rewrites all rows through ApplyGridEdits, not only the row that was edited.
            var editor = new SourceGrid.Cells.Editors.TextBox(typeof(string));
            editor.Validated += OnEditorValidated;
            var nIndex = 0;
            for (int i = 0; i < Items.Count; i++)
            {
                nIndex = i + 1;

                var cellIndex = new Header((nIndex).ToString());
                // Column 0's Tag is how GetSelectedTag and ApplyGridEdits get a row's
                // SensorReading back, so every data row must set it.
                cellIndex.Tag = Items[i];//关联对象
                var layer1 = Items[i].Label;
                var thisStr = "";
                var new1 = "";
                // Shows the item's label, replaced by the matched building value when one exists.
                // A label "07" with a building resolving to "7" shows "7". The item's own Label
                // stays unchanged until ApplyGridEdits runs.
                var r = MatchLayer(layer1, out thisStr, out new1);
                var cellCurLayer = new Cell(Items[i].Label);
                if (r)
                {
                    cellCurLayer.Value = new1;
                }
                var cell4 = new Cell(Items[i].RawValue);
                UpdateValueCellView(cell4);
                if (!r)
                {
                    cellCurLayer.View = warningView;
                }
                cellCurLayer.Editor = editor;
                cell4.Editor = editor;

                sg_AttrView[i + 1, 0] = cellIndex;
                sg_AttrView[i + 1, 1] = cellCurLayer;//新图层
                sg_AttrView[i + 1, 2] = cell4;
                if (selectedItems != null)
                {
                    // Rows are reselected when their item is the same instance as one in
                    // selectedItems; AddMissingEntities uses this to select the rows it just
                    // added.
                    if (selectedItems.Where(t => t == this.Items[i]).Count() >= 1)
                    {
                        sg_AttrView.Selection.SelectRow(i + 1, true);
                    }
                }
            }
            #endregion
            sg_AttrView.AutoSizeCells();
            // Only a null selection list falls back to selecting row 1. An empty list, such as
            // AddMissingEntities adding nothing, leaves no row selected.
            if (Items.Count >= 1 && selectedItems == null)
            {
                sg_AttrView.Selection.SelectRow(1, true);
            }
            Host.HostPanel.SetSecondaryGridTracking(true);
            Host.HostPanel.OnSecondarySelectionChanged(null, null);
            // An empty list collapses the second panel of both the filter split and the preview
            // split. A non-empty list expands only the filter split and pushes the current
            // selection into SelectedItem and the entity display. The splitters are laid out again
            // only when the filter split actually changed state.
            var oldCollapsed = Host.HostPanel.FilterSplit.Panel2Collapsed;
            if (Items.Count == 0)
            {
                Host.HostPanel.FilterSplit.Panel2Collapsed = true;
                Host.HostPanel.PreviewSplit.Panel2Collapsed = true;
            }
            else
            {
                Host.HostPanel.FilterSplit.Panel2Collapsed = false;
                OnSelectionChanged(null, null);
            }
            if (oldCollapsed != Host.HostPanel.FilterSplit.Panel2Collapsed)
            {
                Host.HostPanel.LayoutSplitters();
            }
        }

        /// <summary>
        /// 选中行变化：更新实体显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnSelectionChanged(object sender, RangeRegionChangedEventArgs e)
        {
            // Returns early when no row is selected and keeps the previous SelectedItem. Otherwise
            // it passes the selected item's Value, cast to FloorListPanel, to BindSelection
            // together with the host and the item.
            var selectedLayer = GetSelectedTag(Host.HostPanel.BottomGrid, out ICell c1);
            if (selectedLayer == null)
            {
                return;
            }
            SelectedItem = selectedLayer as SensorReading;
            InvokeChangeHandler(SelectedItem.Value, Host, SelectedItem);//更新实体显示
        }
        /// <summary>
        /// 单元格属性值变化：向数据中更新信息（被编辑对象导出到界面，界面编辑修改并保存数据到内存，此函数会自动被执行）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnEditorValidated(object sender, CellContextEventArgs e)
        {
            // Runs once for each validated edit and always processes the whole grid.
            ApplyGridEdits();
        }
        private void ApplyGridEdits()
        {
            var sgLayerMap = Host.HostPanel.BottomGrid;
            // Starts at row 1 to skip the header row. Each row's item comes from the Tag of its
            // column-0 cell.
            for (int nRow = 1; nRow < sgLayerMap.Rows.Count; nRow++)
            {
                var map = sgLayerMap[nRow, 0].Tag as SensorReading;

                var newLayerName = ToText(sgLayerMap[nRow, 1].Value);

                var curLayerName = "";
                string newLayerName2 = "";
                // A label that matches a building is normalised to the building's value in both
                // the item and the cell, for example "07" becoming "7". A label with no match
                // keeps the item's old Label and only gets warningView.
                if (MatchLayer(newLayerName, out curLayerName, out newLayerName2))
                {
                    map.Label = newLayerName2;
                    sgLayerMap[nRow, 1].Value = newLayerName2;
                    var cellView = sgLayerMap[nRow, 1] as SourceGrid.Cells.Cell;
                    cellView.View = normalView;
                }
                else
                {
                    var cellView = sgLayerMap[nRow, 1] as SourceGrid.Cells.Cell;
                    cellView.View = warningView;
                }
                // The raw value is copied back for every row whether or not the label matched, and
                // its cell is recoloured by the positive-number rule.
                map.RawValue = ToText(sgLayerMap[nRow, 2].Value);
                UpdateValueCellView(sgLayerMap[nRow, 2] as SourceGrid.Cells.Cell);
            }
            // IsLoaded is set on the target's editor here, and again after AddMissingEntities and
            // DeleteSelectedRows change Items.
            Host.CurrentTarget.Editor.IsLoaded = true;

        }
        private string ToText(object obj)
        {
            // An empty cell is written back as an empty string instead of throwing on ToString.
            if (obj == null)
            {
                return "";
            }
            return obj.ToString();
        }
        /// <summary>
        /// 将尚未列出的实体加入属性列表
        /// </summary>
        /// <param name="entities"></param>
        public void AddMissingEntities(List<BuildingModel2> entities)
        {
            // Adds an item for each entity whose resolved script value is not already an exact,
            // case-sensitive Label. This check is not numeric, unlike MatchLayer. Items grows
            // inside the loop, so two entities with the same value add only one item. The grid is
            // then rebuilt with only the new rows selected.
            var addedItems = new List<SensorReading>();
            foreach (var id in entities)
            {
                var matchCount = Items.Where(t => t.Label == id.ResolveScriptValue()).Count();
                if (matchCount == 0)
                {
                    var id2 = new SensorReading();
                    id2.Label = id.ResolveScriptValue();
                    // New items start with a default raw value taken from the string table.
                    id2.RawValue = StringTable.StringTable.GetStringByToken(3556);
                    Items.Add(id2);

                    //新增加的项目
                    addedItems.Add(id2);
                }
            }
            Host.CurrentTarget.Editor.IsLoaded = true;
            RebuildGrid(addedItems);
        }
        /// <summary>
        /// 获取选择的图层编码或名称的显示链接
        /// </summary>
        /// <param name="sg_LayerMap"></param>
        /// <returns></returns>
        public static object GetSelectedTag(Grid sg_LayerMap, out ICell c1)
        {
            // Reads only the first range of the selection and its first cell. It returns the Tag
            // of column 0 in that row, and gives the column-0 cell in c1. With no selection, or a
            // first cell that is not a Cell, it returns null and c1 is null.
            Cell selectedCell = null;
            c1 = null;
            //此操作需要在属性填写结束之后做
            foreach (Range r in sg_LayerMap.Selection.GetSelectionRegion())
            {
                PositionCollection positions = r.GetCellsPositions();
                selectedCell = sg_LayerMap[positions[0]] as Cell;
                if (selectedCell == null)
                {
                    c1 = null;
                    return null;
                }
                c1 = sg_LayerMap[selectedCell.Row.Index, 0];
                break;
            }
            if (selectedCell == null)
            {
                return null;
            }
            return c1.Tag;
        }
        /// <summary>
        /// 删除选中行对应的属性项
        /// </summary>
        public void DeleteSelectedRows()
        {
            //如果选中了行，则删除
            var sg_LayerMap = Host.HostPanel.BottomGrid;
            // Deletes only the item of the first selected row, even when several rows are
            // selected.
            var selectedLayer = GetSelectedTag(sg_LayerMap, out ICell c1);
            if (selectedLayer == null)
            {
                return;
            }
            if (!(selectedLayer is SensorReading))
            {
                return;
            }
            var selectedId = selectedLayer as SensorReading;
            Items.Remove(selectedId);
            Host.CurrentTarget.Editor.IsLoaded = true;
            // The row index is saved before RebuildGrid, because the rebuild replaces every cell.
            var curRowIdx = c1.Row.Index;

            RebuildGrid();
            // Clamps the saved row to the new grid. Deleting the last of 3 items at row 3 leaves
            // RowsCount 3, so row 2 is selected. Deleting the only item leaves index 0, the
            // header, so nothing is selected.
            if (curRowIdx >= sg_LayerMap.RowsCount)
            {
                curRowIdx = sg_LayerMap.RowsCount - 1;
            }
            if (curRowIdx > 0)
            {
                // The rebuild has already selected row 1, so the selection is reset before the
                // saved row is selected.
                sg_LayerMap.Selection.ResetSelection(false);
                sg_LayerMap.Selection.SelectRow(curRowIdx, true);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string ToString2()
        {
            // Returns the same text as SerializeItems applied to this editor.
            return SerializeItems(this);
        }
        /// <summary>
        /// 属性规则序列化
        /// </summary>
        /// <param name="mLayerOldAttr"></param>
        /// <returns></returns>
        public static string SerializeItems(TagGridEditor mLayerOldAttr)
        {
            // Each item is formatted with a string-table format string. It receives the label, the
            // field separator, the raw value, the field separator again, the value text, and a
            // record separator that is left out for the last item. An empty Items list gives an
            // empty string.
            string result = "";
            for (int i = 0; i < mLayerOldAttr.Items.Count; i++)
            {
                var mode = "";
                if (i != (mLayerOldAttr.Items.Count - 1))
                {
                    mode = RecordSeparator + "";
                }
                var resulti = string.Format(StringTable.StringTable.GetStringByToken(24364),
                    mLayerOldAttr.Items[i].Label, FieldSeparator, mLayerOldAttr.Items[i].RawValue, FieldSeparator, mLayerOldAttr.Items[i].GetValueText(),
                    mode);
                result += resulti;
            }
            return result;
        }

        /// <summary>
        /// 将属性设置从字符串恢复出来
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static TagGridEditor Deserialize(string data)
        {
            // Splits the text into records and each record into fields. A record with fewer than
            // two fields is skipped, so an empty string gives an editor with no items. The
            // returned editor has no Host, so Attach must run before any grid method.
            var result = new TagGridEditor();
            var records = data.Split(RecordSeparator);
            for (int i = 0; i < records.Length; i++)
            {
                var datai = records[i].Split(FieldSeparator);
                if (datai.Length < 2)
                {
                    continue;
                }

                var attrMap = new SensorReading();
                attrMap.Label = datai[0];
                attrMap.RawValue = (datai[1]);
                // The third field is optional and goes through AssignValue; any fields after the
                // third are ignored.
                if (datai.Length >= 3)
                {
                    attrMap.AssignValue((datai[2]));
                }

                result.Items.Add(attrMap);
            }
            return result;
        }

        #region 内部函数
        /// <summary>
        /// Returns true on every call; NoInlining keeps each call a real method call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue()
        {
            return true;
        }

        /// <summary>
        /// Returns false on every call; like AlwaysTrue it is never inlined.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse()
        {
            return false;
        }
        /// <summary>
        /// Effect：获取DBObject对象的ObjectId属性
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal Autodesk.AutoCAD.DatabaseServices.ObjectId GetObjectId(object a)
        {
            // Casts to DBObject, so an argument of another type throws InvalidCastException and a
            // null argument throws NullReferenceException.
            return ((Autodesk.AutoCAD.DatabaseServices.DBObject)a).ObjectId;
        }
        /// <summary>
        /// Effect：调用BuildingModel2对象的ResolveScriptValue方法
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal object GetEntityHandle(object a)
        {
            // The result is a string returned as object, and MatchLayer casts it back to string.
            return ((BuildingModel2)a).ResolveScriptValue();
        }
        /// <summary>
        /// Effect：获取ObjDat对象的en属性
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal object GetDataObject(object a)
        {
            // Returns the en member of an ObjDat; MatchLayer passes the result to GetObjectId.
            return ((SkyGIS.Engine.CadDatOp.ObjDat)a).en;
        }
        /// <summary>
        /// Effect：对象cell的值赋值
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal void SetCellValue(object a, object b)
        {
            ((Cell)a).Value = b;
        }
        /// <summary>
        /// Effect：对象cell获取值
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal object GetCellValue(object a)
        {
            // Requires a concrete Cell, while GetCellContent below accepts any ICell.
            return ((Cell)a).Value;
        }
        /// <summary>
        /// Effect：更新对象cell的视图属性
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal void SetCellView(object a, object b)
        {
            ((SourceGrid.Cells.Virtual.CellVirtual)a).View = (SourceGrid.Cells.Views.IView)b;
        }
        /// <summary>
        /// Effect：调用FloorListPanel对象的BindSelection方法
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal void InvokeChangeHandler(object a, object b, object c)
        {
            ((FloorEditing.FloorListPanel)a).BindSelection((LayerPanelView)b, (SensorReading)c);
        }
        /// <summary>
        /// Effect：访问对象sgLayerMap的某个位置元素
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal object GetGridCell(object a, int b, int c)
        {
            // Takes the row index first and the column index second, matching the grid indexer.
            return ((Grid)a)[b, c];
        }
        /// <summary>
        /// Effect：获取cell的值
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal object GetCellContent(object a)
        {
            // Works through the ICell interface, so header and data cells both qualify.
            return ((ICell)a).Value;
        }
        /// <summary>
        /// Effect：对对象cell进行赋值
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal void SetCellContent(object a, object b)
        {
            ((ICell)a).Value = b;
        }
        /// <summary>
        /// Effect：获取sg_LayerMap对象的Selection属性
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal object GetSelection(object a)
        {
            // Casts to GridVirtual, which Grid derives from, so a Grid can be passed.
            return ((GridVirtual)a).Selection;
        }
        /// <summary>
        /// Effect：释放r对象
        /// </summary>
        /// <param name="a"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal void DisposeObject(object a)
        {
            ((IDisposable)a).Dispose();
        }
        /// <summary>
        /// Effect：获取对象c1的Row属性
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal object GetCellRow(object a)
        {
            // Returns the RowInfo for the cell's row; GetRowIndex turns it into a number.
            return ((ICell)a).Row;
        }
        /// <summary>
        /// Effect：获取RowInfo对象的Index属性
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal int GetRowIndex(object a)
        {
            // The index counts the header row, so the first data row is 1.
            return ((RowInfo)a).Index;
        }
        /// <summary>
        /// Effect：获取Grid对象的RowsCount属性
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal int GetRowCount(object a)
        {
            // The count includes the header row, so a grid with n items reports n + 1.
            return ((Grid)a).RowsCount;
        }
        /// <summary>
        /// Effect：调用IGridSelection对象的SelectRow方法
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal void SelectRowOf(object a, int b, bool c)
        {
            ((SourceGrid.Selection.IGridSelection)a).SelectRow(b, c);
        }
        /// <summary>
        /// Effect：获取属性项的值文本
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal object GetItemText(object a)
        {
            // Makes the same GetValueText call that SerializeItems makes directly for the third
            // field.
            return ((SensorReading)a).GetValueText();
        }


        /// <summary>
        /// Effect：格式化字符串
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal object FormatText(object a, object b)
        {
            // The second argument must already be an object array; any other type throws
            // InvalidCastException.
            return string.Format((string)a, (object[])b);
        }
        /// <summary>
        /// Effect：获取List集合mLayerOldAttr对象的Count数量
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal int GetListCount(object a)
        {
            // Reads Count from a List<SensorReading>, such as Items.
            return ((List<SensorReading>)a).Count;
        }
        /// <summary>
        /// Effect：调用字符串成员方法
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal object SplitText(object a, object b)
        {
            // The second argument must be a char array, for example one holding RecordSeparator.
            return ((string)a).Split((char[])b);
        }
        /// <summary>
        /// Effect：调用属性项的AssignValue方法
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal void SetItemDetail(object a, object b)
        {
            ((SensorReading)a).AssignValue((string)b);
        }
        #endregion
    }
}
