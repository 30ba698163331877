/*
 * Wires grid-panel handlers that turn the selected grid rows or a CAD selection into work on CAD
 * entities and the database. CollectObjectIds, ShowLabelDialog and ShowFloorDialog share one
 * pattern: create a helper object, fill it through GetSelectedRows, optionally ask the user in a
 * dialog, then pass one of the helper's methods to SkyGIS.o.LockCAD_t to run. EditConfiguration
 * builds an attribute-to-field mapping dialog from a related row object, stores the result on the
 * CAD layer, and then imports every ObjDat with progress. ApplyGridValues commits each row's
 * CadLabelTag. SelectObjectsFromGrid hides the rows not linked to picked entities.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using SGr = SourceGrid;
using ADB = Autodesk.AutoCAD.DatabaseServices;
using ECx = CoreSYS;
using SDX = SkyGIS.Engine;

using CadLabeling;
using SumInputDialogs;
using LandParcels;
using BuildingTree3;
using CadDataOps;
using RalvoDor;
using RowData.Export;
using PropertyLineCheck;

namespace App.Grid
{
    /// <summary>
    /// Grid panel that edits annotation attributes of CAD entities and imports them into the database.
    /// </summary>
    internal partial class AttributeGridPanel : UserControl
    {
        /// <summary>
        /// Copies the ObjectId of each selected ObjDat into the writer's fwids list, then runs
        /// EntityValueWriter.WriteValues through LockCAD_t; nothing runs when GetSelectedRows
        /// returns 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CollectObjectIds(object a, EventArgs b)
        {
            EntityValueWriter bj实例化数据 = new EntityValueWriter();
            bj实例化数据.Owner = this;

            List<SDX.CadDatOp.ObjDat> objDats;
            int count;
            string message;
            List<object> extra;
            // GetSelectedRows writes straight into the helper's 实例化对象 field; count, message and
            // extra are not read afterwards.
            if (GetSelectedRows(out bj实例化数据.实例化对象, out objDats, out count, out message, out extra) == 0)
            {
                return;
            }

            // fwids is only created after the selection check passes, so on an empty selection it
            // is never assigned here.
            bj实例化数据.fwids = new List<ADB.ObjectId>();

            foreach (SDX.CadDatOp.ObjDat dat in objDats)
            {
                bj实例化数据.fwids.Add(dat.en.ObjectId);
            }

            SkyGIS.o.LockCAD_t(new SkyGIS.o.ObjMangFunction(bj实例化数据.WriteValues), true, true);
        }
        /// <summary>
        /// Gathers the distinct values of labels named 数据字典文本 from the selected objects to seed
        /// BuildingTreeForm. It then copies the chosen building's code, name and floor text onto
        /// LabelCreator and runs CreateLabels under the CAD lock.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShowLabelDialog(object a, EventArgs b)
        {
            LabelCreator bj实例化数据 = new LabelCreator();
            bj实例化数据.Owner = this;

            List<SDX.CadDatOp.ObjDat> objDats;
            int count;
            string message;
            List<object> extra;
            if (GetSelectedRows(out bj实例化数据.实例化对象, out objDats, out count, out message, out extra) == 0)
            {
                return;
            }

            List<string> qdz = new List<string>();

            foreach (var cs in bj实例化数据.实例化对象)
            {
                foreach (CoreSYS2.DataLabel dat in cs.LabOp.dats)
                {
                    if (dat.name == "数据字典文本")
                    {
                        qdz.Add(dat.value);
                        // Deduplicating after every Add keeps qdz a list of distinct values. For
                        // example, the values A, A, B leave [A, B], so Count is 2 and sscode stays
                        // empty.
                        qdz = RalvoDor.DatServices.sc删除重复<string>(qdz, v => v);
                    }
                }
            }

            string sscode = "";

            // The form gets a code only when all selected labels agree on one value; zero or
            // several distinct values pass an empty string.
            if (qdz.Count == 1)
            {
                sscode = qdz[0];
            }

            BuildingTreeForm f = new BuildingTreeForm(sscode);
            f.ShowDialog(this);
            // Closing the form without a change leaves the helper unfilled and skips the CAD
            // write.
            if (!f.SelectionChanged)
            {
                return;
            }
            bj实例化数据.code = f.SelectedBuilding.dm代码;
            bj实例化数据.name = f.SelectedBuilding.mc名称;
            bj实例化数据.FloorText = f.SelectedBuilding.zjwb注记文本;

            SkyGIS.o.LockCAD_t(new SkyGIS.o.ObjMangFunction(bj实例化数据.CreateLabels), true, true);
        }
        /// <summary>
        /// Seeds SumInputForm from the distinct CASS码楼层 values of the selected ObjDats, using the
        /// same one-distinct-value rule as the label dialog. It then runs
        /// FloorDataUpdater.UpdateFloors with the entered floor figures.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShowFloorDialog(object a, EventArgs b)
        {
            FloorDataUpdater bj实例化数据 = new FloorDataUpdater();
            bj实例化数据.Panel = this;

            List<SDX.CadDatOp.ObjDat> objDats;
            int count;
            string message;
            List<object> extra;
            if (GetSelectedRows(out bj实例化数据.实例化对象, out objDats, out count, out message, out extra) == 0)
            {
                return;
            }

            List<string> qdz = new List<string>();

            foreach (SDX.CadDatOp.ObjDat dat in objDats)
            {
                qdz.Add(dat.zd.CASS码楼层);
                qdz = RalvoDor.DatServices.sc删除重复<string>(qdz, v => v);
            }

            string sscode = "";

            if (qdz.Count == 1)
            {
                sscode = qdz[0];
            }

            SumInputForm f = new SumInputForm(sscode);
            f.ShowDialog(this);
            if (!f.hasChanged)
            {
                return;
            }
            // The dialog's outputs are mapped in this way: lastInput becomes 楼层码, firstOperand and
            // secondOperand become 地上层数 and 地下层数, and sum becomes 总层数.
            bj实例化数据.楼层码 = f.lastInput;
            bj实例化数据.地上层数 = f.firstOperand;

            bj实例化数据.地下层数 = f.secondOperand;
            bj实例化数据.总层数 = f.sum;

            SkyGIS.o.LockCAD_t(new SkyGIS.o.ObjMangFunction(bj实例化数据.UpdateFloors), true, true);
        }
        /// <summary>
        /// Runs the session check over LoadedLabels with the flag true; ActiveSession must be set
        /// before this is called.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LockSelectedRows(object a)
        {
            ActiveSession.RunCheckFromItems(LoadedLabels, true, CollectFieldNames());
        }
        /// <summary>
        /// Returns false when objDats is empty, when no related row object is found, or when the
        /// mapping dialog is cancelled. Otherwise it imports all objDats, refreshes the grid and
        /// returns true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool EditConfiguration(
            List<SDX.CadDatOp.ObjDat> objDats)
        {
            ActionInvoker bj实例化数据 = new ActionInvoker();
            GC.Collect();
            RalvoDor.AppHost.AppContext.保存();

            if (objDats.Count == 0)
            {
                MessageBox.Show("无 注记关联题材, 数据入库失败!");
                return false;
            }

            // The dialog allows empty values and restricts choices to the offered hints. Its
            // confirm button starts the offline-database import.
            bj实例化数据.conf = new RalvoDor.配置支持();
            bj实例化数据.conf.是否允许为空 = true;
            bj实例化数据.conf.是否仅使用提示项 = true;
            bj实例化数据.conf.界面标题 = string.Format("数据入库");

            bj实例化数据.conf.名称标题 = "入库使用的属性";
            bj实例化数据.conf.值标题 = "字段";
            bj实例化数据.conf.数据字典标题 = "";

            bj实例化数据.conf.确定按钮标题 = "+ 离线库入库";

            bj实例化数据.conf.配置.名称 = "";
            配置节 节配置 = new RalvoDor.配置节();
            节配置.名称 = "属性映射";
            // The writable field names of fieldTable are the only choices offered for each
            // attribute.
            节配置.提示项 = fieldTable.字段名s_可写;

            RowObj rowObj = null;

            // The loop does not stop at the first match. rowObj ends up as the first reference of
            // the last ObjDat that has any under this key. If that reference is not a RowObj, the
            // as-cast leaves null.
            foreach (SDX.CadDatOp.ObjDat dat in objDats)
            {
                if (dat.body_.GetObjRefObjDats("TaggedHDConfigTR2018_HasDB").Count != 0)
                {
                    rowObj =
                        dat.body_.GetObjRefObjDats("TaggedHDConfigTR2018_HasDB")[0] as RowObj;
                }
            }

            if (rowObj == null)
            {
                MessageBox.Show("无 隶属图斑的属性项, 数据入库失败!");
                return false;
            }

            // Builds one mapping item per label of rowObj, prefilled from the first saved entry of
            // the same name in the layer's gj对应关系.
            foreach (CoreSYS2.DataLabel lab in rowObj.Lab.dats)
            {
                RalvoDor.配置项 d = new 配置项(lab.name, "", "", "");
                List<配置项> kj = ResolveCadLayer().gj对应关系
                    .Where(v => v.名称 == lab.name)
                    .ToList();

                if (kj.Count >= 1 && d.值 == "")
                {
                    d.值 = kj[0].值;
                }
                节配置.配置项.Add(d);
            }


            bj实例化数据.conf.配置.配置集.Add(节配置);

            if (!bj实例化数据.conf.弹出配置窗口())
            {
                return false;
            }

            {
                // The edited items of the single section replace the layer's stored mapping, which
                // is then saved through AppContext.
                List<配置项> lfg =
                    bj实例化数据.conf.配置.配置集[0].配置项;

                ResolveCadLayer().gj对应关系 = lfg;
            }
            RalvoDor.AppHost.AppContext.保存();
            // The splitter stays hidden during the import and is shown again in both result
            // branches below.
            MainSplitter.Visible = false;

            GC.Collect();

            // xssok is cleared so that the Count check below depends on CollectLayerObjects
            // assigning it during this run.
            bj实例化数据.xssok = null;

            ObjListExtensions.ForEachWithProgress(
                objDats,
                "数据入库",
                new ObjListExtensions.ObjAction(bj实例化数据.CollectLayerObjects),
                1,
                true
                );

            // After the session is dropped, a simulated click lands 3 pixels inside the first data
            // cell. That point is the column 0 width plus 3 and the row 0 height plus 3, converted
            // to screen coordinates.
            ReleaseSession();
            ActiveSession = null;
            ECx.OS.DoEvents(0);
            ClickAtScreenPoint(Grid.PointToScreen(new Point(Grid.Columns[0].Width + 3, Grid.Rows[0].Height + 3)));
            // When the import reported positions, grid events are detached while rows are
            // reselected and refreshed, and reattached afterwards.
            if (bj实例化数据.xssok.Count != 0)
            {
                UnsubscribeEvents();
                ReselectRegions();

                if (Grid.Selection.ActivePosition.Row != -1)
                {
                    // MoveActiveCell takes row and column offsets, so the current position is
                    // subtracted. For example, an active cell at (4,2) with xssok[0]=5 moves by
                    // (-3,3) to (1,5).
                    Grid.Selection.MoveActiveCell(1 - Grid.Selection.ActivePosition.Row,
                        bj实例化数据.xssok[0] - Grid.Selection.ActivePosition.Column);
                }
                int ax = Grid.RowsCount;
                // Refreshes column 1 of every data row and reports progress for each row, pumping
                // UI messages every 10 rows.
                for (int i = 1; i < ax; i++)
                {
                    SGr.Cells.Cell cell1 = Grid[i, 1] as SGr.Cells.Cell;
                    RefreshCellOnUi(cell1, true);
                    RalvoDor.cad.sc(string.Format("数据入库 QC1-1 进度: {0}/{1}", i, ax));
                    if (i % 10 == 0)
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }
                }

                // Auto-sizing covers rows 0 through min(10, RowsCount-1) and all columns. With 25
                // rows it sizes rows 0 to 10; with 4 rows, rows 0 to 3.
                SGr.Range cellRange = new SGr.Range(0, 0, (Grid.Rows.Count - 1 > 10 ? 10 : Grid.Rows.Count - 1), (Grid.Columns.Count - 1));
                Grid.AutoSizeCells(cellRange);

                SubscribeEvents();
                MainSplitter.Visible = true;
                MessageBox.Show(
                    "数据入库被检出以下问题! 请在表格中检查查看问题记录!\r\n状态属性一致性检查\r\n面积计算问题\r\n线计算问题\r\n所属层问题\r\n冲突检查\r\n拓扑检查");
            }
            else
            {
                MainSplitter.Visible = true;

                MessageBox.Show("数据入库被检出以下问题! 请在表格中检查查看问题记录!\r\n无 有效数据");
            }

            RefreshSelection();

            return true;
        }
        /// <summary>
        /// Calls ApplyChanges on each row's CadLabelTag and skips rows without one. It then
        /// validates or saves the linked tag objects and reports the count of qualifying rows and
        /// any error count.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ApplyGridValues(object a)
        {
            int err = 0;

            RunCommand(StringTable.StringTable.GetStringByToken(66412), new object[0]);

            List<SDX.CadDatOp.ObjDat> toSave = new List<SDX.CadDatOp.ObjDat>();
            bool hasLine = false;
            bool hasPoint = false;

            for (int i = 1; i < Grid.RowsCount; i++)
            {
                // Progress is sent as "@current,total", for example "@3,50".
                RunCommand("@" + i + "," + Grid.RowsCount, new object[0]);
                var tag = Grid[i, 0].Tag as CadLabelTag;

                if (tag == null)
                {
                    continue;
                }

                if (!tag.ApplyChanges())
                {
                    err++;
                }
                else if (tag.TagLine != null || tag.TagPoint != null)
                {
                    toSave.Add(tag.Dat.tagObjDat);

                    if (tag.TagLine != null)
                    {
                        hasLine = true;
                    }
                    if (tag.TagPoint != null)
                    {
                        hasPoint = true;
                    }
                }
                if (tag.TagLine != null || tag.TagPoint != null)
                {
                    err = 0;
                }
            }

            // Each linked object is processed once after deduplication. hasLine and hasPoint apply
            // to all saved objects if any row set them.
            if (toSave.Count != 0)
            {
                err = 0;
                toSave = RalvoDor.DatServices.sc删除重复<SDX.CadDatOp.ObjDat>(toSave, v => v);

                foreach (SDX.CadDatOp.ObjDat dat in toSave)
                {
                    if (hasLine && !ValidateLoopTags(dat))
                    {
                        err++;
                    }
                    if (hasPoint && !SaveLoopTags(dat))
                    {
                        err++;
                    }
                }
            }

            // The final progress uses GetRowCount2 as the completed count against RowsCount.
            RunCommand("@" + GetRowCount2(Grid) + "," + Grid.RowsCount, new object[0]);

            RalvoDor.cad.sc(
                "数据检查 QC1-1 进度: 数量=="
                + Grid.RowsCount.ToString()
                + ", 合格=="
                + GetRowCount2(Grid)
                );

            if (err > 0)
            {
                RalvoDor.cad.sc("数据错误条数" + err);
            }

            // Clears ConfirmOnExit once the values have been applied.
            ConfirmOnExit = false;
        }
        /// <summary>
        /// Disables the panel while the user picks entities in CAD and re-enables it before the
        /// empty-selection exit. It then shows only the rows whose object matches a picked ObjectId
        /// through ObjectHolder.MatchesObjectId.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SelectObjectsFromGrid(object a)
        {
            this.Enabled = false;

            List<ADB.ObjectId> selectedIds = SkyGIS.o.e.sel.SelectObjs("请选择实例化数据ID");

            SetEnabled(this, true);
            if (selectedIds.Count == 0)
            {
                return;
            }

            RalvoDor.cad.sc("数据入库 QC1-1 进度");
            // The loop runs from row 1 to GetRowCount2(Grid) minus 1, and progress is sent every
            // 100 rows.
            for (int i = 1; i < GetRowCount2(Grid); i++)
            {
                ObjectHolder bj实例化数据 = new ObjectHolder();
                if (i % 100 == 0)
                {
                    RunCommand("数据入库 QC1-1 进度: 当前操作 {0}/{1}", new object[] { i, Grid.RowsCount });
                }
                var e = Grid[i, 0].Tag as CadLabelTag;
                {
                    bj实例化数据.objdat = e.Dat;
                    // A tag whose Dat has no entity falls back to the ParcelObject of its source
                    // ParcelBuilding for matching.
                    if (bj实例化数据.objdat.en == null)
                    {
                        LandParcels.ParcelBuilding j =
                            e.Source as
                                LandParcels.ParcelBuilding;
                        bj实例化数据.objdat = j.ParcelObject;
                    }

                    int cts = selectedIds.Where(bj实例化数据.MatchesObjectId).Count();
                    if (cts == 0)
                    {
                        Grid.Rows[i].Visible = false;
                    }
                    else
                    {
                        Grid.Rows[i].Visible = true;
                    }
                }
            }
            RunCommand("数据入库 QC1-1 进度: 显示选中对象关联的属性入库提交的数据", new object[0]);
            // After filtering, adding is disabled and confirming is enabled.
            AddButton.Enabled = false;
            ConfirmButton.Enabled = true;
        }
        /// <summary>
        /// Counterpart of LockSelectedRows that passes false to RunCheckFromItems; it also needs
        /// ActiveSession to be set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UnlockSelectedRows(object a)
        {
            ActiveSession.RunCheckFromItems(LoadedLabels, false, CollectFieldNames());
        }
    }
}
