/*
 * Styles, refreshes and edits cells of a SourceGrid attribute grid whose data cells carry a
 * DataFieldItem in their Tag, and exports the grid to a spreadsheet script. An edit goes through
 * AssignCellValue, which writes the matching label and the field, then calls RefreshCellOnUi; that
 * marshals RefreshCellRow to the UI thread, which rewrites each cell value in the row and can
 * reapply styles through ResetCellStyle and ApplyCellStyle. GetCellView shares one view object per
 * color and bold combination through highlightedCells. RefreshSelection keeps the last selection
 * in cachedRegion so that region is restyled with one callback before the new selection is styled
 * with another.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LanriNex;
using System.Reflection;
using Sky.Script;
using RalvoDor;
using FieldData;

namespace App.Grid
{
    internal partial class AttributeGridPanel : UserControl
    {
        /// <summary>
        /// Win32 message id sent by SuspendRedraw and ResumeRedraw; a wParam of 0 stops painting
        /// and 1 turns it back on.
        /// </summary>
        private const int WM_SETREDRAW = 11;

        /// <summary>
        /// 刷新所在行并按选中状态设置样式
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ApplyStyles(CellListHolder r)
        {
            // RefreshCellRow walks every column of the given cell's row, so passing Cells[0]
            // refreshes the whole row; the list must not be empty.
            RefreshCellOnUi(r.Cells[0], true);
            foreach (SourceGrid.Cells.Cell c in r.Cells)
            {
                // The row's IsSelectable flag fills ApplyCellStyle's selected argument, so a
                // selectable row gets defaultBackColor on rule-checked cells.
                ApplyCellStyle(c, r.IsSelectable);
            }
        }

        /// <summary>
        /// 将选择范围内的单元格变色
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void StyleRegion(SourceGrid.RangeRegion a, CellFormatHandler b)
        {
            int column = 0;
            foreach (SourceGrid.Range r in a)
            {
                int row = 0;

                // Both bounds are inclusive, so each range covers (End - Start + 1) columns times
                // (End - Start + 1) rows.
                for (column = r.Start.Column; column <= r.End.Column; ++column)
                    for (row = r.Start.Row; row <= r.End.Row; ++row)
                    {
                        // Row 0 is the header row and is never formatted; a range over rows 0..2
                        // of column 1 formats only (1,1) and (2,1).
                        if (row == 0) continue;
                        // Cells of another type, or cells whose Tag is not a DataFieldItem, are
                        // skipped without calling the callback.
                        if (this.Grid[row, column] is SourceGrid.Cells.Cell o) if (o.Tag is DataFieldItem item) InvokeCellFormat(b, o, item);
                    }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RefreshSelection()
        {
            // On the first call nothing has been styled yet, so there is no earlier region to
            // restore.
            if (cachedRegion != null)
            {
                // Each handler is built once and kept in a DelegateCache static field, so repeated
                // selection changes reuse the same delegate.
                StyleRegion(cachedRegion, DelegateCache.ItemCallback ?? (DelegateCache.ItemCallback = new CellFormatHandler(DelegateCache.Instance.SetCellValue)));
            }
            SourceGrid.RangeRegion region = this.Grid.Selection.GetSelectionRegion();
            StyleRegion(region, DelegateCache.ItemAction ?? (DelegateCache.ItemAction = new CellFormatHandler(DelegateCache.Instance.SetCellValue2)));
            // The region stored here is the one restyled with ItemCallback on the next call.
            cachedRegion = region;
        }

        /// <summary>
        /// 赋值
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AssignCellValue(SourceGrid.Cells.Cell a, string b, bool notify = true)
        {
            // The cell's Tag is expected to hold a DataFieldItem.
            DataFieldItem item = a.Tag as DataFieldItem;
            string oldValue = item.ReadPropertyValue();
            // The label value is looked up before the comparison, so it is computed even when
            // nothing changes.
            string labValue = (string)LookupByName(item, b);
            // Writing the same value sets no flag, writes nothing and refreshes nothing.
            if (b != oldValue)
            {
                ConfirmOnExit = true;
                // Only the first label whose name equals the field name is updated; if no label
                // matches, the labels are left as they are and the property is still written.
                foreach (CoreSYS2.DataLabel lab in item.OwnerData.Lab.dats)
                {
                    if (lab.name == item.FieldDefinition.字段名)
                    {
                        lab.value = labValue;
                        break;
                    }
                }
                // The property is written after the label, then the row is redrawn from the new
                // data.
                item.WritePropertyValue(b);
                RefreshCellOnUi(a, true);
            }
        }

        /// <summary>
        /// 刷新所在行的值
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RefreshCellRow(SourceGrid.Cells.Cell a, bool resetStyle)
        {
            // The host data of the edited cell is read once and applied to every field in the same
            // row.
            CoreSYS2.AreaReport3 c = (CoreSYS2.AreaReport3)GetHostData((a.Tag as DataFieldItem));
            // Column 0 holds row headers, so the loop starts at column 1.
            for (int i = 1; i < this.Grid.ColumnsCount; i++)
            {
                SourceGrid.Cells.Cell cell = this.Grid[a.Row.Index, i] as SourceGrid.Cells.Cell;
                DataFieldItem fieldItem = cell.Tag as DataFieldItem;
                if (fieldItem is DataFieldItem item)
                {
                    // ApplyDatLabOp runs before GetHostInfo, so the displayed value reflects the
                    // host data just applied.
                    item.ApplyDatLabOp(c); cell.Value = GetHostInfo(item);
                }
                if (resetStyle)
                {
                    ResetCellStyle(cell);
                }
            }
        }

        /// <summary>
        /// 在界面线程中刷新所在行的值
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RefreshCellOnUi(SourceGrid.Cells.Cell a, bool resetStyle = true)
        {
            // Invoke blocks until the delegate has run on the UI thread, so the row is up to date
            // when this method returns.
            this.Invoke((MethodInvoker)delegate ()
            {
                RefreshCellRow(a, resetStyle);
            });
        }

        /// <summary>
        /// 暂停控件重绘
        /// </summary>
        public static void SuspendRedraw(nint v)
        {
            SendMessage(v, WM_SETREDRAW, 0, IntPtr.Zero);
        }

        /// <summary>
        /// 恢复控件重绘
        /// </summary>
        public static void ResumeRedraw(nint v)
        {
            SendMessage(v, WM_SETREDRAW, 1, IntPtr.Zero);
        }

        /// <summary>
        /// Does a linear search of highlightedCells that compares only back color, fore color and
        /// Bold. A match is returned as a shared instance, so changing it restyles every cell that
        /// uses it. Otherwise a new size-9 view is created and cached for later calls.
        /// </summary>
        public SourceGrid.Cells.Views.Cell GetCellView(System.Drawing.Color backColor, System.Drawing.Color textColor, bool bold)
        {
            SourceGrid.Cells.Views.Cell a;
            foreach (SourceGrid.Cells.Views.Cell cell in this.highlightedCells)
            {
                if (cell.BackColor == backColor && cell.ForeColor == textColor && cell.Font.Bold == bold) return cell;
            }
            a = new SourceGrid.Cells.Views.Cell();
            a.BackColor = backColor;
            a.ForeColor = textColor;
            if (!bold)
            {
                a.Font = new Font(StringTable.StringTable.GetStringByToken(1556), 9);
            }
            else
            {
                a.Font = new Font(StringTable.StringTable.GetStringByToken(1556), 9, FontStyle.Bold);
            }
            this.highlightedCells.Add(a);
            return a;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ApplyCellStyle(SourceGrid.Cells.Cell a, bool selected)
        {
            DataFieldItem c = a.Tag as DataFieldItem;
            // Starts from altBackColor and foreColor. A failed rule check switches these to
            // keyBackColor and errorColor. A rule-checked cell that is selected gets
            // defaultBackColor, and a rule-checked read-only cell gets disabledTextColor.
            var color0 = altBackColor;
            var color1 = foreColor;
            if (!c.IsRuleChecked)
            {
                color0 = keyBackColor;
                color1 = errorColor;
            }
            else
            {
                if (selected)
                {
                    color0 = defaultBackColor;
                }
                if (c.FieldDefinition.类型 == RalvoDor.autoType.只读字段)
                {
                    color1 = disabledTextColor;
                }
            }

            // This runs whatever the rule state, so a read-only field always ends with hoverColor
            // as background, even after a failed check.
            if (c.FieldDefinition.类型 == RalvoDor.autoType.只读字段)
            {
                color0 = hoverColor;
            }
            else if (c.IsReadOnlyUnchanged())
            {
                color1 = editableForeColor;
            }

            // Bold is always false here, so only non-bold views come from this path.
            a.View = GetCellView(color0, color1, false);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ResetCellStyle(SourceGrid.Cells.Cell a)
        {
            // A cell is treated as selected only if its current background is defaultBackColor,
            // the color ApplyCellStyle gives selected rule-checked cells. The selection look
            // therefore survives a refresh. Read-only cells carry hoverColor, so they come back as
            // unselected.
            bool b = true;
            if (a.View.BackColor != defaultBackColor) { b = false; }
            ApplyCellStyle(a, b);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnContextMenuOpening(object a, EventArgs b)
        {
            // X comes from Cursor.Position and Y from Control.MousePosition; both are screen
            // coordinates, and the menu is placed 15 pixels left of and below the pointer.
            this.ContextMenu.Show(Cursor.Position.X - 15, Control.MousePosition.Y + 15);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnExportDisabled(object a, EventArgs b)
        {
            // false exports raw property values from ReadPropertyValue.
            ExportGrid(false);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnExportEnabled(object a, EventArgs b)
        {
            // true exports the display values from GetHostInfo.
            ExportGrid(true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ExportGrid(bool useHostInfo)
        {
            // The suggested file name joins five parts: the current file name, a separator token,
            // the table name, the same separator, and a timestamp built from DateTime.Now.
            string path = CoreSYS.OSEnvironment.SaveFileDialog(StringTable.StringTable.GetStringByToken(59058), StringTable.StringTable.GetStringByToken(59076), string.Concat(new string[] { SkyGIS.o.e.sv.FileNameNoKZM, StringTable.StringTable.GetStringByToken(3380), this.fieldTable.名称, StringTable.StringTable.GetStringByToken(3380), RalvoDor.DatServices.get年月日时分秒文件名(DateTime.Now) }), "");
            // An empty path returns before the button or any file is touched.
            if (path == "") { return; }

            ExportButton.Enabled = false;

            // Any existing file at the path is deleted before the new script is opened there.
            if (System.IO.File.Exists(path)) { System.IO.File.Delete(path); }

            NxOp script = new NxOp();

            OpenEmptyScript(script, path);
            script.sheet.RenName(StringTable.StringTable.GetStringByToken(59120), this.fieldTable.名称);

            Sky.Script.表格 tableSheet = new Sky.Script.表格(script);
            RunCommand(StringTable.StringTable.GetStringByToken(59136), new object[0]);
            Sky.Script.单元格 cell = null, rightCell = null;
            for (int i = 0; i < this.Grid.RowsCount; i++)
            {
                for (int j = 0; j < this.Grid.ColumnsCount; j++)
                {
                    // Grid row i and column j map to the script's 1-based row i+1 and column j+1.
                    Sky.Script.单元格 xCell = tableSheet.取单元格(1, j + 1, i + 1);
                    string cellValue = "";
                    // Cells past row 0 and column 0 are data cells; everything in the first row or
                    // first column is written as a header.
                    if (i > 0 && j > 0)
                    {
                        // The first data cell is styled in full and kept as a template, and every
                        // later data cell copies that template's style to its own position.
                        if (rightCell == null)
                        {
                            xCell.边框(Sky.Script.样式.细线, Sky.Script.颜色.黑色, true, true, true, true);
                            xCell.对齐(Sky.Script.水平.居中, Sky.Script.垂直.靠上);
                            xCell.字体(StringTable.StringTable.GetStringByToken(1556), 10, Sky.Script.颜色.黑色, false);
                            rightCell = xCell;
                        }
                        else
                        {
                            rightCell.复制(j + 1, i + 1, true);
                        }

                        DataFieldItem item = this.Grid[i, j].Tag as DataFieldItem;
                        if (useHostInfo)
                        {
                            cellValue = (string)GetHostInfo(item);
                        }
                        else
                        {
                            cellValue = item.ReadPropertyValue();
                        }

                        xCell.值 = cellValue;
                        xCell.格式 = StringTable.StringTable.GetStringByToken(59164);
                        xCell.自动列宽(1.0, false);
                    }
                    else
                    {
                        // The header template follows the same pattern with its own background and
                        // font, set on the first header cell, which is grid cell (0,0).
                        if (cell == null)
                        {
                            xCell.边框(Sky.Script.样式.细线, Sky.Script.颜色.黑色, true, true, true, true);
                            xCell.对齐(Sky.Script.水平.居中, Sky.Script.垂直.靠上);
                            xCell.背景(Sky.Script.颜色.浅灰色);
                            xCell.字体(StringTable.StringTable.GetStringByToken(1556), 10, (Sky.Script.颜色)56, false);
                            cell = xCell;
                        }
                        else
                        {
                            xCell = cell.复制(j + 1, i + 1, true);
                        }

                        // Header text comes from GetCellValue applied twice and is then turned
                        // into a string.
                        cellValue = GetCellValue(GetCellValue(this.Grid, i, j)).ToString();

                        xCell.值 = cellValue;
                        xCell.格式 = StringTable.StringTable.GetStringByToken(59164);
                        xCell.自动列宽(1.0, true);
                    }
                }
            }
            // After saving, two messages are sent through cad.sc, the first including the path,
            // and the button is enabled again.
            script.Save("");

            RalvoDor.cad.sc(StringTable.StringTable.GetStringByToken(59170) + path);
            RalvoDor.cad.sc(StringTable.StringTable.GetStringByToken(59184));
            ExportButton.Enabled = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnLoadHook(object a, EventArgs b)
        {
            System.GC.Collect();
            // If no layer resolves, the method stops before any session is created.
            if (ResolveCadLayer() == null) { return; }
            ActiveSession = new PropertyLineCheck.AttachChecker();//避免进行频繁的修改导致数据混乱的情况发生，清空上一次的数据
            // ResolveCadLayer is called a second time here rather than reusing the result of the
            // check above.
            ActiveSession.AttachConfig = ResolveCadLayer();
            // NextAction is set only after RunCmdT_One has returned from running LockSelectedRows.
            SkyGIS.o.RunCmdT_One(new LanriNex.CmdFun(LockSelectedRows)); ActiveSession.NextAction = new RalvoDor._2权属线检查._1挂接.FunNext(EditConfiguration);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnRefreshRequested(object a, EventArgs b)
        {
            // The refresh runs only when the confirmation box returns true.
            if (ShowMessageBox(StringTable.StringTable.GetStringByToken(59206), StringTable.StringTable.GetStringByToken(46422)))
            {
                this.RefreshData(false, false, null);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnRefreshAll(object a, EventArgs b)
        {
            // This handler passes true for both leading flags.
            RefreshData(true, true, null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnRefreshVisible(object a, EventArgs b)
        {
            RefreshData(true, false, null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnRefreshCurrent(object a, EventArgs b)
        {
            // The arguments are the same as in OnRefreshVisible, so both handlers refresh the same
            // way.
            RefreshData(true, false, null);
        }
    }
}
