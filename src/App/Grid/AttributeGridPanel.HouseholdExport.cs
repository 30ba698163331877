/*
 * Handles the attribute grid panel's toolbar and menu events. The reload, refresh and sync
 * handlers re-run the active tool's finish action, first adding a layer row or running the close
 * action where needed. ExportTable writes a header row, then one spreadsheet row per household and
 * one per member. WriteRow styles its first cell and copies that cell for every later one through
 * the shared activeCell field, which ExportTable resets before writing. OnFieldCellClicked changes
 * a column's referenced field, then rewrites the header and pushes every cell's value back through
 * FormatCells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CoreSYS;
using Sky.Script;
using RalvoDor;
using LanriNex;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;
using SourceGrid;
using CadExcelLink;
using CadLabeling;
using FieldData;
using FieldEditing;
using HouseholdMembers;
using Households;
using LandParcels;
using PropertyAreas;
using PropertyLineCheck;
using Reporting;

namespace App.Grid
{
	internal partial class AttributeGridPanel : UserControl
	{
		private void OnReloadClicked(object sender, EventArgs e)
		{
			RunFinishAction(ActiveTool);
		}

		private void OnRefreshClicked(object sender, EventArgs e)
		{
			ActiveTool.AddLayerRow();
			// Adds a layer row first, then runs the same finish action as reload.
			RunFinishAction(ActiveTool);
		}

		private void OnSyncClicked(object sender, EventArgs e)
		{
			// The close action runs before the finish action, so sync closes and then reloads the
			// active tool.
			RunCloseAction(ActiveTool);
			RunFinishAction(ActiveTool);
		}

		private void ShowContextMenu(object sender, EventArgs e)
		{
			ContextMenu2.Show(Control.MousePosition.X, Control.MousePosition.Y + 15);
		}

		private void OnClearClicked(object sender, EventArgs e)
		{
			if (OSEnvironment.ShowBox(@"选择为空时进行所有检查吗?", "询问"))
			{
				// The save action runs only when the user confirms the prompt.
				RunSaveAction(ActiveTool);
			}
		}

		private void ApplyChanges(object sender, EventArgs e)
		{
			if (!OSEnvironment.ShowBox(@"请先选择区域或地类, 再进行此操作", "询问"))
			{
				return;
			}
			foreach (CadLabelTag item in LoadedLabels)
			{
				// Each label's source is cast to ParcelBuilding, and its working root is replaced
				// by a value built from the cached root. The tool reloads its target data once,
				// after every label is done.
				ParcelBuilding building = item.Source as ParcelBuilding;
				building.HouseholdPanel.WorkingRoot = (ReportDocument)GetWrappedValue(building.HouseholdPanel.CachedRoot);
			}
			ActiveTool.ReloadTargetData();
		}

		private void WriteRow(表格 sheet, int row, List<string> values)
		{
			// Writes one value per column, starting at column 1. The first cell written after
			// activeCell is reset gets a border, alignment and font, and it becomes the template.
			// Later cells are produced by copying that template to their position. Every cell gets
			// the 0.00 format and an auto-fitted column width.
			for (int i = 0; i < values.Count; i++)
			{
				单元格 cell = sheet.取单元格(1, i + 1, row);
				if (activeCell == null)
				{
					cell.边框(样式.单实线, 颜色.黑色, true, true, true, true);
					cell.对齐(水平.靠左, 垂直.居中);
					cell.字体(@"宋体", 10.0, 颜色.黑色, false);
					activeCell = cell;
				}
				else
				{
					activeCell.复制(i + 1, row, true);
				}
				cell.值 = values[i];
				cell.格式 = @"0.00";
				cell.自动列宽(1.0, false);
			}
		}

		private void ExportTable(object sender, EventArgs e)
		{
			string text = OSEnvironment.SaveFileDialog("求面积结果", "Excel文件(*.xls)|*.xls", (string)GetSysVarFileName(SkyGIS.o.e.sv) + "ZDAREA_" + DatServices.get年月日时分秒文件名(GetCurrentTime()), "");
			// An empty path means the dialog was cancelled, so nothing is written.
			if (text == "")
			{
				return;
			}
			// The button stays disabled while the export runs and is enabled again at the end.
			SetItemEnabled(ExportTableButton, false);
			NxOp nxOp = new NxOp();
			OpenEmptyScript(nxOp, text);
			RenameSheet(nxOp.sheet, StringTable.StringTable.GetStringByToken(59120), StringTable.StringTable.GetStringByToken(518));
			表格 sheet = new 表格(nxOp);
			cad.sc(@"_area");
			// Clearing both templates lets the first header cell and the first data cell of this
			// export set new styles.
			anchorCell = null;
			activeCell = null;
			List<string> list = new List<string>
			{
				"BCZHS",
				"ZDDM",
				"SYQXZ"
			};
			List<string> fieldNames = ((总表)GetMasterTable()).户信息.字段名s;
			List<string> headers = list.ToList();
			// Headers are three fixed codes followed by the household field names. Data rows match
			// this layout: two per-parcel values, the household number, then one value per field.
			// With 4 fields, for example, each row has 7 values.
			headers.AddRange(fieldNames.ToList());
			for (int col = 0; col < GetStringListCount(headers); col++)
			{
				单元格 cell = sheet.取单元格(1, col + 1, 1);
				// The first header cell gets a gray background and a blue font and becomes
				// anchorCell. Later header cells are copies of it.
				if (anchorCell != null)
				{
					cell = anchorCell.复制(col + 1, 1, true);
				}
				else
				{
					cell.边框(样式.单实线, 颜色.黑色, true, true, true, true);
					cell.对齐(水平.靠左, 垂直.居中);
					SetCellBackground(cell, 颜色.浅灰色);
					cell.字体(@"宋体", 10.0, 颜色.蓝色, false);
					anchorCell = cell;
				}
				cell.值 = headers[col];
				cell.格式 = @"0.00";
				cell.自动列宽(1.0, true);
			}
			int rowIndex = 2;
			// householdIndex is never reset inside the loop, so household numbering continues
			// across grid rows.
			int householdIndex = 1;
			// Grid row 0 is the header, so data starts at row 1.
			for (int row = 1; row < GetRowCount2(Grid); row++)
			{
				CadLabelTag tag = GetInterfaceCellTag(Grid[row, 0]) as CadLabelTag;
				// When the tag's calculator has no working root yet, the table is rebuilt before
				// it is read.
				if (((BuildingAreaCalculator)GetHostSecondaryValue(tag)).WorkingRoot == null)
				{
					tag.Editor.RebuildTable();
				}
				ReportDocument document = tag.Editor.WorkingRoot;
				// The two leading values are computed once per grid row and copied into every
				// household and member row of that parcel.
				List<string> prefix = new List<string>();
				prefix.Add(tag.LabOp.RunScript(@"CALC_AREA", "", true, "."));
				prefix.Add((string)RunDatScript(GetHostPrimaryValue(tag), StringTable.StringTable.GetStringByToken(26920), "", true, "."));
				foreach (Household household in document.Sections)
				{
					List<string> householdValues = prefix.ToList();
					householdValues.Add(householdIndex.ToString());
					foreach (string header in fieldNames)
					{
						householdValues.Add(document.GetValueByHeader(household.Keys, header));
					}
					WriteRow(sheet, rowIndex, householdValues);
					rowIndex++;
					foreach (HouseholdMember member in household.Members)
					{
						List<string> memberValues = prefix.ToList();
						// Member rows repeat their household's number and read their field values
						// from the member's own values.
						memberValues.Add(householdIndex.ToString());
						foreach (string header in fieldNames)
						{
							memberValues.Add(document.GetValueByHeader(member.Values, header));
						}
						WriteRow(sheet, rowIndex, memberValues);
						rowIndex++;
					}
					householdIndex++;
				}
			}
			// The workbook is saved before the file path is reported.
			SaveScript(nxOp, "");
			RunCommand("生成的文件地址:" + text, new object[0]);
			RunCommand("关闭此界面可继续其他操作", new object[0]);
			ExportTableButton.Enabled = true;
		}

		private void OnEditInfoClicked(object sender, EventArgs e)
		{
			GC.Collect();
			// The dialog edits a copy of the stored link settings. Only on OK are they written
			// back and saved, and a new AttachChecker session is built from them.
			ExcelCadLinkForm form = new ExcelCadLinkForm(AppHost.AppContext.gj户信息.Copy(), CollectFieldNames());
			form.ShowDialog();
			if (!form.isOK)
			{
				return;
			}
			((记忆)GetAppInstance()).gj户信息 = form.LinkSettings;
			AppHost.AppContext.保存();
			ActiveSession = new AttachChecker();
			ActiveSession.AttachConfig = ((记忆)GetAppInstance()).gj户信息.GetGJdat();
			ActiveSession.CadDocument = AppHost.AppContext.gj户信息;
			SkyGIS.o.RunCmdT_One(new CmdFun(UnlockSelectedRows));
			ActiveSession.NextAction = new RalvoDor._2权属线检查._1挂接.FunNext(EditObjectConfig);
		}

		private List<string> MergeValues(List<string> values, List<string> overrides)
		{
			// Returns a list the same length as values. An entry is replaced by the override at
			// the same index when that override is not blank, and extra overrides are ignored. For
			// example, [a,b,c] with [x," "] gives [x,b,c].
			List<string> list = new List<string>();
			for (int i = 0; i < values.Count; i++)
			{
				string text = values[i];
				if (i >= overrides.Count)
				{
					list.Add(text);
					continue;
				}
				string text2 = overrides[i];
				if (text2.Trim() != "")
				{
					text = text2;
				}
				list.Add(text);
			}
			return list;
		}

		private void OnFieldCellClicked(object sender, EventArgs e)
		{
			List<string> list = new List<string>();
			foreach (CadLabelTag item in LoadedLabels)
			{
				foreach (ZDdat zdDat in item.Dat.zd.xdat)
				{
					list.Add(zdDat.ToZDNameString());
				}
				// Duplicates are removed after each label, using the caption delegate.
				list = DatServices.sc删除重复<string>(list, new DatServices.一参数<string>(DelegateCache.Instance.AsCaption));
			}
			RangeRegion selectionRegion = Grid.Selection.GetSelectionRegion();
			if (selectionRegion.Count == 0)
			{
				return;
			}
			// Only the start column of the first selected range is used.
			SourceGrid.Position position = selectionRegion[0].Start;
			int column = position.Column;
			string fieldName = (Grid[0, column].Tag as DataFieldItem).FieldDefinition.字段名;
			字段项 field = fieldTable.GetObj(fieldName);
			if (field == null)
			{
				return;
			}
			FieldReferenceForm form = new FieldReferenceForm(field, list);
			form.ShowDialog();
			if (!form.isOK)
			{
				return;
			}
			// Nothing changes when the dialog returns the current reference.
			if (field.引用字段 == form.SelectedReference)
			{
				return;
			}
			field.引用字段 = form.SelectedReference;
			// For this one field, the reference is also saved in the application settings.
			if (fieldName == StringTable.StringTable.GetStringByToken(26884))
			{
				AppHost.AppContext.sz权利人 = field.引用字段;
				AppHost.AppContext.保存();
			}
			string text = field.字段名;
			if (StringNotEquals(field.引用字段, ""))
			{
				// A non-empty reference is appended to the header, wrapped in two string-table
				// tokens.
				text = (string)ConcatFour(text, StringTable.StringTable.GetStringByToken(4492), field.引用字段, StringTable.StringTable.GetStringByToken(4498));
			}
			SetICellValue(GetCellValue(Grid, 0, column), text);
			// Every cell in the column writes its value back, and then the selection is restored
			// to this column.
			FormatCells(column);
			ReselectRegions();
			SelectColumn(column);
		}

		private void FormatCells(int column)
		{
			for (int i = 1; i < Grid.RowsCount; i++)
			{
				// Progress is reported every 10 rows, for example at rows 10, 20 and 30.
				if (i % 10 == 0)
				{
					cad.sc("已获取面积图层名 {0}/{1}", i, GetRowCount2(Grid));
				}
				SourceGrid.Cells.Cell cell = GetCellValue(Grid, i, column) as SourceGrid.Cells.Cell;
				(cell.Tag as DataFieldItem).WriteBackValue();
				RefreshCellOnUi(cell, true);
			}
		}

		private void OnHelpClicked(object sender, EventArgs e)
		{
			ApplyTextToSelection("", false, false, true);
			// Shows the help image after the selection call.
			Steep.SteepShow("controlDLK_Static/ZDPolys.PNG");
		}

		private string GetCellText(SourceGrid.Cells.Cell cell)
		{
			// Returns the cached value held by the cell's DataFieldItem tag.
			return (cell.Tag as DataFieldItem).GetCachedValue();
		}
	}
}
