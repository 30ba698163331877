/*
 * Tracks cell selection in two SourceGrid grids, MirrorGrid on the left and PreviewGrid on the
 * right. When the selected row changes, the new row's first cell gets cellSuffix appended and the
 * previously marked row's first cell goes back to its plain number. Delayed report runs are queued
 * through the sleep-run queue when a previous selection exists. The right grid's handlers are
 * attached or detached through SetRightGridEvents, and a right-grid selection also collects the
 * ObjData of matching buildings for a flyhd call. The rest lays out the splitters and opens links
 * whose addresses come from string-table tokens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace App.Grid
{
    internal partial class AttributeGridPanel : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reads the start cell of the first range in MirrorGrid's selection, returning its row and
        /// putting its column in selCol; both are -1 when the selection is empty.
        /// </summary>
        private int GetSelectedRow(out int selCol)
        {
            selCol = -1;
            SourceGrid.RangeRegion selReg = MirrorGrid.Selection.GetSelectionRegion();
            if ((selReg.Count >= 1))
            {
                SourceGrid.Range r1 = selReg[0];
                SourceGrid.Position pt = r1.Start;
                selCol = pt.Column;
                r1 = selReg[0];
                return pt.Row;
            }
            else
            {
                return -1;
            }
        }

        public void OnLeftSelectionChanged(object sender, SourceGrid.RangeRegionChangedEventArgs e)
        {
            int tcol = 0;
            int tRow = GetSelectedRow(out tcol);
            // Only rows greater than 0 are handled, so an empty selection (-1) and row 0 are
            // ignored.
            if ((tRow > 0))
            {
                // filterColumn holds the previously selected row and filterRow the previous column
                // (set at the end of this method). On a new row, for example moving from row 2 to
                // row 5, cell [5,0] becomes 5 plus cellSuffix and cell [2,0] returns to "2".
                if ((tRow != filterColumn))
                {
                    MirrorGrid[tRow, 0].Value = tRow + cellSuffix;
                    if ((filterColumn != -1))
                    {
                        MirrorGrid[filterColumn, 0].Value = filterColumn.ToString();
                    }
                    ActiveTool.SelectedNode.Store.SelectedItem.Value.OnSelectionChanged(sender, e);
                    // A run is queued only when an earlier selection existed, so the first
                    // selection after filterColumn is -1 just marks the row.
                    if ((filterColumn != -1))
                    {
                        OnScheduleRun(null, null);
                    }
                }
                else
                {
                    // Staying on the same row but moving to another column also queues a run,
                    // again only when an earlier selection exists.
                    if ((filterRow != tcol))
                    {
                        if ((filterColumn != -1))
                        {
                            OnScheduleRun(null, null);
                        }
                    }
                }
                // Stored so the next call can compare against this row and column.
                filterColumn = tRow;
                filterRow = tcol;
            }
        }

        /// <summary>
        /// true注册  false取消注册
        /// </summary>
        /// <param name="register"></param>
        public void SetRightGridEvents(bool register)
        {
            if ((register))
            {
                // Removing before adding keeps the handler from being attached twice when register
                // is true on repeated calls; resetting lastGridRow and lastGridColumn makes the
                // next selection count as the first one.
                this.PreviewGrid.Selection.SelectionChanged -= OnRightSelectionChanged;
                this.lastGridRow = -1;
                this.lastGridColumn = -1;
                this.PreviewGrid.Selection.SelectionChanged += OnRightSelectionChanged;
                this.PreviewGrid.MouseUp -= OnRightGridMouseUp;
                this.PreviewGrid.MouseUp += OnRightGridMouseUp;
            }
            else
            {
                this.PreviewGrid.Selection.SelectionChanged -= OnRightSelectionChanged;
                this.PreviewGrid.MouseUp -= OnRightGridMouseUp;
            }
        }

        private void OnRightGridMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Reruns the selection logic on mouse-up; the handler reads the selection itself, so
            // null arguments are enough.
            OnRightSelectionChanged(null, null);
        }

        /// <summary>
        /// Same lookup as GetSelectedRow, but on PreviewGrid.
        /// </summary>
        private int GetRightSelectedRow(out int selCol)
        {
            selCol = -1;
            SourceGrid.RangeRegion selReg = this.PreviewGrid.Selection.GetSelectionRegion();
            if ((selReg.Count < 1))
            {
                return -1;
            }
            SourceGrid.Range r1 = selReg[0];
            SourceGrid.Position pt = r1.Start;
            selCol = pt.Column;
            r1 = selReg[0];
            return pt.Row;
        }

        public void OnRightSelectionChanged(object sender, SourceGrid.RangeRegionChangedEventArgs e)
        {
            int tcol = 0;
            int tRow = GetRightSelectedRow(out tcol);
            if ((tRow <= 0))
            {
                return;
            }
            // The row's object is taken from the Tag of column 2 and is null when that Tag is not
            // an ObjDat.
            SkyGIS.Engine.CadDatOp.ObjDat rowObj = this.PreviewGrid[tRow, 2].Tag as SkyGIS.Engine.CadDatOp.ObjDat;
            if ((ActiveTool.SelectedNode.Store.SelectedItem != null))
            {
                LandParcels.ParcelBuilding n = ActiveTool.CurrentTarget.Source as LandParcels.ParcelBuilding;
                this.ResetState();
                // Buildings of the current target that pass MatchesSelectedName supply their
                // ObjData; a NodeItem built from the row's object receives them as flyObjs, and
                // flyhd(60, true) runs only when at least one matched.
                List<BuildingFloors.BuildingModel2> pset = n.Buildings.Where(pk => MatchesSelectedName(pk)).ToList();
                List<SkyGIS.Engine.CadDatOp.ObjDat> fnobj = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
                foreach (var pk in pset)
                {
                    fnobj.Add(pk.ObjData);
                }
                if ((fnobj.Count != 0))
                {
                    LanriNex.Engine.DatError.NodeItem projNode = new LanriNex.Engine.DatError.NodeItem(rowObj, null, "", true);
                    projNode.flyObjs = fnobj;
                    projNode.flyhd(60d, true);
                }
            }
            if ((tRow != this.lastGridRow))
            {
                this.PreviewGrid[tRow, 0].Value = tRow + cellSuffix;
                if ((this.lastGridRow != -1))
                {
                    this.PreviewGrid[this.lastGridRow, 0].Value = this.lastGridRow.ToString();
                }
            }
            // OnEmptyEvent is skipped for the first selection (lastGridRow -1) and for reselecting
            // the same cell; for example, (2,1) after (2,1) skips it, while (3,0) after (2,1)
            // calls it.
            if (!(((this.lastGridRow == tRow) && (this.lastGridColumn == tcol)) || (this.lastGridRow == -1)))
            {
                this.OnEmptyEvent(null, null);
            }
            this.lastGridRow = tRow;
            this.lastGridColumn = tcol;
        }

        private void OnSourceChanged(object sender, System.EventArgs e)
        {
            // Starts a session with the record of the store's selected item.
            BeginSession(ActiveTool.SelectedNode.Store.SelectedItem.Value.SelectedItem.Record);
        }

        private void OnSourceRefresh(object sender, System.EventArgs e)
        {
            // Ends the session for the same selected record used by OnSourceChanged.
            EndSession(ActiveTool.SelectedNode.Store.SelectedItem.Value.SelectedItem.Record);
        }

        private void ScheduleFirstRun(object sender, System.EventArgs e)
        {
            // Queues ReportDatErrors once on the sleep-run queue with an argument of 100 rather
            // than calling it directly.
            SkyGIS.o.e.eve.sRun.AddFunOne(new LanriNex.Engine.Exp.SleepRun.RunFun(ReportDatErrors), 100);
        }

        private void ScheduleSecondRun(object sender, System.EventArgs e)
        {
            SkyGIS.o.e.eve.sRun.AddFunOne(new LanriNex.Engine.Exp.SleepRun.RunFun(ReportMatchingErrors), 100);
        }

        /// <summary>
        /// Only the second run, ReportMatchingErrors, is queued here.
        /// </summary>
        private void OnScheduleRun(object sender, System.EventArgs e)
        {
            ScheduleSecondRun(null, null);
        }

        private void OnEmptyEvent(object sender, System.EventArgs e)
        {
        }

        public void LayoutSplitters()
        {
            // With num = 4, leftWidth = 412 + 20 + 20 = 452 and rightWidth = 169. When Panel2 is
            // collapsed, a 1000-wide MainSplitter gets 1000 - 452 - 16 = 532. Otherwise it gets
            // Width - 452 - 165 - 169, and BottomSplit gets 452 + 12 = 464.
            int width3 = 4;

            int num = width3;
            int leftWidth = 412 + num * 5 + 20;
            int midWidth = 165;
            int rightWidth = 165 + num;
            if ((this.BottomSplit.Panel2Collapsed))
            {
                this.MainSplitter.SplitterDistance = this.MainSplitter.Width - leftWidth - num * 4;
            }
            else
            {
                this.MainSplitter.SplitterDistance = this.MainSplitter.Width - leftWidth - midWidth - rightWidth;
                this.BottomSplit.SplitterDistance = leftWidth + num * 3;
            }
        }

        private void OnLoadIdle(object sender, System.EventArgs e)
        {
        }

        private void OpenHelpLink(object sender, System.EventArgs e)
        {
            // The address is looked up in the string table by token and passed to OpenUrl.
            CoreSYS.OSEnvironment.OpenUrl(StringTable.StringTable.GetStringByToken(60000));
        }

        private void OpenSupportLink(object sender, System.EventArgs e)
        {
            CoreSYS.OSEnvironment.OpenUrl(StringTable.StringTable.GetStringByToken(44798));
        }

        private void OpenDownloadLink(object sender, System.EventArgs e)
        {
            CoreSYS.OSEnvironment.OpenUrl(StringTable.StringTable.GetStringByToken(60100));
        }

        /// <summary>
        /// 用户控件下来菜单点击了更多
        /// </summary>
        private void OnDropDownClick(object sender, System.EventArgs e)
        {
            // Opens the drop-down list of PrintSplitButton.
            this.PrintSplitButton.ShowDropDown();
        }

        private void ResetState()
        {
        }

        private void OnToggleClick(object sender, System.EventArgs e)
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager((typeof(AttributeGridPanel)));
            // The flag flips on each click; ResetState runs only when the panel becomes collapsed,
            // and its body is empty.
            isCollapsed = !isCollapsed;
            if ((isCollapsed))
            {
                ResetState();
            }
            else
            {
            }
        }
    }
}
