/*
 * Runs a batch correction of household interior areas and moves the view to buildings or parcels
 * tied to the grid's current target. EditObjectConfig finds the building linked to the selected
 * household objects and shows a settings dialog with one entry per building label field. It stores
 * the edited name-value pairs in the application context and runs a group builder over every
 * object with progress. Afterwards it rebuilds the grid and restores the selection. The remaining
 * methods choose the building objects whose value equals the label of the selected store item, or
 * fall back to the parcel object, and fly the view to them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;
using LanriNex.Engine.DatError;
using RalvoDor;
using SkyGIS.Engine.CadDatOp;
using RowData.Export;
using CoreSYS2;
using CadDataOps;
using LandParcels;
using BuildingFloors;
using Telemetry;

namespace App.Grid
{
    internal partial class AttributeGridPanel : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool EditObjectConfig(List<ObjDat> 户objs)
        {
            GroupBuilder builder = new GroupBuilder();
            builder.Owner = this;
            GC.Collect();
            RalvoDor.AppHost.AppContext.保存();
            // An empty list is rejected only after the application context has been saved.
            if (户objs.Count == 0)
            {
                MessageBox.Show("请先选择数据后进行操作");
                return false;
            }
            RalvoDor.配置支持 oo = new RalvoDor.配置支持();
            oo.是否允许为空 = true;
            oo.是否仅使用提示项 = true;
            oo.界面标题 = string.Format("设置户内面积属性");
            oo.名称标题 = "名称";
            oo.值标题 = "值";
            oo.数据字典标题 = "";
            oo.确定按钮标题 = "批量校正户内面积和幢的自然幅面积";
            oo.配置.名称 = "";
            RalvoDor.配置节 oo_节 = new RalvoDor.配置节();
            oo_节.名称 = "对应设置";
            oo_节.提示项 = RalvoDor.AppHost.zd字段.户信息.字段名s;
            RowObj 所在幢 = null;
            // The loop does not break, so the building comes from the last object whose bundle
            // list is non-empty.
            foreach (ObjDat obj in 户objs)
            {
                List<RowBundle> gjs = obj.tag3 as List<RowBundle>;
                if (gjs != null && gjs.Count != 0)
                {
                    所在幢 = gjs[0].refObjs[0];
                }
            }
            if (所在幢 == null)
            {
                MessageBox.Show("属性数据关联错误，请重建后再试");
                return false;
            }
            RalvoDor.ExcelAttachSource ri = RalvoDor.AppHost.AppContext.gj户信息;
            foreach (DataLabel item in 所在幢.Lab.dats)
            {
                // Each label field on the building becomes one dialog entry, in the order of the
                // building's label data.
                RalvoDor.配置项 Pzx = new RalvoDor.配置项(item.name, "", "", "");

                List<RalvoDor.配置项> __配置项s = ri.gj对应关系.Where((RalvoDor.配置项 a) => a.名称 == item.name).ToList();
                // The value is pre-filled from the stored mapping entry with the same name. If
                // several entries share that name, only the first is used.
                if (__配置项s.Count >= 1 && Pzx.值 == "")
                {
                    Pzx.值 = __配置项s[0].值;
                }
                oo_节.配置项.Add(Pzx);
            }
            oo.配置.配置集.Add(oo_节);
            if (!oo.弹出配置窗口())
            {
                return false;
            }
            // ConfigItems must be set before BuildGroups runs, because the builder reads the
            // dialog result from it.
            builder.ConfigItems = oo.配置.配置集[0].配置项;
            // The stored mapping is cleared and refilled from the dialog entries. Names that have
            // no field on this building are therefore dropped before the save.
            RalvoDor.AppHost.AppContext.gj户信息.gj对应关系.Clear();
            foreach (var item in builder.ConfigItems)
            {
                RalvoDor.AppHost.AppContext.gj户信息.gj对应关系.Add(new RalvoDor.配置项(item.名称, item.值));
            }

            RalvoDor.AppHost.AppContext.保存();
            GC.Collect();
            ObjListExtensions.ForEachWithProgress(户objs, StringTable.StringTable.GetStringByToken(66268), new ObjListExtensions.ObjAction(builder.BuildGroups), 1, true);
            // The splitter stays hidden while the grid is rebuilt and the session is released, and
            // is shown again once reselection is finished.
            MainSplitter.Visible = false;
            GC.Collect();
            ActiveTool.RebuildGrid(null);
            ReleaseSession();
            ActiveSession = null;
            // Pending UI messages are processed before the click. The click point is three pixels
            // inside the first data cell, so row 0 and column 0 must exist.
            CoreSYS.OS.DoEvents(0);
            ClickAtScreenPoint(Grid.PointToScreen(new Point(Grid.Columns[0].Width + 3, Grid.Rows[0].Height + 3)));
            // Event handlers are detached so that reselecting regions does not trigger them, then
            // reattached.
            UnsubscribeEvents();
            ReselectRegions();
            SubscribeEvents();
            MainSplitter.Visible = true;
            MessageBox.Show("面积符合校正完成");
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CellTextEquals(SourceGrid.Cells.Cell obj0, SourceGrid.Cells.Cell obj)
        {
            // The two cell texts are compared with string equality, which is ordinal and
            // case-sensitive.
            return GetCellText(obj0) == GetCellText(obj);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetState2()
        {
            FlyToSelectedObjects();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool MatchesSelectedName(BuildingModel2 a)
        {
            return a.ResolveScriptValue() == ActiveTool.SelectedNode.Store.SelectedItem.Label;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReportDatErrors()
        {
            {
                // With more than one section, only the buildings that match a store item are flown
                // to. If none match, the view flies to the parcel object.
                if (GetCellListCount(ActiveTool.CurrentTarget.Editor.WorkingRoot.Sections) > 1)
                {
                    var building = ActiveTool.CurrentTarget.Source as ParcelBuilding;
                    List<ObjDat> objs = new List<ObjDat>();
                    foreach (BuildingModel2 item in building.Buildings)
                    {
                        KeyMatcher matcher = new KeyMatcher();
                        matcher.obj = item;
                        // A building with no matching store item is skipped.
                        if (Enumerable.Count<SensorReading>(Enumerable.Where<SensorReading>(ActiveTool.SelectedNode.Store.Items, matcher.MatchesKey)) == 0) { continue; }
                        objs.Add(matcher.obj.ObjData);
                    }
                    if (objs.Count > 0)
                    {
                        new NodeItem(objs, null, "", true).flyhd(60, true);
                        return;
                    }
                    FlyToNode(new NodeItem(building.ParcelObject, null, "", true), 60, true);
                    return;
                }
                var sender2 = ActiveTool.CurrentTarget.Source as ParcelBuilding;
                // With one section or fewer, all building objects are flown to, or the parcel
                // object when there are none.
                if (sender2.GetBuildingObjects().Count != 0)
                {
                    FlyToNode(new NodeItem(sender2.GetBuildingObjects(), null, "", true), 60, true);
                    return;
                }
                FlyToNode(new NodeItem(sender2.ParcelObject, null, "", true), 60, true);
                return;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReportMatchingErrors()
        {
            {
                // Nothing happens when no store item is selected.
                if (ActiveTool.SelectedNode.Store.SelectedItem == null) { return; }
                var sender2 = ActiveTool.CurrentTarget.Source as ParcelBuilding;
                List<ObjDat> objs;
                {
                    var _result29 = sender2.Buildings.Where(HasMatchingName);
                    objs = new List<ObjDat>();
                    foreach (BuildingModel2 item in _result29.ToList())
                    {
                        objs.Add(item.ObjData);
                    }
                }

                // When no building matches, the method returns without moving the view. The parcel
                // object is supplied as the fly target next to the matched buildings.
                if (objs.Count > 0) new NodeItem(objs, null, "", true) { flyObjs = new List<ObjDat> { sender2.ParcelObject } }.flyhd(60, true); return;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasMatchingName(BuildingModel2 a)
        {
            // The cast throws if GetProvidedValue returns a non-string object. A null result
            // compares equal only to a null label.
            return (string)GetProvidedValue(a) == ActiveTool.SelectedNode.Store.SelectedItem.Label;
        }
    }
}
