using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using RalvoDor;

namespace App.Grid
{
    // The part of AttributeGridPanel that no file of the checkout holds, written from its callers:
    // the nested delegates, the constructor that ParcelDataLoader.ShowParcelAttributeTab calls, and
    // the small helpers the other parts call by name.
    internal partial class AttributeGridPanel
    {
        /// <summary>Loads the table's labels: (是否重读数据, 是否弹出图层选择界面).</summary>
        public delegate List<CadLabeling.CadLabelTag> ColorScheme(bool reload, bool showLayerPicker);
        public delegate void ActionHandler();
        public delegate void ActionDelegate();
        public delegate void CellFormatHandler(SourceGrid.Cells.Cell cell, FieldData.DataFieldItem item);

        /// <summary>
        /// The panel over one field table: <paramref name="loader"/> gives its labels, <paramref name="dictionary"/>
        /// its value lists. The bool goes to SkipPrompt (read-only view: no save, no attach, no paste) and the
        /// last string to FilterText (the script whose value groups the rows' shading): they are the only
        /// fields the other parts read and never set.
        /// </summary>
        public AttributeGridPanel(ColorScheme loader, string name, 字典操作 dictionary, 字段表 table, bool readOnly, string groupScript)
            : this()
        {
            LayerPalette = loader;
            activeKey = name ?? "";
            attributeDictionary = dictionary;
            fieldTable = table;
            SkipPrompt = readOnly;
            FilterText = groupScript ?? "";
            var input = new GridInputHandler { Host = this };
            Grid.KeyDown += input.OnKeyDown;
            Grid.MouseDown += input.OnMouseDown;
            Grid.MouseUp += input.OnMouseUp;
            CreateHandle();   // BuildGrid refreshes the cells through Invoke, which needs the panel's window
            RefreshData();
        }

        static bool AlwaysFalseFlag() => false;   // the obfuscator's opaque predicate
        static void InitializeModule() { }        // the obfuscator's module hook: nothing left to do

        void RunCommand(LanriNex.CmdFun fn) => SkyGIS.o.RunCmdT_One(fn);
        static object GetCellValue(SourceGrid.Grid grid, int row, int column) => grid[row, column];
        static int GetRowCount2(SourceGrid.Grid grid) => grid.RowsCount;
        static object GetSelection(SourceGrid.Grid grid) => grid.Selection;
        static void RemoveSelectionChangedHandler(object selection, SourceGrid.RangeRegionChangedEventHandler h)
            => ((SourceGrid.Selection.IGridSelection)selection).SelectionChanged -= h;
        static void AddMouseDownHandler(Control c, MouseEventHandler h) => c.MouseDown += h;
        static void RemoveMouseDownHandler(Control c, MouseEventHandler h) => c.MouseDown -= h;
        static void BindEditorValidated(SourceGrid.Cells.Editors.EditorBase editor, SourceGrid.CellContextEventHandler h)
            => editor.Validated += h;
        static void SetCellTagValue(SourceGrid.Cells.ICell cell, object tag) => cell.Tag = tag;
        static object GetObjectLab(SkyGIS.Engine.CadDatOp.ObjDat dat) => dat.Lab;
        static object GetMasterTable() => AppHost.zd字段;
        static int GetCellListCount(object list) => ((ICollection)list).Count;
        static void FlyToNode(LanriNex.Engine.DatError.NodeItem node, double zoom, bool select) => node.flyhd(zoom, select);
        static void ClearNodes(TreeNodeCollection nodes) => nodes.Clear();
        static object ConcatFour(string a, string b, string c, string d) => a + b + c + d;
        static bool StringNotEquals(string a, string b) => a != b;
        static void SetEnabled(Control c, bool on) => c.Enabled = on;
        static void SetAliType(CoreUI.SkyTitlePanel p, CoreUI.AliType a) => p.aliType = a;
        static void SetFontColor(CoreUI.SkyTitlePanel p, Color c) => p.字体颜色 = c;
        static void SetTitleFillColor(CoreUI.SkyTitlePanel p, Color c) => p.标题填充颜色 = c;
        static void SetBorderColor(CoreUI.SkyTitlePanel p, Color c) => p.边框颜色 = c;

        // the household side panel's toolbars: pick buildings into the household / drop them, add / drop a floor,
        // pick objects into the floor's records / drop one; and the building grid's selection handed to its editor
        static void StartRefresh(CadLayerPanel.LayerPanelView view) => view.ScheduleCadUpdate();
        static void StopRefresh(CadLayerPanel.LayerPanelView view) => view.FlushSelectedNode();
        static void NotifyRangeChanged(ObjectGrid.TagGridEditor store, object sender, SourceGrid.RangeRegionChangedEventArgs e)
            => store.OnSelectionChanged(sender, e);
        static void ActivateItem(FloorEditing.FloorListPanel floors) => floors.AddFloor();
        static void BeginSession(CadLayerGrid.LayerGridPanel records) => records.ApplyLayerVisibility();
        static void EndSession(CadLayerGrid.LayerGridPanel records) => records.DeleteSelectedRow();
        static object GetProvidedValue(BuildingFloors.BuildingModel2 building) => building.ResolveScriptValue();
    }
}

namespace RalvoDor
{
    // Written here, not in a file of its own: its only caller (AttributeGridPanel.EntityValueWriter) and its dialog
    // (App.CadTextLabel.TextLabelForm) come into the build together with this part.
    internal static class 矢量化
    {
        /// <summary>
        /// 自定义面积系数：给图上这些建筑物选或填一个面积系数（TextLabelForm 把它注记在各建筑物内，与建筑物的
        /// 建筑类型的面积系数相同时删去注记）；返回所填的面积系数，没有确定时为 null。
        /// </summary>
        public static string CustomBuildingArea_(List<Autodesk.AutoCAD.DatabaseServices.ObjectId> ids)
        {
            string key = StringTable.StringTable.GetStringByToken(20556);
            List<SkyGIS.Engine.CadDatOp.ObjDat> objs = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
            List<string> texts = new List<string>();
            foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId id in ids)
            {
                Autodesk.AutoCAD.DatabaseServices.Entity en = SkyGIS.o.GetEn_(id, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                if (en == null)
                {
                    continue;
                }
                SkyGIS.Engine.CadDatOp.ObjDat obj = new SkyGIS.Engine.CadDatOp.ObjDat(en, true, true);
                // 已有的注记：注记图层（建筑物图层加后缀，同 TextLabelForm）上、落在建筑物内的文字
                string layer = en.Layer + StringTable.StringTable.GetStringByToken(3380) + CadLayerCheck.LayerCheckForm.FirstLayerSuffix;
                foreach (SkyGIS.Engine.CadDatOp.ObjDat text in SkyGIS.o.GetAllObjs_(layer))
                {
                    if (text.en is Autodesk.AutoCAD.DatabaseServices.DBText && obj.ver.点是否在多边形内(text.ver.box.CenV3d))
                    {
                        obj.body.Add(key, text);
                        texts.Add(((Autodesk.AutoCAD.DatabaseServices.DBText)text.en).TextString);
                        break;
                    }
                }
                objs.Add(obj);
            }
            if (objs.Count == 0)
            {
                return null;
            }
            // 各建筑物已注记的面积系数都相同时，从它查起
            texts = DatServices.sc删除重复<string>(texts, t => t);
            App.CadTextLabel.TextLabelForm form = new App.CadTextLabel.TextLabelForm(texts.Count == 1 ? texts[0] : "", objs);
            form.ShowDialog();
            return form.ResultText;
        }
    }
}
