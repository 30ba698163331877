/*
 * Nested helper classes of the attribute grid panel that hold load state and small callbacks for
 * filling the grid from CAD layer labels. LayerLoadState.RunLoadFlow passes ApplyLayerUiState to
 * SkyGIS.o.ForTime, writes a count summary when topology results exist, then calls its end
 * callback. ApplyLayerUiState gets labels from the owner's LayerPalette. A null, empty or filled
 * list decides whether the detail panel shows or the grid is rebuilt with events detached.
 * BuildState forwards grid events to the owner, and ActionInvoker copies config-matched row values
 * into label fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CadLabeling;
using FieldData;
using SkyGIS.Engine.CadDatOp;
namespace App.Grid
{
	partial class AttributeGridPanel:UserControl
	{
        private sealed partial class DelegateCache
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void SetCellValue2(SourceGrid.Cells.Cell cell, FieldData.DataFieldItem dat)
            {
                // The cell takes whatever ReadPropertyValue returns at the moment of the call.
                cell.Value = dat.ReadPropertyValue();
            }
            /// <summary>
            /// Returns the argument unchanged, only widened to object; AsText, AsLabel and
            /// AsCaption do the same for strings.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal object AsObject(ObjDat c)
            {
                return c;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal object AsText(string t)
            {
                return t;
            }
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal object AsLabel(string t)
            {
                return t;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal object ReadRowIndex(SourceGrid.Cells.Cell t)
            {
                // The row index is returned boxed as object, not as int.
                return t.Row.Index;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsNotLocked(HouseholdMembers.HouseholdMember t)
            {
                // True only when IsFlagged is false.
                return !t.IsFlagged;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsNotDisabled(Households.Household t)
            {
                // True only when IsLoaded is false.
                return !t.IsLoaded;
            }
			[MethodImpl(MethodImplOptions.NoInlining)]
            internal object AsCaption(string t)
            {
                return t;
            }
			[MethodImpl(MethodImplOptions.NoInlining)]
            internal bool HasMultipleCells(System.Collections.Generic.List<SourceGrid.Cells.Cell> t)
            {
                // True for two or more cells; an empty or one-cell list gives false.
                return t.Count > 1;
            }
        }
        /// <summary>
        /// Callers set these fields before RunLoadFlow. 是否重读数据 goes to LayerPalette as its first
        /// argument and 是否弹出图层选择界面 as its second.
        /// </summary>
        private sealed class LayerLoadState
        {
            public SkyGIS.o.LoadFun LoadFunction;
            public AttributeGridPanel Owner;
            public AttributeGridPanel.ActionHandler endFunCtion;
            public bool 是否弹出图层选择界面;
            public bool 是否重读数据;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void RunLoadFlow(object t)
            {
                // The delegate is created on the first run and reused by later runs of the same
                // instance.
                if (this.LoadFunction == null)
                {
                    this.LoadFunction = new SkyGIS.o.LoadFun(this.ApplyLayerUiState);
                }
				SkyGIS.o.ForTime(this.LoadFunction, StringTable.StringTable.GetStringByToken(54816), StringTable.StringTable.GetStringByToken(84330));
                // The summary is written only when both the form instance and its Results exist;
                // otherwise this step writes nothing.
                if (PromptHelper.TopologyCheckForm.Instance != null && PromptHelper.TopologyCheckForm.Instance.Results != null)
                {
                    ParcelLabeling.BoundaryBuilder builder = PromptHelper.TopologyCheckForm.Instance.Results.ObjectCollector;
                    if (builder != null)
                    {
                        // The format string is filled with the group count, total object count and
                        // total entry count, in that order.
                        RalvoDor.cad.sc(string.Format(StringTable.StringTable.GetStringByToken(84348), builder.GroupCount(), builder.TotalObjectCount(), builder.TotalEntryCount()), new object[0]);
                    }
                    else
                    {
                        RalvoDor.cad.sc(StringTable.StringTable.GetStringByToken(84406), new object[0]);
                    }
                }
                // The end callback comes last, after the summary, whichever branch
                // ApplyLayerUiState took.
                if (this.endFunCtion != null)
                {
                    this.endFunCtion();
                }
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ApplyLayerUiState()
            {
                RalvoDor.cad.sc(StringTable.StringTable.GetStringByToken(84432), new object[0]);
				// The result picks one of three outcomes: null, an empty list, or labels to load.
				List<CadLabelTag> list = this.Owner.LayerPalette(this.是否重读数据, this.是否弹出图层选择界面);
				if (list == null)
				{
                    // On null, a grid with 2 or more rows is kept and the detail panel hidden;
                    // with 0 or 1 row the detail panel is shown instead.
                    if (2 <= this.Owner.Grid.RowsCount)
					{
						this.Owner.DetailPanel.Visible = false;
						return;
					}
					this.Owner.DetailPanel.Visible = true;
                    GC.Collect();
					return;
				}
				if (list.Count == 0)
				{
					this.Owner.DetailPanel.Visible = true;
                    // On an empty list, the detail panel shows a bubble whose text includes
                    // layer_qs joined with a separator from the string table.
                    RalvoDor.UiHelper.qpk气泡框(this.Owner.DetailPanel, string.Format(StringTable.StringTable.GetStringByToken(84454), CoreSYS.ListHelper.ListToText(RalvoDor.AppHost.AppContext.layer_qs, StringTable.StringTable.GetStringByToken(3448), "", new int[]{})));
                    return;
                }
                // Panel2 stays open only when the field table's 名称 equals this token's text;
                // LayoutSplitters runs after the collapse state is set in both branches.
                if (StringTable.StringTable.GetStringByToken(464) == this.Owner.fieldTable.名称)
                {
                    this.Owner.ActiveTool = new CadLayerPanel.LayerPanelView(this.Owner);
                    this.Owner.MainSplitter.Panel2Collapsed = false;
                    this.Owner.LayoutSplitters();
                }
                else
                {
                    this.Owner.MainSplitter.Panel2Collapsed = true;
                    this.Owner.LayoutSplitters();
                }
                if (StringTable.StringTable.GetStringByToken(630) == this.Owner.fieldTable.名称)
                {
                    this.Owner.BuildContextMenu();
                }
                this.Owner.DetailPanel.Visible = false;
				// Events are detached before LoadedLabels is replaced and BuildGrid runs, and are
				// attached again at the end, so the handlers stay off while the grid is rebuilt.
				this.Owner.UnsubscribeEvents();
				this.Owner.LoadedLabels = list;
				this.Owner.BuildGrid(this.Owner.Grid);
				this.Owner.ExportButton3.Enabled = true;
				this.Owner.FirstButton.Enabled = true;
				this.Owner.RefreshButton.Enabled = true;
                this.Owner.PreviousButton.Enabled = true;
				this.Owner.PageButton.Enabled = true;
				this.Owner.AddButton.Enabled = true;
				this.Owner.PageButton.Enabled = true;
                this.Owner.ExportButton.Enabled = true;
                this.Owner.ToggleButton.Enabled = true;
                this.Owner.NextButton.Enabled = true;
                this.Owner.DeleteButton.Enabled = true;
                this.Owner.ViewSeparator.Visible = true;
				// This block must follow the enabling block above, because it turns ExportButton3
				// back off and hides parts that were just made visible.
				if (this.Owner.SkipPrompt)
				{
					this.Owner.ExportButton3.Enabled = false;
					this.Owner.ToggleButton.Visible = false;
                    this.Owner.NextButton.Visible = false;
                    this.Owner.RenameMenuItem.Visible = false;
                    this.Owner.CopyMenuItem.Visible = false;
                    this.Owner.PasteMenuItem.Visible = false;
					this.Owner.ViewSeparator.Visible = false;
					this.Owner.ViewLockedMenuItem.Visible = false;
					this.Owner.ImportSeparator.Visible = false;
					this.Owner.LocateSeparator.Visible = false;
				}
                this.Owner.SubscribeEvents();
                GC.Collect();
            }
        }
        /// <summary>
        /// Holds the owner and grid that these event handlers work on.
        /// </summary>
        private sealed class BuildState
        {
            public AttributeGridPanel Owner;
            public SourceGrid.CellContextEventHandler CellContextHandler;
            public SourceGrid.Grid grid;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void OnGridMouseDown(object a, MouseEventArgs b)
            {
                // A right click selects the clicked column; any button sets isRefreshing. The
                // sender must be a CellContext or the cast throws.
                if (b.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    SourceGrid.CellContext cellContext = (SourceGrid.CellContext)a;
                    this.Owner.SelectColumn(cellContext.Position.Column);
                }
                this.Owner.isRefreshing = true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void OnCellEditStarted(object a, SourceGrid.CellContextEventArgs b)
            {
                SourceGrid.CellContext cellContext = b.CellContext;
                // The cell comes from an as-cast, so it is null when the position holds another
                // kind of cell.
                SourceGrid.Cells.Cell cell = this.grid[cellContext.Position] as SourceGrid.Cells.Cell;
                string text = "";
                // A null value becomes an empty string.
                if (this.grid[cellContext.Position].Value != null)
                {
                    text = this.grid[cellContext.Position].Value.ToString();
                }
                // The owner receives the value as text with the flag set to true.
                this.Owner.AssignCellValue(cell, text, true);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void OnCellValueChanged(object a, SourceGrid.CellContextEventArgs b)
            {
                SourceGrid.CellContext cellContext = b.CellContext;
                SourceGrid.Cells.Cell cell = this.grid[cellContext.Position] as SourceGrid.Cells.Cell;
                string a2 = "";
                if (this.grid[cellContext.Position].Value != null)
                {
                    a2 = this.grid[cellContext.Position].Value.ToString();
                }
                this.Owner.AssignCellValue(cell, a2, true);
                // After AssignCellValue the cell is overwritten with its string form, so a value 5
                // is stored as "5".
                cell.Value = a2;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void OnCellMouseClick(object a, MouseEventArgs b)
            {
                SourceGrid.CellContext cellContext = (SourceGrid.CellContext)a;
                // A click selects the whole row of the clicked cell.
                this.Owner.SelectRow(cellContext.Position.Row);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void OnSelectionChanged(AttributeGridPanel.CellListHolder x)
            {
                this.Owner.ApplyStyles(x);
            }
        }
        private sealed partial class ActionInvoker
        {
            public RalvoDor.配置支持 conf;
            public List<int> xssok;
            /// <summary>
            /// xssok starts null; the first CollectLayerObjects call fills it and later calls leave
            /// it unchanged.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void CollectLayerObjects(SkyGIS.Engine.CadDatOp.ObjDat obj)
            {
                CadLabelTag labelTag = obj.tag2 as CadLabelTag;
                // Objects with no reference under this token are skipped; otherwise the first
                // referenced object is read as a RowObj.
                if (obj.body_.GetObjRefObjDats(StringTable.StringTable.GetStringByToken(2112)).Count == 0)
                {
                    return;
                }
                RowData.Export.RowObj rowObj = obj.body_.GetObjRefObjDats(StringTable.StringTable.GetStringByToken(2112))[0] as RowData.Export.RowObj;
                List<int> indexes = new List<int>();
                // Only the first 配置集 entry is read. For each of its items, the first label field
                // accepted by ConfigValueMatcher receives rowObj's value for that item's 名称
                // through InvokeAction, and its cached value is then refreshed.
                foreach (RalvoDor.配置项 包含字段 in this.conf.配置.配置集[0].配置项)
                {
                    AttributeGridPanel.ConfigValueMatcher matcher = new AttributeGridPanel.ConfigValueMatcher();
                    matcher.Config = 包含字段;
                    List<FieldData.DataFieldItem> matches = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(labelTag.Fields, new Func<FieldData.DataFieldItem, bool>(matcher.Matches)));
                    if (matches.Count != 0)
                    {
                        FieldData.DataFieldItem field = matches[0];
                        InvokeAction(field, rowObj[matcher.Config.名称]);
                        field.RefreshCachedValue();
                        // Only on the first call, the SortIndex of each matched field is collected
                        // in config order; if two items match fields with SortIndex 3 and 7, xssok
                        // becomes [3, 7].
                        if (this.xssok == null)
                        {
                            indexes.Add(field.SortIndex);
                        }
                    }
                }
                if (this.xssok == null)
                {
                    this.xssok = indexes;
                }
            }
        }
	}
}
