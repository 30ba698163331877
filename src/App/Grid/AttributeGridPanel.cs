/*
 * A WinForms user control that lays out several SourceGrid grids, tool strips and split
 * containers, and lets the user select a whole row or column of the main Grid from the active
 * cell. The constructor first sets default state: -1 for positions that are not yet known, empty
 * lists and strings, and a set of colors. Only then does it call InitializeComponent.
 * GetLayerNames maps the current fieldTable name to one of the layer lists kept in
 * AppHost.AppContext. The row and column selectors clear the current selection and select the new
 * range between UnsubscribeEvents and SubscribeEvents, then call RefreshSelection once.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using RalvoDor;
using RalvoDor._2权属线检查.属性管理器;
namespace App.Grid
{
    internal partial class AttributeGridPanel : System.Windows.Forms.UserControl
    {
        public PropertyGridPanel.PropertyGridView ActiveViewState;
        public AttributeGridPanel.ColorScheme LayerPalette;

        
        private List<FieldData.DataFieldItem> cellTags;
        /// <summary>
        /// Starts as an empty list in the constructor, so callers can add to it or enumerate it
        /// without a null check.
        /// </summary>
        public List<CadLabeling.CadLabelTag> LoadedLabels;
        private string activeKey;
        private 字典操作 attributeDictionary;
        /// <summary>
        /// No value is given in the constructor, and GetLayerNames reads its 名称 without a null
        /// check. It must be assigned before that method runs, or a NullReferenceException follows.
        /// </summary>
        private 字段表 fieldTable;
        private bool SkipPrompt;
        
        private CadLayerPanel.LayerPanelView ActiveTool;
        private SourceGrid.RangeRegion cachedRegion;
        private System.Windows.Forms.ToolStripSeparator contextSeparator;
        private System.Windows.Forms.ToolStripMenuItem insertMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cellMenuItem;
        private bool isDirty;
        public string FilterText;
        private SkyComparer attributeComparer; //排序比较器
        private bool isRefreshing; 
        /// <summary>
        /// Starts as an empty list so later code can add or clear cells without creating it first.
        /// </summary>
        private List<SourceGrid.Cells.Views.Cell> highlightedCells; 

        /// <summary>
        /// The eight colors are given their values in the constructor before InitializeComponent.
        /// They hold those values by the time the designer-built controls exist.
        /// </summary>
        private Color foreColor;
        private Color disabledTextColor;
        private Color errorColor;
        private Color altBackColor;
        private Color defaultBackColor;
        private Color keyBackColor;
        private Color hoverColor;
        private Color editableForeColor;
        
        private bool IsAlternateIcon;
        private PropertyLineCheck.AttachChecker ActiveSession;
        private bool ConfirmOnExit;
        private Sky.Script.单元格 anchorCell;
        private Sky.Script.单元格 activeCell;
        private CadLabeling.CadLabelTag currentItem;
        private List<int> rowIndexes2;
        private List<int> rowIndexes;
        private string StatusText; 
        /// <summary>
        /// lastRow, highlightedRow and anchorRow start at -1. That is the same value the handlers
        /// below read from ActivePosition.Row when no cell is active, and it is never a valid grid
        /// row.
        /// </summary>
        private int lastRow; 
        private int highlightedRow; 
        private int anchorRow; 

        /// <summary>
        /// Starts at 1, not 0, while the position fields below start at -1.
        /// </summary>
        private int pageIndex;
        private string cellSuffix;
        /// <summary>
        /// pivotRow, pivotColumn, filterColumn, filterRow, lastGridRow and lastGridColumn all start
        /// at -1 in the constructor.
        /// </summary>
        private int pivotRow;
        private int pivotColumn;
        private int filterColumn;
        private int filterRow;
        private int lastGridRow;
        private int lastGridColumn;
        private bool isCollapsed;
        
        public TreeNavigation.NodeTreeControl StatusHost;

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolStrip MainToolStrip;
        public System.Windows.Forms.ToolStripButton ExportButton3;
        public System.Windows.Forms.ToolStripSeparator MainSeparator;
        public System.Windows.Forms.ToolStripButton RefreshButton;
        public System.Windows.Forms.ToolStripSeparator ToolSeparatorOne;
        public System.Windows.Forms.ToolStripSeparator ToolSeparatorTwo;
        public System.Windows.Forms.ToolStripSeparator ToolSeparatorThree;
        public System.Windows.Forms.Label HintLabel;
        public SourceGrid.Grid Grid;
        public CoreUI.SkyPanel DetailPanel;
        public System.Windows.Forms.ToolStripButton AddButton;
        public System.Windows.Forms.ContextMenuStrip GridContextMenu;
        public System.Windows.Forms.ToolStripMenuItem CopyMenuItem;
        public System.Windows.Forms.ToolStripMenuItem PasteMenuItem;
        public System.Windows.Forms.ToolStripButton UndoButton;
        public System.Windows.Forms.ToolStripButton RedoButton;
        public System.Windows.Forms.ToolStripButton DeleteButton;
        public System.Windows.Forms.ToolStripButton ExportButton;
        public System.Windows.Forms.ToolStripButton ToggleButton;
        public System.Windows.Forms.ContextMenuStrip ContextMenu;
        public System.Windows.Forms.ToolStripMenuItem ExpandMenuItem;
        public System.Windows.Forms.ToolStripMenuItem CollapseMenuItem;
        public System.Windows.Forms.ToolStripMenuItem RenameMenuItem;
        public System.Windows.Forms.ToolStripMenuItem TreeDeleteMenuItem;
        public System.Windows.Forms.ToolStripButton FirstButton;
        public System.Windows.Forms.ToolStripButton PreviousButton;
        public System.Windows.Forms.ToolStripButton NextButton;
        public System.Windows.Forms.ToolStripButton LastButton;
        public System.Windows.Forms.ToolStripButton PageButton;
        public System.Windows.Forms.SplitContainer MainSplitter;
        public SourceGrid.Grid DetailGrid;
        public System.Windows.Forms.ToolStrip DetailToolStrip;
        public System.Windows.Forms.ToolStripButton DetailAddButton;
        private System.Windows.Forms.ToolStripButton DetailEditButton;
        private System.Windows.Forms.ToolStripButton DetailRemoveButton;
        private System.Windows.Forms.ToolStripButton DetailMoveUpButton;
        public System.Windows.Forms.ToolStripButton DetailMoveDownButton;
        private System.Windows.Forms.ToolStripSeparator DetailSeparator;
        private System.Windows.Forms.ToolStripMenuItem DetailMenuItem;
        public System.Windows.Forms.ToolStripButton ImportButton;
        public System.Windows.Forms.ToolStripButton ExportTableButton;
        public System.Windows.Forms.ToolStripButton ExportButton2;
        private System.Windows.Forms.ToolStripSeparator ExportSeparator;
        private System.Windows.Forms.ToolStripSeparator ImportSeparator;
        public System.Windows.Forms.ToolStripMenuItem HelpMenuItem;
        private System.Windows.Forms.ToolStripSeparator HelpSeparator;
        private System.Windows.Forms.ToolStripMenuItem AboutMenuItem;
        private System.Windows.Forms.ToolStripSplitButton ViewSplitButton;
        private System.Windows.Forms.ToolStripMenuItem ViewAllMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ViewSelectedMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ViewHiddenMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ViewLockedMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ViewOrderMenuItem;
        private System.Windows.Forms.ToolStripSeparator ViewSeparator;
        private System.Windows.Forms.SplitContainer RightSplit;
        private CoreUI.SkyTitlePanel TitlePanel;
        private System.Windows.Forms.Button CloseButton;
        private CoreUI.SkyTree LayerTree;
        private System.Windows.Forms.ImageList TreeImages;
        public System.Windows.Forms.ToolStripButton ConfirmButton;
        private System.Windows.Forms.ToolStripMenuItem LocateMenuItem;
        private System.Windows.Forms.ToolStripSeparator LocateSeparator;
        private System.Windows.Forms.ToolStripSeparator FooterSeparator;
        public System.Windows.Forms.SplitContainer BottomSplit;
        public SourceGrid.Grid BottomGrid;
        public System.Windows.Forms.ToolStrip BottomToolStrip;
        private System.Windows.Forms.ToolStripButton BottomAddButton;
        private System.Windows.Forms.ToolStripButton BottomEditButton;
        private System.Windows.Forms.ToolStripButton BottomDeleteButton;
        public SourceGrid.Grid MirrorGrid;
        public System.Windows.Forms.ToolStrip SideToolStrip;
        private System.Windows.Forms.ToolStripButton SideAddButton;
        private System.Windows.Forms.ToolStripButton SideEditButton;
        private System.Windows.Forms.ToolStripButton SideDeleteButton;
        public SourceGrid.Grid PreviewGrid;
        public System.Windows.Forms.ToolStrip PreviewToolStrip;
        private System.Windows.Forms.ToolStripButton PreviewZoomButton;
        private System.Windows.Forms.ToolStripButton PreviewPanButton;
        private System.Windows.Forms.ToolStripButton PreviewResetButton;
        public System.Windows.Forms.ToolStripButton PreviewPrintButton;
        public System.Windows.Forms.ToolStripButton PreviewSaveButton;
        public System.Windows.Forms.SplitContainer PreviewSplit;
        public System.Windows.Forms.SplitContainer FilterSplit;
        public System.Windows.Forms.ContextMenuStrip ContextMenu2;
        public System.Windows.Forms.ToolStripMenuItem LayerRenameMenuItem;
        public System.Windows.Forms.ToolStripMenuItem LayerDeleteMenuItem;
        private System.Windows.Forms.StatusStrip StatusBar;
        private System.Windows.Forms.ToolStripStatusLabel StatusLabel;
        private CoreUI.SkyPanel FooterPanel;
        private System.Windows.Forms.Label CountLabel;
        private System.Windows.Forms.ToolStripSeparator StatusSeparator;
        private System.Windows.Forms.CheckBox ShowHiddenCheckBox;
        private System.Windows.Forms.ToolStripLabel PageInfoLabel;
        private System.Windows.Forms.ToolStripSeparator PageSeparator;
        private System.Windows.Forms.ToolStripSplitButton PrintSplitButton;
        private System.Windows.Forms.ToolStripMenuItem PrintMenuItem;
        private System.Windows.Forms.ToolStripMenuItem PrintPreviewMenuItem;
        private System.Windows.Forms.ToolStripMenuItem PrintSetupMenuItem;
        public System.Windows.Forms.Label TotalLabel;
        public System.Windows.Forms.Label SelectionLabel;
        private System.Windows.Forms.ToolStripButton HelpButton;
        
        /// <summary>
        /// Win32 SendMessage from user32. It sends Msg to the window hWnd, waits until that window
        /// has handled it and returns that window's result.
        /// </summary>
        [DllImport("user32")]
        private static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, IntPtr lParam);

        /// <summary>
        /// Every default is set before InitializeComponent. The lists, strings, menu items,
        /// comparer and colors already exist when the child controls are created.
        /// </summary>
        public AttributeGridPanel()
        {
            pageIndex = 1;
            StatusText = "";
            cellSuffix = "excel";
            lastRow = -1;
            pivotRow = -1;
            highlightedRow = -1;
            pivotColumn = -1;
            anchorRow = -1;
            filterColumn = -1;
            filterRow = -1;
            lastGridRow = -1;
            lastGridColumn = -1;
            LoadedLabels = new List<CadLabeling.CadLabelTag>();
            activeKey = "";
            contextSeparator = new System.Windows.Forms.ToolStripSeparator();
            // These three menu items are built here in code with fixed texts, not by
            // InitializeComponent. contextSeparator is created just above them.
            insertMenuItem = new System.Windows.Forms.ToolStripMenuItem("删除所选行");
            clearMenuItem = new System.Windows.Forms.ToolStripMenuItem("空间定位");
            cellMenuItem = new System.Windows.Forms.ToolStripMenuItem("批量修改属性值");
            rowIndexes2 = new System.Collections.Generic.List<int>();
            rowIndexes = new System.Collections.Generic.List<int>();
            FilterText = "";
            attributeComparer = new RalvoDor._2权属线检查.属性管理器.SkyComparer();
            
            highlightedCells = new List<SourceGrid.Cells.Views.Cell>();
            
            keyBackColor = Color.PeachPuff;
            hoverColor = Color.FromArgb(0xc5, 0xd7, 0x9b);
            editableForeColor = Color.ForestGreen;
            foreColor = Color.Black;
            disabledTextColor = Color.FromArgb(0x64, 0x64, 0x64);
            errorColor = Color.Red;
            altBackColor = Color.White;
            defaultBackColor = Color.FromArgb(0xf0, 0xf0, 0xf0);
            // Runs last, after every default above has been assigned.
            InitializeComponent();
        }

        

        /// <summary>
        /// Returns a layer list chosen by an exact string match on fieldTable.名称. The four 图斑 names
        /// return AppHost.AppContext.layer_qs. "自然资源要素（自然资源所有权）" returns zrzLayers. "审查线" and "评审线"
        /// return layer_fw. Each name appears in only one test, so the order of the checks does not
        /// change the result. Any other name, including an empty one, gets a new empty list. For
        /// example, a table named "评审线" falls through the first two tests and returns layer_fw.
        /// </summary>
        public List<string> GetLayerNames()
        {
            if (fieldTable.名称 == "耕地图斑" || fieldTable.名称 == "永久基本农田图斑" || fieldTable.名称 == "水田保护区图斑" || fieldTable.名称 == "水田保护区间隔带图斑") return AppHost.AppContext.layer_qs;
            if (fieldTable.名称 == "自然资源要素（自然资源所有权）") return AppHost.AppContext.zrzLayers;
            if (fieldTable.名称 == "审查线" || fieldTable.名称 == "评审线") return AppHost.AppContext.layer_fw;
            return new List<string>();
        }
        
        /// <summary>
        /// Selects the whole row of the active cell. An active Row of -1 means no cell is active.
        /// In that case no selection changes and the hint text is shown by UiHelper.qpk气泡框 over the
        /// Grid.
        /// </summary>
        private void OnSelectRowClick(object sender, EventArgs e)
        {
            var position = this.Grid.Selection.ActivePosition;
            if (!(position.Row == -1))
                SelectRow(position.Row);
            else
                UiHelper.qpk气泡框(this.Grid, "请先选择单元格");
        }
        
        /// <summary>
        /// Replaces the current selection with one row that runs from column 1 to the last column,
        /// so column 0 is left out. For example, rowIndex 5 in a grid with ColumnsCount 8 gives
        /// Range(5, 1, 5, 7). The old ranges are deselected and the new one selected between
        /// UnsubscribeEvents and SubscribeEvents. RefreshSelection then runs once, after the grid
        /// holds its final selection.
        /// </summary>
        private void SelectRow(int rowIndex)
        {
            SourceGrid.Range validRange = new SourceGrid.Range(rowIndex, 1, rowIndex, this.Grid.ColumnsCount - 1);
            this.UnsubscribeEvents();
            // Each range already in the selection is deselected, so only the new row is left
            // selected.
            foreach (SourceGrid.Range range in this.Grid.Selection.GetSelectionRegion())
            {
                this.Grid.Selection.SelectRange(range, false);
            }
            this.Grid.Selection.SelectRange(validRange, true);
            this.SubscribeEvents();
            this.RefreshSelection();
        }

        /// <summary>
        /// Deselects every range in the current selection and then calls RefreshSelection, which
        /// leaves the Grid with nothing selected. Unlike SelectRow and SelectColumn, it does not
        /// call UnsubscribeEvents or SubscribeEvents around the change.
        /// </summary>
        public void ReselectRegions()
        {
            foreach (SourceGrid.Range range in this.Grid.Selection.GetSelectionRegion())
            {
                this.Grid.Selection.SelectRange(range, false);
            }
            this.RefreshSelection();
        }

        /// <summary>
        /// Selects the whole column of the active cell. The test is on the active Row, as in
        /// OnSelectRowClick: -1 means no cell is active, and then the hint text is shown instead.
        /// </summary>
        private void OnGridCellClick(object sender, EventArgs e)
        {
            var position = this.Grid.Selection.ActivePosition;
            if (!(position.Row == -1))
                SelectColumn(position.Column);
            else
                UiHelper.qpk气泡框(this.Grid, "请先选择单元格");
        }

        /// <summary>
        /// Same steps as SelectRow, turned on its side. The old ranges are cleared and then rows 1
        /// to RowsCount - 1 of one column are selected, so row 0 is left out. For example, colIndex
        /// 3 in a grid with RowsCount 10 gives Range(1, 3, 9, 3).
        /// </summary>
        private void SelectColumn(int colIndex)
        {
            UnsubscribeEvents();
            foreach (SourceGrid.Range range in this.Grid.Selection.GetSelectionRegion())
            {
                this.Grid.Selection.SelectRange(range, false);
            }
            // The range is built after the old selection has been cleared. SelectRow builds its
            // range before clearing, which gives the same result because the range depends only on
            // the index and the grid's size.
            SourceGrid.Range validRange = new SourceGrid.Range(1, colIndex, this.Grid.RowsCount - 1, colIndex);
            this.Grid.Selection.SelectRange(validRange, true);
            SubscribeEvents();
            RefreshSelection();
        }
    }
}
