using SourceGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;


using System.ComponentModel.Design;

using CoreSYS;
using CoreControl;
using CadLabeling;
using System.Data.SqlClient;
using System.Data.OleDb;

using GeoAPI;




using System.CodeDom;

using System.CodeDom.Compiler;
using FieldData;
using CSScriptLibrary;
using CoreSYS2;
using CoreUI;
using SourceGrid.Selection;
using SkyGIS.Engine.ParamEngine;
using SkyCADEngine.Code;
using csw=CSScriptLibrary.CSScript;
using SkyScript;
using SuperExcel;
using CadLayerPanel;
using SkyCADOp;
using SkyGIS.RefOp2;
using PockSchema;
using CoreUI.DockMainMenu;
using CoreUI.TabMenu;
using LanriNex.Engine.DatList;
using SkyGeToo;
using LanriNex.Engine.Exp;
using LanriNex.Engine.Databox;
using LanriNex.Engine.DatError;

using SkyGIS.Engine.DataList;
using SkyGIS.Engine.CadDatOp;
using SkyGe;
using LanriNex.Base;
using SkyGe2;
using SkyGe.GeMath;
using SkyGIS;
using SkyGIS.MainUI;
using System.Linq;
using SkyScript.Script;
using System.Collections.Generic;
using cloud_lightweightchart.Model.Charts;
using cloud_lightweightchart.Dto;
using PropertyGridEx;

using Microsoft.Win32;
using CoreSYS.ExportExcel;
using System.Data.Common;

using System.Security.Policy;
using System.Net.Cache;
using System.Runtime.Serialization.Json;


using Parameters;


using Microsoft.Office.Interop.Excel;
using System.Web;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.ComponentModel.Composition;
using Reporting;
using Sky.Script;
using LanriNex.Engine;
using SkyGe2.GIS;
using cloud_lightweightchart;
using cloud_lightweightchart.Ext;
using cloud_lightweightchart.Interface;
using System.Text.Json;
using System.Net.Http;



using App.Grid;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using App.CadFlow;
using PropertyGridPanel;
using App._GimDataSQlite;
using NPOI.Util;
using NPOI.HSSF.Record;
using System.Security.Cryptography;

using HtmlAgilityPack;

using FieldData;
using SuperExcel2;
using Reporting;

using System.Xml.Serialization;



namespace App.Grid
{
   internal partial class AttributeGridPanel:System.Windows.Forms.UserControl{[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]internal static void AutoSizeCells2(object a, SourceGrid.Range b) {((SourceGrid.GridVirtual)a).AutoSizeCells(b);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object GetGridColumns(object a) { return ((SourceGrid.Grid)a).Columns;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object GetColumnInfo(object a, int b) { return ((SourceGrid.ColumnInfoCollection)a)[b];}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void RefreshControl(object a) {((System.Windows.Forms.Control)a).Refresh();}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static int GetRowCount(object a) { return ((SourceGrid.RowsBase)a).Count;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void InvokeCellFormat(object a, object b, object c) {((AttributeGridPanel.CellFormatHandler)a).Invoke((SourceGrid.Cells.Cell)b, (FieldData.DataFieldItem)c);}
        
   [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object LookupByName(object a, object b) { return ((FieldData.DataFieldItem)a).FindByName((string)b);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object GetHostData(object a) { return ((FieldData.DataFieldItem)a).BuildDatLabOp();}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object GetHostInfo(object a) { return ((FieldData.DataFieldItem)a).GetCachedValue();}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void SetCellValue(object a, object b) {((SourceGrid.Cells.Cell)a).Value = b;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static System.Drawing.Color GetViewBackColor(object a) { return ((SourceGrid.Cells.Views.ViewBase)a).BackColor;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static System.Drawing.Color GetViewForeColor(object a) { return ((SourceGrid.Cells.Views.ViewBase)a).ForeColor;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object GetViewFont(object a) { return ((SourceGrid.Cells.Views.ViewBase)a).Font;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static bool IsFontBold(object a) { return ((System.Drawing.Font)a).Bold;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void SetViewBackColor(object a, System.Drawing.Color b) {((SourceGrid.Cells.Views.ViewBase)a).BackColor = b;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void SetViewForeColor(object a, System.Drawing.Color b) {((SourceGrid.Cells.Views.ViewBase)a).ForeColor = b;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void SetViewFont(object a, object b) {((SourceGrid.Cells.Views.ViewBase)a).Font = (System.Drawing.Font)b;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object GetCellView(object a) { return ((SourceGrid.Cells.Virtual.CellVirtual)a).View;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static bool AreColorsEqual(System.Drawing.Color a, System.Drawing.Color b) { return a == b;}
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static System.Drawing.Point GetMousePosition() { return System.Windows.Forms.Control.MousePosition;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void ShowDropDownAt(object a, int b, int c) {((System.Windows.Forms.ToolStripDropDown)a).Show(b, c);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object ConcatStrings(object a) { return string.Concat((string[])a);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static bool OpenEmptyScript(object a, object b) { return ((Sky.Script.NxOp)a).OpenNewVoid((string)b);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void RunCommand(object a, object b) {RalvoDor.cad.sc((string)a, (object[])b);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void SetCellBorder(object a, Sky.Script.样式 b, Sky.Script.颜色 c, bool d, bool e, bool f, bool g) {((Sky.Script.单元格)a).边框(b, c, d, e, f, g);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object GetCellValue(object a) { return ((SourceGrid.Cells.ICell)a).Value;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void SetScriptCellValue(object a, object b) {((Sky.Script.单元格)a).值 = b;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void SetCellFormat(object a, object b) {((Sky.Script.单元格)a).格式 = (string)b;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static double AutoFitColumnWidth(object a, double b, bool c) { return ((Sky.Script.单元格)a).自动列宽(b, c);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object ConcatTwoStrings(object a, object b) { return string.Concat((string)a, (string)b);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static bool ShowMessageBox(object a, object b) { return CoreSYS.OSEnvironment.ShowBox((string)a, (string)b);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object GetNamedZdData(object a, object b, bool c, SkyGIS.Engine.CadDatOp.CADCode d, bool e) { return ((SkyGIS.Engine.CadDatOp.ObjZD)a).GetZDALLNamedat((string)b, c, d, e);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object GetZdData(object a, object b, bool c) { return ((SkyGIS.Engine.CadDatOp.ObjZD)a).GetZDdat((string)b, c);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object FormatString(object a, object b) { return string.Format((string)a, (object[])b);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static int GetStringListCount(object a) { return ((System.Collections.Generic.List<string>)a).Count;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void SetDatAttribute(object a, object b, object c) {WriteTagValues((SkyGIS.Engine.CadDatOp.ObjDat)a, (string)b, (string)c);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static bool SaveZdObject(object a) { return ((SkyGIS.Engine.CadDatOp.ObjZD)a).SaveObjZD_();}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static int GetLineCount(object a) { return ((System.Collections.Generic.List<SkyGe.GisBase.V3dLine>)a).Count;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void SetItemEnabled(object a, bool b) {((System.Windows.Forms.ToolStripItem)a).Enabled = b;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object GetGridCell(object a, SourceGrid.Position b) { return ((SourceGrid.Grid)a)[b];}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static System.Windows.Forms.DialogResult ShowDialogOwned(object a, object b) { return ((System.Windows.Forms.Form)a).ShowDialog((System.Windows.Forms.IWin32Window)b);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object GetCellTag(object a) { return ((SourceGrid.Cells.Cell)a).Tag;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void AttachHostItem(object a, object b) {((FieldData.DataFieldItem)a).WritePropertyValue(b);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object RunDatScript(object a, object b, object c, bool d, object e) { return ((CoreSYS2.AreaReport3)a).RunScript((string)b, (string)c, d, (string)e);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static int GetRangeCount(object a) { return ((SourceGrid.RangeRegion)a).Count;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object GetInterfaceCellTag(object a) { return ((SourceGrid.Cells.ICell)a).Tag;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object AppendText(object a, object b) { return ((System.Text.StringBuilder)a).Append((string)b);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void SetClipboardText(object a) {CoreSYS.OS.SetCopyDat((string)a);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object GetClipboardText() { return CoreSYS.OS.GetCopyDat();}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object ReplaceText(object a, object b, object c) { return ((string)a).Replace((string)b, (string)c);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object SplitText(object a, object b) { return ((string)a).Split((char[])b);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void ShowSteepMessage(object a) {CoreSYS.Steep.SteepShow((string)a);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object FormatWithArgs(object a, object b, object c) { return string.Format((string)a, b, c);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object GetGridRow(object a, int b) { return ((SourceGrid.GridRows)a)[b];}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static int GetRowHeight(object a) { return ((SourceGrid.RowInfo)a).Height;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void ShowAtPoint(System.Drawing.Point a) {ClickAtScreenPoint(a);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void AddRunFunction(object a, object b, int c) {((LanriNex.Engine.Exp.SleepRun)a).AddFunOne((LanriNex.Engine.Exp.SleepRun.RunFun)b, c);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void ProcessEvents(int a) {SkyGIS.o.DoEvents(a);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static System.UIntPtr ToUIntPtr(ulong a) { return (System.UIntPtr)a;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static bool IsDatSelected(object a, object b) { return ((SkyScript.FilterOp)a).isSel((CoreSYS2.AreaReport3)b);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static bool IsRowVisible(object a) { return ((SourceGrid.RowInfo)a).Visible;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object GetAppInstance() { return RalvoDor.AppHost.AppContext;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void SetRowVisible(object a, bool b) {((SourceGrid.RowInfo)a).Visible = b;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object GetHostPrimaryValue(object a) { return ((CadLabeling.CadLabelTag)a).LabOp();}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object GetResourceObject(object a, object b) { return ((System.Resources.ResourceManager)a).GetObject((string)b);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static bool CloseTabByName(object a, object b) { return ((CoreUI.TabMenu.TabConX)a).CloseTab((string)b);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void SetItemImage(object a, object b) {((System.Windows.Forms.ToolStripItem)a).Image = (System.Drawing.Image)b;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void CloseDatErrorView(object a) {((LanriNex.Engine.DatError.ViewCon)a).Close();}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void RunStartupAction(object a) {((CadLayerPanel.LayerPanelView)a).Startup();}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void RunFinishAction(object a) {((CadLayerPanel.LayerPanelView)a).ReadGridValues();}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void RunCloseAction(object a) {((CadLayerPanel.LayerPanelView)a).EditSelectedRow();}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void RunSaveAction(object a) {((CadLayerPanel.LayerPanelView)a).ReloadTargetData();}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object GetWrappedValue(object a) { return ((Reporting.ReportDocument)a).CloneStructure();}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object GetSysVarFileName(object a) { return ((LanriNex.Engine.Exp.SysVar)a).FileNameNoKZM;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static System.DateTime GetCurrentTime() { return System.DateTime.Now;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void RenameSheet(object a, object b, object c) {((SuperExcel.NOPI.Excel.Sheet)a).RenName((string)b, (string)c);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object GetZdFieldList() { return RalvoDor.AppHost.zd字段;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void SetCellBackground(object a, Sky.Script.颜色 b) {((Sky.Script.单元格)a).背景(b);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object GetHostSecondaryValue(object a) { return ((CadLabeling.CadLabelTag)a).Editor();}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static bool SaveScript(object a, object b) { return ((Sky.Script.NxOp)a).Save((string)b);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void SetICellValue(object a, object b) {((SourceGrid.Cells.ICell)a).Value = b;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static int GetCellGridRowCount(object a) { return ((System.Collections.Generic.List<System.Collections.Generic.List<SourceGrid.Cells.Cell>>)a).Count;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static int GetCellListCount2(object a) { return ((System.Collections.Generic.List<SourceGrid.Cells.Cell>)a).Count;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void SetTreeNodeTag(object a, object b) {((System.Windows.Forms.TreeNode)a).Tag = b;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object GetCellRow(object a) { return ((SourceGrid.Cells.Cell)a).Row;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static int GetRowIndex(object a) { return ((SourceGrid.RowInfo)a).Index;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static int GetColumnIndex(object a) { return ((SourceGrid.ColumnInfo)a).Index;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void ClearTreeNodes(object a) {((System.Windows.Forms.TreeNodeCollection)a).Clear();}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void SetPanel1Collapsed(object a, bool b) {((System.Windows.Forms.SplitContainer)a).Panel1Collapsed = b;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object GetTreeNodeTag(object a) { return ((System.Windows.Forms.TreeNode)a).Tag;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object GetCellColumn(object a) { return ((SourceGrid.Cells.Cell)a).Column;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static bool TryMoveActiveCell(object a, int b, int c) { return ((SourceGrid.Selection.IGridSelection)a).MoveActiveCell(b, c);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void SelectGridCell(object a, SourceGrid.Position b, bool c) {((SourceGrid.Selection.IGridSelection)a).SelectCell(b, c);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void ScrollToLine(object a, int b) {((SourceGrid.CustomScrollControl)a).CustomScrollPageToLine(b);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static System.Windows.Forms.DialogResult ShowModalDialog(object a) { return ((System.Windows.Forms.Form)a).ShowDialog();}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void AddSelectionChangedHandler(object a, object b) {((SourceGrid.Selection.IGridSelection)a).SelectionChanged += (SourceGrid.RangeRegionChangedEventHandler)b;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static bool ContainsText(object a, object b) { return ((string)a).Contains((string)b);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static bool IsGridRowSelected(object a, int b) { return ((SourceGrid.Selection.IGridSelection)a).IsSelectedRow(b);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object ConcatThreeStrings(object a, object b, object c) { return string.Concat((string)a, (string)b, (string)c);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void SetPropertyGridReadOnly(object a, bool b) {((PropertyGridEx.PropertyGridEx)a).ReadOnly = b;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object FormatOneArg(object a, object b) { return string.Format((string)a, b);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void AddRightTab(object a, object b) {SkyGIS.MainUI.TabOpRight.AddTab((string)a, (System.Windows.Forms.Control)b);}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void RunDeferredAction(object a) {((PropertyGridPanel.PropertyGridView)a).LayoutHeaderLabel();}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void SetItemText(object a, object b) {((System.Windows.Forms.ToolStripItem)a).Text = (string)b;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static void SetItemToolTip(object a, object b) {((System.Windows.Forms.ToolStripItem)a).ToolTipText = (string)b;}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static SourceGrid.Range GetRangeAt(object a, int b) { return ((SourceGrid.RangeRegion)a)[b];}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static object GetCellToolTip(object a) { return ((SourceGrid.Cells.ICell)a).ToolTipText;}
			}
}
