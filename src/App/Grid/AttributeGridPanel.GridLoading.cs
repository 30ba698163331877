/*
 * Loads a list of labelled objects into a SourceGrid attribute table and keeps its cells in step
 * with later property edits. BuildGrid creates one header per visible field and stores that
 * field's column number in SortIndex. It then fills one row per loaded tag, styling the first rows
 * at once and handing the rest to a background task. ApplyPropertyChange later uses SortIndex with
 * rowIndexes and rowIndexes2 to find and refresh the cells of a changed field. RefreshData either
 * starts a reload through RunCommand or only shows or hides the detail panel.
 */
using CoreUI;
using CoreSYS;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using RalvoDor;
using LanriNex;

namespace App.Grid
{
	internal partial class AttributeGridPanel : UserControl
	{
		/// <summary>
		/// Refreshes, in both tracked row lists, the cells of every column whose display name
		/// matches the changed item's label. Then, for each column matching the selected item, it
		/// queues a move of the active cell to that column through ScheduleAction instead of moving
		/// it directly.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyPropertyChange(GridItem changedItem, GridItem selectedItem)
		{
			// A null changed item also skips the selection step.
			if (changedItem == null)
			{
				return;
			}
			string label = changedItem.Label;
			foreach (FieldData.DataFieldItem item in cellTags)
			{
				if (item.displayName.DisplayName != label)
				{
					continue;
				}
				for (int index = 0; index < rowIndexes.Count; index++)
				{
					int row = rowIndexes[index];
					// SortIndex is the column set in BuildGrid, counted from 1 because column 0
					// holds the row headers. The cast yields null for a cell that is not a Cell.
					Cell cell = Grid[row, item.SortIndex] as Cell;
					RefreshCellOnUi(cell, true);
				}
				for (int index = 0; index < rowIndexes2.Count; index++)
				{
					int row = rowIndexes2[index];
					Cell cell = Grid[row, item.SortIndex] as Cell;
					RefreshCellOnUi(cell, true);
				}
			}
			if (selectedItem == null)
			{
				return;
			}
			foreach (FieldData.DataFieldItem item in cellTags)
			{
				if (item.displayName.DisplayName != selectedItem.Label)
				{
					continue;
				}
				CellSelectionState state = new CellSelectionState();
				state.Owner = this;
				state.curPoint = new Position(Grid.Selection.ActivePosition.Row, item.SortIndex);
				// The active cell is already in the target column, so no selection change is
				// queued.
				if (Grid.Selection.ActivePosition == state.curPoint)
				{
					continue;
				}
				// The region is captured now, so the scheduled ApplySelection works with the
				// selection as it was when the change arrived.
				state.SelectedRegion = Grid.Selection.GetSelectionRegion();
				ScheduleAction(new ActionDelegate(state.ApplySelection));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ResizeSplitter()
		{
			// For example, a control 400 pixels high with a 22-pixel status bar gives the splitter
			// a height of 380.
			RightSplit.Size = new Size(Width, Height - StatusBar.Height + 2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ShowSelectionMessage()
		{
			string message = StringTable.StringTable.GetStringByToken(58844);
			SkyGIS.o.e.sel.OutMsg(message);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BuildContextMenu()
		{
			// isDirty marks the menu as built. Without it, a second call would insert the items
			// again and attach each click handler twice.
			if (isDirty)
			{
				return;
			}
			isDirty = true;
			// Inserting both items at index 0 leaves insertMenuItem first and contextSeparator
			// directly below it.
			GridContextMenu.Items.Insert(0, contextSeparator);
			GridContextMenu.Items.Insert(0, insertMenuItem);
			insertMenuItem.Click += CollectObjectIds;
			clearMenuItem.Click += ShowLabelDialog;
			cellMenuItem.Click += ShowFloorDialog;
		}

		/// <summary>
		/// The flags and the callback travel on the state object to RunLoadFlow. On the path
		/// without a reload, this method never calls onFinished.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RefreshData(bool reloadData = false, bool showLayerPicker = false, ActionHandler onFinished = null)
		{
			LayerLoadState state = new LayerLoadState();
			state.Owner = this;
			state.是否重读数据 = reloadData;
			state.是否弹出图层选择界面 = showLayerPicker;
			state.endFunCtion = onFinished;
			if (!ShowHiddenCheckBox.Visible)
			{
				// The checkbox sits at x 308, or 20 pixels further left at 288 when ToggleButton
				// is hidden.
				ShowHiddenCheckBox.Location = new Point(308, 4);
				if (!ToggleButton.Visible)
				{
					ShowHiddenCheckBox.Location = new Point(288, 4);
				}
				ShowHiddenCheckBox.Visible = true;
			}
			if (ConfirmOnExit && CoreSYS.OSEnvironment.ShowBox(StringTable.StringTable.GetStringByToken(58936), StringTable.StringTable.GetStringByToken(46422)))
			{
				OnInitializeExport(null, null);
			}
			// ConfirmOnExit is cleared whatever the answer, so the prompt appears at most once
			// each time the flag is set.
			ConfirmOnExit = false;
			// A reload also runs when TopologyCheckForm.Instance is non-null, even if reloadData
			// is false.
			if (state.是否重读数据 || PromptHelper.TopologyCheckForm.Instance != null)
			{
				RunCommand(new CmdFun(state.RunLoadFlow));
				return;
			}
			// Fewer than 2 rows means there is no data row below the header, so the detail panel
			// is shown instead.
			if (Grid.Rows.Count < 2)
			{
				DetailPanel.Visible = true;
				return;
			}
			DetailPanel.Visible = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BuildGrid(SourceGrid.Grid grid)
		{
			BuildState state = new BuildState();
			state.Owner = this;
			state.grid = grid;
			state.grid.Focus();
			state.grid.Visible = false;
			RightSplit.Visible = false;
			lastRow = -1;
			SuspendRedraw(state.grid.Handle);
			// A null or empty label list returns here, before any headers or rows are built.
			if (LoadedLabels == null)
			{
				return;
			}
			if (LoadedLabels.Count == 0)
			{
				return;
			}
			state.grid.BorderStyle = BorderStyle.FixedSingle;
			state.grid.FixedRows = 1;
			state.grid.FixedColumns = 1;
			state.grid.SelectionMode = GridSelectionMode.Row;
			state.grid.Font = new Font(StringTable.StringTable.GetStringByToken(1556), 9f);
			state.grid.EnableSort = true;
			RalvoDor.cad.sc(StringTable.StringTable.GetStringByToken(58950), new object[0]);
			// The column layout comes only from the first tag's fields. Later rows skip fields of
			// type 隐藏字段 and place the rest by position, so every tag's visible fields are expected
			// to line up with these columns.
			cellTags = LoadedLabels[0].Fields.Where(DelegateCache.Instance.IsNotHidden).ToList();
			state.grid.Redim(0, 0);
			// Redim(0, 0) first drops the old cells. The extra row and column hold the headers: 20
			// labels with 6 visible fields give a 21 × 7 grid.
			state.grid.Redim(LoadedLabels.Count + 1, LoadedLabels[0].Fields.Where(DelegateCache.Instance.IsNotHiddenAttr).Count() + 1);
			CustomEvents headerEvents = new CustomEvents();
			headerEvents.MouseDown += state.OnGridMouseDown;
			SourceGrid.Cells.ColumnHeader indexHeader = new SourceGrid.Cells.ColumnHeader(StringTable.StringTable.GetStringByToken(24282));
			indexHeader.SortComparer = attributeComparer;
			state.grid[0, 0] = indexHeader;
			// editors runs parallel to cellTags, with one entry per column. The entry is null when
			// the field has no dictionary or the dictionary has no names, and such cells fall back
			// to the shared text editor.
			List<SourceGrid.Cells.Editors.ComboBox> editors = new List<SourceGrid.Cells.Editors.ComboBox>();
			for (int columnIndex = 0; columnIndex < cellTags.Count; columnIndex++)
			{
				string caption = cellTags[columnIndex].FieldDefinition.字段名;
				// A reference field that is set and differs from the field name is appended to the
				// caption between two localized strings.
				if (cellTags[columnIndex].FieldDefinition.引用字段 != "" && cellTags[columnIndex].FieldDefinition.引用字段 != caption)
				{
					caption = string.Concat(caption, StringTable.StringTable.GetStringByToken(4492), cellTags[columnIndex].FieldDefinition.引用字段, StringTable.StringTable.GetStringByToken(4498));
				}
				SourceGrid.Cells.ColumnHeader header = new SourceGrid.Cells.ColumnHeader(caption);
				header.SortComparer = attributeComparer;
				header.Tag = cellTags[columnIndex];
				header.Controller.AddController(headerEvents);
				state.grid[0, columnIndex + 1] = header;
				cellTags[columnIndex].SortIndex = columnIndex + 1;
				if (cellTags[columnIndex].FieldDefinition.字典 != "")
				{
					RalvoDor.字典 dictionary = RalvoDor.AppHost.zd字典.GetObj(cellTags[columnIndex].FieldDefinition.字典);
					if (dictionary == null || dictionary.Names == null)
					{
						editors.Add(null);
					}
					else
					{
						SourceGrid.Cells.Editors.ComboBox comboBox = new SourceGrid.Cells.Editors.ComboBox(typeof(string));
						comboBox.StandardValues = dictionary.Names;
						comboBox.EditableMode = EditableMode.DoubleClick;
						BindEditorValidated(comboBox, new CellContextEventHandler(state.OnCellEditStarted));
						editors.Add(comboBox);
					}
				}
				else
				{
					editors.Add(null);
				}
			}
			SourceGrid.Cells.Editors.TextBox textEditor = new SourceGrid.Cells.Editors.TextBox(typeof(string));
			textEditor.EditableMode = EditableMode.DoubleClick;
			BindEditorValidated(textEditor, new CellContextEventHandler(state.OnCellValueChanged));
			CustomEvents rowEvents = new CustomEvents();
			rowEvents.MouseDown += state.OnCellMouseClick;
			// shaded flips whenever a row's group string differs from the previous row's. With
			// groups A, A, B and A not empty, the rows get false, false, true.
			bool shaded = true;
			string lastGroup = "";
			List<CellListHolder> pending = new List<CellListHolder>();
			for (int rowIndex = 0; rowIndex < LoadedLabels.Count; rowIndex++)
			{
				CadLabeling.CadLabelTag tag = LoadedLabels[rowIndex];
				tag.host = this;
				// Progress is reported on rows 1, 11, 21 and so on.
				if (rowIndex % 10 == 0)
				{
					RalvoDor.cad.sc(string.Format(StringTable.StringTable.GetStringByToken(58968), rowIndex + 1, LoadedLabels.Count), new object[0]);
				}
				string group = ((CoreSYS2.AreaReport3)GetObjectLab(tag.Dat)).RunScript(FilterText, "", true, StringTable.StringTable.GetStringByToken(1858));
				if (group != lastGroup)
				{
					shaded = !shaded;
				}
				lastGroup = group;
				state.grid[rowIndex + 1, 0] = new Header(rowIndex + 1);
				SetCellTagValue(state.grid[rowIndex + 1, 0], tag);
				state.grid[rowIndex + 1, 0].ToolTipText = (rowIndex + 1).ToString();
				state.grid[rowIndex + 1, 0].Controller.AddController(rowEvents);
				List<Cell> rowCells = new List<Cell>();
				// editorIndex counts only non-hidden fields, so it is both the editors index and
				// the column number minus 1.
				int editorIndex = 0;
				for (int fieldIndex = 0; fieldIndex < tag.Fields.Count; fieldIndex++)
				{
					FieldData.DataFieldItem field = tag.Fields[fieldIndex];
					if (field.FieldDefinition.类型 == RalvoDor.autoType.隐藏字段)
					{
						continue;
					}
					// The value read here is kept as the field's original value for the loaded
					// row.
					field.OriginalValue = field.ReadPropertyValue();
					Cell cell = new Cell();
					rowCells.Add(cell);
					cell.Tag = field;
					// Read-only fields get no editor. Other fields use their dictionary combo box
					// if one exists, otherwise the shared text editor.
					if (field.FieldDefinition.类型 != RalvoDor.autoType.只读字段)
					{
						if (editors[editorIndex] != null)
						{
							cell.Editor = editors[editorIndex];
						}
						else
						{
							cell.Editor = textEditor;
						}
					}
					Position position = new Position(rowIndex + 1, editorIndex + 1);
					field.LinkedObject = position;
					field.DefaultObject = cell;
					state.grid[position.Row, position.Column] = cell;
					editorIndex++;
				}
				// Rows with index 0 to 14 are refreshed and styled immediately. Later rows are
				// queued with their shade and processed by ThreadTask through
				// state.OnSelectionChanged.
				if (rowIndex >= 15)
				{
					pending.Add(new CellListHolder(rowCells, shaded));
				}
				else
				{
					RefreshCellOnUi(rowCells[0], true);
					foreach (Cell rowCell in rowCells)
					{
						ApplyCellStyle(rowCell, shaded);
					}
				}
			}
			RalvoDor.cad.sc(string.Format(StringTable.StringTable.GetStringByToken(59010), LoadedLabels.Count, LoadedLabels.Count), new object[0]);
			ResumeRedraw(state.grid.Handle);
			state.grid.Refresh();
			if (pending.Count != 0)
			{
				CoreSYS.ThreadTask<CellListHolder>.Run(true, pending, new CoreSYS.ThreadTask<CellListHolder>.RunObjectFun(state.OnSelectionChanged), new CoreSYS.ThreadTask<CellListHolder>.TaskOKEvent(DelegateCache.Instance.SendCommand), StringTable.StringTable.GetStringByToken(59046));
			}
			else
			{
				state.grid.Visible = true;
			}
			// Auto-sizing covers the header row and at most ten data rows. With 50 labels that is
			// rows 0 to 10, and afterwards every column is capped at 100 pixels wide.
			int lastSizedRow = state.grid.Rows.Count - 1;
			if (lastSizedRow > 10)
			{
				lastSizedRow = 10;
			}
			Range sizeRange = new Range(0, 0, lastSizedRow, state.grid.Columns.Count - 1);
			state.grid.AutoSizeCells(sizeRange);
			for (int columnIndex = 0; columnIndex < state.grid.ColumnsCount; columnIndex++)
			{
				if (state.grid.Columns[columnIndex].Width > 100)
				{
					state.grid.Columns[columnIndex].Width = 100;
				}
			}
			state.grid.Visible = true;
			RightSplit.Visible = true;
			RightSplit.Refresh();
			// When the table's name matches a localized string and a data row exists, the first
			// data cell is selected and the objects are reloaded before currentItem is cleared.
			if (state.grid.Rows.Count > 1 && fieldTable.名称 == StringTable.StringTable.GetStringByToken(464))
			{
				state.grid.Selection.SelectCell(new Position(1, 1), true);
				ReloadObjects(false);
				currentItem = null;
			}
		}
	}
}
