/*
 * Toolbar and menu handlers for the attribute grid. They paste tab-separated clipboard text into
 * the selected cells, hide or show rows by selection or by a lab filter, select all visible rows,
 * run an action once the grid has an active cell, simulate a mouse click, and release the
 * session's views. Handlers that change the selection in bulk first detach
 * HandleMainSelectionChanged and reattach it afterwards, so the handler runs once at the end
 * rather than once per row. Row loops start at 1, so row 0 is never hidden, shown or selected by
 * them.
 */
using CoreSYS;
using RalvoDor;
using System.Drawing;
using SkyGIS;
using System.Windows.Forms;
using System.ComponentModel;
using SourceGrid;
using System;

namespace App.Grid
{

    internal partial class AttributeGridPanel : UserControl
    {
        void PasteCells(object sender, EventArgs e)
        {
            string text;
            SourceGrid.Range region;
            string[] lines;
            int row;
            int column;
            int lineIndex;
            int readOnlyCount;
            int startRow;
            int startColumn;
            int endRow;
            int endColumn;
            int pastedCount;
            SourceGrid.Range range;
            string[] cells;
            string cellText;
            SourceGrid.Cells.Cell cell;
            FieldData.DataFieldItem item;

            // The handler stays detached until the paste finishes. The early return below
            // reattaches it before leaving.
            Grid.Selection.SelectionChanged -= HandleMainSelectionChanged;
            text = (string)GetClipboardText();
            SourceGrid.RangeRegion selected = Grid.Selection.GetSelectionRegion();
            // Pasting needs exactly one selected rectangle. Zero or several ranges only produce a
            // bubble message.
            if (selected.Count != 1)
            {
                Grid.Selection.SelectionChanged += HandleMainSelectionChanged;
                RalvoDor.UiHelper.qpk气泡框(Grid, StringTable.StringTable.GetStringByToken(59368));
                return;
            }

            region = selected[0];
            // Before splitting on '\n', every occurrence of one table string is replaced with
            // another.
            text = text.Replace(StringTable.StringTable.GetStringByToken(1168), StringTable.StringTable.GetStringByToken(28716));
            lines = text.Split('\n');
            row = region.Start.Row;
            lineIndex = 0;
            readOnlyCount = 0;
            startRow = startColumn = endRow = endColumn = 0;
            pastedCount = 0;

            while (row <= region.End.Row)
            {
                // Row lineIndex uses its own line unless the lines have run out, or it is a
                // trailing empty line after real lines. Example: "x\ny\n" splits into
                // ["x","y",""], and index 2 is skipped. With two or more lines the paste then
                // stops. A single line is instead repeated on every selected row, so "a\tb" pasted
                // into three selected rows fills each of them.
                if (lineIndex < lines.Length && !(lineIndex == lines.Length - 1 && lineIndex > 0 && lines[lineIndex].Length == 0))
                {
                    cells = lines[lineIndex].Split('\t');
                }
                else if (lines.Length >= 2)
                {
                    break;
                }
                else
                {
                    cells = lines[0].Split('\t');
                }

                // Columns are limited only by the grid width and the number of cells. A line wider
                // than the selection therefore spills to the right of it. Rows never go past
                // region.End.Row, so extra lines are dropped.
                column = region.Start.Column;
                for (int cellIndex = 0; column < Grid.ColumnsCount && cellIndex < cells.Length; cellIndex++, column++)
                {
                    cellText = cells[cellIndex];
                    cell = Grid[row, column] as SourceGrid.Cells.Cell;
                    // The bounds are recorded before the tag checks. Untagged and read-only cells
                    // still widen the rectangle that is reselected afterwards.
                    if (lineIndex == 0)
                    {
                        startRow = row;
                    }

                    endRow = row;
                    if (cellIndex == 0)
                    {
                        startColumn = column;
                    }

                    endColumn = column;
                    item = cell.Tag as FieldData.DataFieldItem;
                    // Cells without a DataFieldItem tag are skipped and counted nowhere.
                    if (item == null)
                    {
                        continue;
                    }
                    // Read-only fields are left unchanged, and only counted for the closing
                    // message.
                    if (item.FieldDefinition.类型 == RalvoDor.autoType.只读字段)
                    {
                        readOnlyCount++;
                        continue;
                    }

                    // The host item is attached and the cell refreshed before its value is set.
                    AttachHostItem(item, cellText);
                    RefreshCellOnUi(cell, true);
                    SetCellValue(cell, cellText);
                    pastedCount++;
                }

                row++;
                lineIndex++;
            }

            // If no cell was visited, the bounds stay 0,0,0,0. The rectangle is selected,
            // deselected, and then, after the handler is reattached, selected again. This way the
            // handler fires only for the final selection.
            range = new SourceGrid.Range(startRow, startColumn, endRow, endColumn);
            Grid.Selection.SelectRange(range, true);
            Grid.Selection.SelectRange(range, false);
            Grid.Selection.SelectionChanged += HandleMainSelectionChanged;
            Grid.Selection.SelectRange(range, true);
            // When no read-only cell was met, one plain success message is logged and shown.
            // Otherwise a formatted message carries the read-only count and the pasted count.
            if (readOnlyCount == 0)
            {
                RalvoDor.cad.sc(StringTable.StringTable.GetStringByToken(59420), new object[0]);
                ShowSteepMessage(StringTable.StringTable.GetStringByToken(59420));
                return;
            }

            string message = string.Format(StringTable.StringTable.GetStringByToken(59430), readOnlyCount, pastedCount);
            RalvoDor.cad.sc(message, new object[0]);
            RalvoDor.UiHelper.qpk气泡框(Grid, message);
        }

        void HandleLockOff(object sender, EventArgs e)
        {
            BuildSelectionText(false);
        }

        void HandleLockOn(object sender, EventArgs e)
        {
            BuildSelectionText(true);
        }

        /// <summary>
        /// An action runs at once if the grid already has an active cell. On an empty grid nothing
        /// happens. Otherwise a screen point 3 pixels inside the first column and first row is
        /// passed to ShowAtPoint, and the active cell is checked again. If there is still none,
        /// deferred.RunAction is registered with AddRunFunction and the argument 100.
        /// </summary>
        public void ScheduleAction(AttributeGridPanel.ActionDelegate action = null)
        {
            DeferredAction deferred;
            SourceGrid.Position position;
            deferred = new DeferredAction();
            deferred.Owner = this;
            deferred.Action = action;
            position = Grid.Selection.ActivePosition;
            if (position.Row != -1)
            {
                if (deferred.Action == null)
                {
                    return;
                }

                deferred.Action.Invoke();
                return;
            }

            if (Grid.ColumnsCount <= 0 || Grid.RowsCount <= 0)
            {
                return;
            }

            ShowAtPoint(Grid.PointToScreen(new System.Drawing.Point(Grid.Columns[0].Width + 3, GetRowHeight(Grid.Rows[0]) + 3)));

            position = Grid.Selection.ActivePosition;
            if (position.Row == -1)
            {
                AddRunFunction(SkyGIS.o.e.eve.sRun, new LanriNex.Engine.Exp.SleepRun.RunFun(deferred.RunAction), 100);
                return;
            }

            if (deferred.Action == null)
            {
                return;
            }

            deferred.Action.Invoke();
        }

        /// <summary>
        /// The cursor is moved, then a left button press and release are sent, and the cursor is
        /// put back where it was. Events are pumped between steps so the target sees the move
        /// before the press and the press before the release.
        /// </summary>
        public static void ClickAtScreenPoint(Point point)
        {
            Point oldPos;
            oldPos = System.Windows.Forms.Control.MousePosition;
            CoreSYS.WinAPI.SetMouseXY(point);
            ProcessEvents(0);
            CoreSYS.WinAPI.mouse_event(CoreSYS.MouseEventFlag.LeftDown, 0, 0, 0, UIntPtr.Zero);
            ProcessEvents(0);
            CoreSYS.WinAPI.mouse_event(CoreSYS.MouseEventFlag.LeftUp, 0, 0, 0, UIntPtr.Zero);
            SkyGIS.o.DoEvents(0);
            CoreSYS.WinAPI.SetMouseXY(oldPos);
        }

        /// <summary>
        /// Compares the tag's LabOp against the application's shared filter.
        /// </summary>
        public bool PassesFilter(CadLabeling.CadLabelTag tag)
        {
            return IsDatSelected(RalvoDor.AppHost.AppContext.ShaiXuan, tag.LabOp);
        }

        /// <summary>
        /// Disables AddButton and enables ConfirmButton; ShowAllRows reverses both. Progress is
        /// logged every 100 rows (row 100, 200, …) with the row and the total. Selected rows keep
        /// their current visibility and are not unhidden.
        /// </summary>
        void HideUnselectedRows(object sender, EventArgs e)
        {
            int row;
            AddButton.Enabled = false;
            ConfirmButton.Enabled = true;
            RunCommand(StringTable.StringTable.GetStringByToken(59486), new object[0]);

            for (row = 1; row < Grid.RowsCount; row++)
            {
                if (row % 100 == 0)
                {
                    RalvoDor.cad.sc(StringTable.StringTable.GetStringByToken(59508), new object[] { row, Grid.RowsCount });
                }

                if (!Grid.Selection.IsSelectedRow(row))
                {
                    Grid.Rows[row].Visible = false;
                }
            }

            RalvoDor.cad.sc(StringTable.StringTable.GetStringByToken(59544), new object[0]);
        }

        void ShowAllRows(object sender, EventArgs e)
        {
            int row;
            AddButton.Enabled = true;
            this.ConfirmButton.Enabled = false;
            for (row = 1; row < Grid.RowsCount; row++)
            {
                Grid.Rows[row].Visible = true;
            }
        }

        /// <summary>
        /// SelectObjectsFromGrid is passed as the callback for LockCAD_t.
        /// </summary>
        void LockDrawing(object sender, EventArgs e)
        {
            SkyGIS.o.ObjMangFunction dlg;
            dlg = SelectObjectsFromGrid;
            SkyGIS.o.LockCAD_t(dlg, true, true);
        }

        /// <summary>
        /// Selects columns 1 through the last column for visible rows and deselects hidden rows.
        /// This keeps rows hidden by a filter out of the selection. RefreshSelection then runs
        /// once, because the handler was detached during the loop.
        /// </summary>
        void SelectAllRows(object sender, EventArgs e)
        {
            int row;
            Grid.Selection.SelectionChanged -= new SourceGrid.RangeRegionChangedEventHandler(this.HandleMainSelectionChanged);

            for (row = 1; row < this.Grid.RowsCount; row++)
            {
                if (this.Grid.Rows[row].Visible)
                {
                    this.Grid.Selection.SelectRange(new SourceGrid.Range(row, 1, row, this.Grid.ColumnsCount - 1), true);
                    continue;
                }

                this.Grid.Selection.SelectRange(new SourceGrid.Range(row, 1, row, this.Grid.ColumnsCount - 1), false);
            }

            this.Grid.Selection.SelectionChanged += new SourceGrid.RangeRegionChangedEventHandler(HandleMainSelectionChanged);

            RefreshSelection();
        }

        /// <summary>
        /// The dialog is seeded with the first loaded label's report and the shared filter. Rows
        /// change only if the form's flag is set afterwards. Each row's tag is read from column 0
        /// and its LabOp is rebuilt before testing. Rows that pass are made visible, so rows hidden
        /// earlier can reappear.
        /// </summary>
        void ApplyLabFilter(object sender, EventArgs e)
        {
            int row;
            CadLabeling.CadLabelTag tag;
            LabEditor.LabFilterForm form = new LabEditor.LabFilterForm(CreateLabOperation(), ((RalvoDor.记忆)GetAppInstance()).ShaiXuan);
            ShowDialogOwned(form, this);
            if (!form.打开设定实验室窗体)
            {
                return;
            }

            AddButton.Enabled = false;
            ConfirmButton.Enabled = true;
            for (row = 1; row < Grid.RowsCount; row++)
            {
                tag = GetInterfaceCellTag(Grid[row, 0]) as CadLabeling.CadLabelTag;
                tag.InitLabOp();
                if (!PassesFilter(tag))
                {
                    Grid.Rows[row].Visible = false;
                }
                else
                {
                    Grid.Rows[row].Visible = true;
                }
            }
        }

        /// <summary>
        /// Returns the primary value of the first loaded label, or a new empty report when none are
        /// loaded.
        /// </summary>
        CoreSYS2.AreaReport3 CreateLabOperation()
        {
            foreach (CadLabeling.CadLabelTag tag in LoadedLabels)
            {
                return (CoreSYS2.AreaReport3)GetHostPrimaryValue(tag);
            }

            return new CoreSYS2.AreaReport3();
        }

        /// <summary>
        /// Toggles IsAlternateIcon. Switching it on clears the status text and reruns the selection
        /// handler with null arguments. Switching it off closes the right-hand tab named after the
        /// field table.
        /// </summary>
        void LoadButtonIcons(object sender, EventArgs e)
        {
            ComponentResourceManager resources;
            resources = new ComponentResourceManager(typeof(AttributeGridPanel));
            IsAlternateIcon = !IsAlternateIcon;
            if (IsAlternateIcon)
            {
                StatusText = "";
                HandleMainSelectionChanged(null, null);
            }
            else
            {
                CloseTabByName(SkyGIS.MainUI.TabOpRight.tabView.tabConX1, fieldTable.名称);
            }
        }

        /// <summary>
        /// Matches the field table's name against five table strings. Each match returns one layer
        /// from the application context; no match returns null.
        /// </summary>
        public RalvoDor.GJdat ResolveCadLayer()
        {
            string name = fieldTable.名称;
            if (name == StringTable.StringTable.GetStringByToken(464))
            {
                return RalvoDor.AppHost.AppContext.gj宗地;
            }

            if (name == StringTable.StringTable.GetStringByToken(574))
            {
                return RalvoDor.AppHost.AppContext.gj自然幢;
            }

            if (name == StringTable.StringTable.GetStringByToken(630))
            {
                return ((RalvoDor.记忆)GetAppInstance()).gj逻辑幢;
            }

            if (name == StringTable.StringTable.GetStringByToken(686))
            {
                return ((RalvoDor.记忆)GetAppInstance()).gj界址线;
            }

            if (name == StringTable.StringTable.GetStringByToken(742))
            {
                return RalvoDor.AppHost.AppContext.gj界址点;
            }

            return null;
        }

        /// <summary>
        /// Every path returns true. With no active view state and ConfirmOnExit false, it returns
        /// at once. Otherwise the box is shown, and export setup runs only when the box returns
        /// true and SkipPrompt is false.
        /// </summary>
        public bool ConfirmClose()
        {
            ComponentResourceManager resources;
            resources = new ComponentResourceManager(typeof(AttributeGridPanel));
            IsAlternateIcon = false;

            if (ActiveViewState == null && !ConfirmOnExit)
            {
                return true;
            }

            if (!CoreSYS.OSEnvironment.ShowBox(StringTable.StringTable.GetStringByToken(58936), StringTable.StringTable.GetStringByToken(46422)))
            {
                return true;
            }

            if (!SkipPrompt)
            {
                OnInitializeExport(null, null);
            }

            return true;
        }

        /// <summary>
        /// With no session this returns at once, so a second call does nothing. The palette is
        /// hidden only if it exists and is not already closing. The session is cleared either way.
        /// </summary>
        public void ReleaseSession()
        {
            if (ActiveSession == null)
            {
                return;
            }

            if (ActiveSession.ErrorView != null)
            {
                CloseDatErrorView(ActiveSession.ErrorView);
                ActiveSession.ErrorView = null;
            }

            if (ActiveSession.PaletteHost != null && !ActiveSession.PaletteHost.isClosing && ActiveSession.PaletteHost.palette != null)
            {
                ActiveSession.PaletteHost.HidePalette();
                ActiveSession.PaletteHost = null;
            }

            ActiveSession = null;
        }

        /// <summary>
        /// Refreshing reuses the row-select handler with null arguments.
        /// </summary>
        void OnRefreshClick(object sender, EventArgs e)
        {
            OnSelectRowClick(null, null);
        }

        /// <summary>
        /// Applies empty text to the selection before showing the help text.
        /// </summary>
        void ShowSteepHelp(object sender, EventArgs e)
        {
            ApplyTextToSelection("", true, true, false);
            CoreSYS.Steep.SteepShow(StringTable.StringTable.GetStringByToken(59672));
        }

        /// <summary>
        /// The active tool's startup action runs before its finish action.
        /// </summary>
        void DisposeTool(object sender, EventArgs e)
        {
            RunStartupAction(ActiveTool);
            RunFinishAction(ActiveTool);
        }
    }
}
