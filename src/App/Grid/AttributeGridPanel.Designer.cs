using System;
using System.Drawing;
using System.Windows.Forms;
using Strings = StringTable.StringTable;

namespace App.Grid
{
    internal partial class AttributeGridPanel : UserControl
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttributeGridPanel));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode(Strings.GetStringByToken(41044));
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode(Strings.GetStringByToken(41054));
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode(Strings.GetStringByToken(40994));
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode(Strings.GetStringByToken(2682), new System.Windows.Forms.TreeNode[] { treeNode1, treeNode2, treeNode3 });
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode(Strings.GetStringByToken(2692));
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode(Strings.GetStringByToken(41014));
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode(Strings.GetStringByToken(41024));
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode(Strings.GetStringByToken(41034));
            this.MainToolStrip = new System.Windows.Forms.ToolStrip();
            this.ExportButton3 = new System.Windows.Forms.ToolStripButton();
            this.UndoButton = new System.Windows.Forms.ToolStripButton();
            this.ViewSplitButton = new System.Windows.Forms.ToolStripSplitButton();
            this.ViewSelectedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ViewAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RedoButton = new System.Windows.Forms.ToolStripButton();
            this.DeleteButton = new System.Windows.Forms.ToolStripButton();
            this.MainSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.FirstButton = new System.Windows.Forms.ToolStripButton();
            this.RefreshButton = new System.Windows.Forms.ToolStripButton();
            this.PreviousButton = new System.Windows.Forms.ToolStripButton();
            this.ToolSeparatorOne = new System.Windows.Forms.ToolStripSeparator();
            this.ConfirmButton = new System.Windows.Forms.ToolStripButton();
            this.AddButton = new System.Windows.Forms.ToolStripButton();
            this.ToolSeparatorTwo = new System.Windows.Forms.ToolStripSeparator();
            this.ExportButton = new System.Windows.Forms.ToolStripButton();
            this.ToggleButton = new System.Windows.Forms.ToolStripButton();
            this.ToolSeparatorThree = new System.Windows.Forms.ToolStripSeparator();
            this.NextButton = new System.Windows.Forms.ToolStripButton();
            this.LastButton = new System.Windows.Forms.ToolStripButton();
            this.StatusSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.PageButton = new System.Windows.Forms.ToolStripButton();
            this.PageInfoLabel = new System.Windows.Forms.ToolStripLabel();
            this.PageSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.PrintSplitButton = new System.Windows.Forms.ToolStripSplitButton();
            this.PrintMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PrintPreviewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PrintSetupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Grid = new SourceGrid.Grid();
            this.DetailPanel = new CoreUI.SkyPanel();
            this.HintLabel = new System.Windows.Forms.Label();
            this.GridContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ViewHiddenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LocateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ViewOrderMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ViewSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.TreeDeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RenameMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LocateSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.PasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ImportSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.ViewLockedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DetailMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CollapseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExpandMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MainSplitter = new System.Windows.Forms.SplitContainer();
            this.ShowHiddenCheckBox = new System.Windows.Forms.CheckBox();
            this.BottomSplit = new System.Windows.Forms.SplitContainer();
            this.DetailGrid = new SourceGrid.Grid();
            this.DetailToolStrip = new System.Windows.Forms.ToolStrip();
            this.DetailAddButton = new System.Windows.Forms.ToolStripButton();
            this.DetailMoveDownButton = new System.Windows.Forms.ToolStripButton();
            this.DetailSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.DetailRemoveButton = new System.Windows.Forms.ToolStripButton();
            this.DetailMoveUpButton = new System.Windows.Forms.ToolStripButton();
            this.DetailEditButton = new System.Windows.Forms.ToolStripButton();
            this.ExportSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.ExportTableButton = new System.Windows.Forms.ToolStripButton();
            this.ExportButton2 = new System.Windows.Forms.ToolStripButton();
            this.FooterSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.PreviewPrintButton = new System.Windows.Forms.ToolStripButton();
            this.HelpButton = new System.Windows.Forms.ToolStripButton();
            this.PreviewSplit = new System.Windows.Forms.SplitContainer();
            this.FilterSplit = new System.Windows.Forms.SplitContainer();
            this.BottomGrid = new SourceGrid.Grid();
            this.BottomToolStrip = new System.Windows.Forms.ToolStrip();
            this.BottomAddButton = new System.Windows.Forms.ToolStripButton();
            this.BottomEditButton = new System.Windows.Forms.ToolStripButton();
            this.BottomDeleteButton = new System.Windows.Forms.ToolStripButton();
            this.MirrorGrid = new SourceGrid.Grid();
            this.TotalLabel = new System.Windows.Forms.Label();
            this.SideToolStrip = new System.Windows.Forms.ToolStrip();
            this.SideAddButton = new System.Windows.Forms.ToolStripButton();
            this.SideEditButton = new System.Windows.Forms.ToolStripButton();
            this.SideDeleteButton = new System.Windows.Forms.ToolStripButton();
            this.PreviewGrid = new SourceGrid.Grid();
            this.SelectionLabel = new System.Windows.Forms.Label();
            this.PreviewToolStrip = new System.Windows.Forms.ToolStrip();
            this.PreviewZoomButton = new System.Windows.Forms.ToolStripButton();
            this.PreviewPanButton = new System.Windows.Forms.ToolStripButton();
            this.PreviewSaveButton = new System.Windows.Forms.ToolStripButton();
            this.PreviewResetButton = new System.Windows.Forms.ToolStripButton();
            this.FooterPanel = new CoreUI.SkyPanel();
            this.CountLabel = new System.Windows.Forms.Label();
            this.HelpSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.AboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RightSplit = new System.Windows.Forms.SplitContainer();
            this.TitlePanel = new CoreUI.SkyTitlePanel();
            this.LayerTree = new CoreUI.SkyTree();
            this.TreeImages = new System.Windows.Forms.ImageList(this.components);
            this.CloseButton = new System.Windows.Forms.Button();
            this.ContextMenu2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.LayerRenameMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LayerDeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StatusBar = new System.Windows.Forms.StatusStrip();
            this.StatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.MainToolStrip.SuspendLayout();
            this.Grid.SuspendLayout();
            this.DetailPanel.SuspendLayout();
            this.GridContextMenu.SuspendLayout();
            this.ContextMenu.SuspendLayout();
            this.MainSplitter.Panel1.SuspendLayout();
            this.MainSplitter.Panel2.SuspendLayout();
            this.MainSplitter.SuspendLayout();
            this.BottomSplit.Panel1.SuspendLayout();
            this.BottomSplit.Panel2.SuspendLayout();
            this.BottomSplit.SuspendLayout();
            this.DetailToolStrip.SuspendLayout();
            this.PreviewSplit.Panel1.SuspendLayout();
            this.PreviewSplit.Panel2.SuspendLayout();
            this.PreviewSplit.SuspendLayout();
            this.FilterSplit.Panel1.SuspendLayout();
            this.FilterSplit.Panel2.SuspendLayout();
            this.FilterSplit.SuspendLayout();
            this.BottomToolStrip.SuspendLayout();
            this.MirrorGrid.SuspendLayout();
            this.SideToolStrip.SuspendLayout();
            this.PreviewGrid.SuspendLayout();
            this.PreviewToolStrip.SuspendLayout();
            this.FooterPanel.SuspendLayout();
            this.RightSplit.Panel1.SuspendLayout();
            this.RightSplit.Panel2.SuspendLayout();
            this.RightSplit.SuspendLayout();
            this.TitlePanel.SuspendLayout();
            this.ContextMenu2.SuspendLayout();
            this.StatusBar.SuspendLayout();
            this.SuspendLayout();

            this.MainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.ExportButton3, this.UndoButton, this.ViewSplitButton, this.RedoButton, this.DeleteButton, this.MainSeparator,
                this.FirstButton, this.RefreshButton, this.PreviousButton, this.ToolSeparatorOne, this.ConfirmButton, this.AddButton,
                this.ToolSeparatorTwo, this.ExportButton, this.ToggleButton, this.ToolSeparatorThree, this.NextButton, this.LastButton,
                this.StatusSeparator, this.PageButton, this.PageInfoLabel, this.PageSeparator, this.PrintSplitButton });
            this.MainToolStrip.Location = new System.Drawing.Point(0, 0);
            this.MainToolStrip.Name = Strings.GetStringByToken(60262);
            this.MainToolStrip.Size = new System.Drawing.Size(558, 31);
            this.MainToolStrip.TabIndex = 2;
            this.MainToolStrip.Text = Strings.GetStringByToken(60262);

            this.ExportButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ExportButton3.Enabled = false;
            this.ExportButton3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ExportButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExportButton3.Name = Strings.GetStringByToken(60334);
            this.ExportButton3.Size = new System.Drawing.Size(26, 28);
            this.ExportButton3.Text = Strings.GetStringByToken(60370);
            this.ExportButton3.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.ExportButton3.Click += new System.EventHandler(this.OnInitializeExport);

            this.UndoButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.UndoButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.UndoButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.UndoButton.Name = Strings.GetStringByToken(60436);
            this.UndoButton.Size = new System.Drawing.Size(23, 28);
            this.UndoButton.Text = Strings.GetStringByToken(60472);
            this.UndoButton.Click += new System.EventHandler(this.OnRefreshAll);

            this.ViewSplitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ViewSplitButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.ViewSelectedMenuItem, this.ViewAllMenuItem });
            this.ViewSplitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ViewSplitButton.Name = Strings.GetStringByToken(60548);
            this.ViewSplitButton.Size = new System.Drawing.Size(32, 28);
            this.ViewSplitButton.Text = Strings.GetStringByToken(60594);
            this.ViewSplitButton.Visible = false;
            this.ViewSplitButton.ButtonClick += new System.EventHandler(this.OnRefreshCurrent);

            this.ViewSelectedMenuItem.Name = Strings.GetStringByToken(60646);
            this.ViewSelectedMenuItem.Size = new System.Drawing.Size(288, 22);
            this.ViewSelectedMenuItem.Text = Strings.GetStringByToken(60700);
            this.ViewSelectedMenuItem.Click += new System.EventHandler(this.OnImportClick);

            this.ViewAllMenuItem.Name = Strings.GetStringByToken(60742);
            this.ViewAllMenuItem.Size = new System.Drawing.Size(288, 22);
            this.ViewAllMenuItem.Text = Strings.GetStringByToken(60818);
            this.ViewAllMenuItem.Click += new System.EventHandler(this.OnExportClick);

            this.RedoButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.RedoButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.RedoButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.RedoButton.Name = Strings.GetStringByToken(60910);
            this.RedoButton.Size = new System.Drawing.Size(23, 28);
            this.RedoButton.Text = Strings.GetStringByToken(11742);
            this.RedoButton.Click += new System.EventHandler(this.OnRefreshVisible);

            this.DeleteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DeleteButton.Enabled = false;
            this.DeleteButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.DeleteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteButton.Name = Strings.GetStringByToken(60996);
            this.DeleteButton.Size = new System.Drawing.Size(23, 28);
            this.DeleteButton.Text = Strings.GetStringByToken(61032);
            this.DeleteButton.Click += new System.EventHandler(this.OnRefreshRequested);

            this.MainSeparator.Name = Strings.GetStringByToken(61056);
            this.MainSeparator.Size = new System.Drawing.Size(6, 31);

            this.FirstButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.FirstButton.Enabled = false;
            this.FirstButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.FirstButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FirstButton.Name = Strings.GetStringByToken(61146);
            this.FirstButton.Size = new System.Drawing.Size(28, 28);
            this.FirstButton.Text = Strings.GetStringByToken(14224);
            this.FirstButton.Click += new System.EventHandler(this.SelectAllRows);

            this.RefreshButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.RefreshButton.Enabled = false;
            this.RefreshButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.RefreshButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.RefreshButton.Name = Strings.GetStringByToken(61230);
            this.RefreshButton.Size = new System.Drawing.Size(26, 28);
            this.RefreshButton.Text = Strings.GetStringByToken(61266);
            this.RefreshButton.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.RefreshButton.Click += new System.EventHandler(this.LockDrawing);

            this.PreviousButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PreviousButton.Enabled = false;
            this.PreviousButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PreviousButton.Name = Strings.GetStringByToken(61334);
            this.PreviousButton.Size = new System.Drawing.Size(23, 28);
            this.PreviousButton.Text = Strings.GetStringByToken(49524);
            this.PreviousButton.Click += new System.EventHandler(this.ApplyLabFilter);

            this.ToolSeparatorOne.Name = Strings.GetStringByToken(61372);
            this.ToolSeparatorOne.Size = new System.Drawing.Size(6, 31);

            this.ConfirmButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ConfirmButton.Enabled = false;
            this.ConfirmButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ConfirmButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ConfirmButton.Name = Strings.GetStringByToken(61462);
            this.ConfirmButton.Size = new System.Drawing.Size(26, 28);
            this.ConfirmButton.Text = Strings.GetStringByToken(61498);
            this.ConfirmButton.Click += new System.EventHandler(this.ShowAllRows);

            this.AddButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AddButton.Enabled = false;
            this.AddButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.AddButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddButton.Name = Strings.GetStringByToken(61558);
            this.AddButton.Size = new System.Drawing.Size(26, 28);
            this.AddButton.Text = Strings.GetStringByToken(61594);
            this.AddButton.Click += new System.EventHandler(this.HideUnselectedRows);

            this.ToolSeparatorTwo.Name = Strings.GetStringByToken(61614);
            this.ToolSeparatorTwo.Size = new System.Drawing.Size(6, 31);

            this.ExportButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ExportButton.Enabled = false;
            this.ExportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExportButton.Name = Strings.GetStringByToken(61706);
            this.ExportButton.Size = new System.Drawing.Size(23, 28);
            this.ExportButton.Text = Strings.GetStringByToken(61744);
            this.ExportButton.Click += new System.EventHandler(this.OnContextMenuOpening);

            this.ToggleButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToggleButton.Enabled = false;
            this.ToggleButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToggleButton.Name = Strings.GetStringByToken(61814);
            this.ToggleButton.Size = new System.Drawing.Size(23, 28);
            this.ToggleButton.Text = Strings.GetStringByToken(61852);
            this.ToggleButton.Click += new System.EventHandler(this.OnLoadHook);

            this.ToolSeparatorThree.Name = Strings.GetStringByToken(61878);
            this.ToolSeparatorThree.Size = new System.Drawing.Size(6, 31);

            this.NextButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.NextButton.Enabled = false;
            this.NextButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.NextButton.Name = Strings.GetStringByToken(61920);
            this.NextButton.Size = new System.Drawing.Size(23, 28);
            this.NextButton.Text = Strings.GetStringByToken(61958);
            this.NextButton.Click += new System.EventHandler(this.LoadButtonIcons);

            this.LastButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.LastButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.LastButton.Name = Strings.GetStringByToken(61986);
            this.LastButton.Size = new System.Drawing.Size(23, 28);
            this.LastButton.Text = Strings.GetStringByToken(61986);
            this.LastButton.Visible = false;

            this.StatusSeparator.Name = Strings.GetStringByToken(62022);
            this.StatusSeparator.Size = new System.Drawing.Size(6, 31);

            this.PageButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PageButton.Enabled = false;
            this.PageButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PageButton.Name = Strings.GetStringByToken(62112);
            this.PageButton.Size = new System.Drawing.Size(23, 28);
            this.PageButton.Text = Strings.GetStringByToken(15506);
            this.PageButton.Click += new System.EventHandler(this.OnSelectionReset);

            this.PageInfoLabel.Name = Strings.GetStringByToken(62148);
            this.PageInfoLabel.Size = new System.Drawing.Size(76, 28);
            this.PageInfoLabel.Text = Strings.GetStringByToken(62182);

            this.PageSeparator.Name = Strings.GetStringByToken(62220);
            this.PageSeparator.Size = new System.Drawing.Size(6, 31);

            this.PrintSplitButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.PrintMenuItem, this.PrintPreviewMenuItem, this.PrintSetupMenuItem });
            this.PrintSplitButton.ForeColor = System.Drawing.Color.FromArgb(192, 64, 0);
            this.PrintSplitButton.Name = Strings.GetStringByToken(62262);
            this.PrintSplitButton.Size = new System.Drawing.Size(48, 28);
            this.PrintSplitButton.Text = Strings.GetStringByToken(62296);
            this.PrintSplitButton.ButtonClick += new System.EventHandler(this.OnDropDownClick);

            this.PrintMenuItem.ForeColor = System.Drawing.Color.FromArgb(192, 64, 0);
            this.PrintMenuItem.Name = Strings.GetStringByToken(62304);
            this.PrintMenuItem.Size = new System.Drawing.Size(206, 22);
            this.PrintMenuItem.Text = Strings.GetStringByToken(62350);
            this.PrintMenuItem.Click += new System.EventHandler(this.OpenHelpLink);

            this.PrintPreviewMenuItem.ForeColor = System.Drawing.Color.FromArgb(192, 64, 0);
            this.PrintPreviewMenuItem.Name = Strings.GetStringByToken(62362);
            this.PrintPreviewMenuItem.Size = new System.Drawing.Size(206, 22);
            this.PrintPreviewMenuItem.Text = Strings.GetStringByToken(62408);
            this.PrintPreviewMenuItem.Click += new System.EventHandler(this.OpenSupportLink);

            this.PrintSetupMenuItem.ForeColor = System.Drawing.Color.FromArgb(192, 64, 0);
            this.PrintSetupMenuItem.Name = Strings.GetStringByToken(62432);
            this.PrintSetupMenuItem.Size = new System.Drawing.Size(206, 22);
            this.PrintSetupMenuItem.Text = Strings.GetStringByToken(62482);
            this.PrintSetupMenuItem.Click += new System.EventHandler(this.OpenDownloadLink);

            this.Grid.Controls.Add(this.DetailPanel);
            this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grid.EnableSort = true;
            this.Grid.Location = new System.Drawing.Point(0, 31);
            this.Grid.Name = Strings.GetStringByToken(62510);
            this.Grid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.Grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this.Grid.Size = new System.Drawing.Size(558, 677);
            this.Grid.TabIndex = 6;
            this.Grid.TabStop = true;
            this.Grid.ToolTipText = "";

            this.DetailPanel.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);
            this.DetailPanel.Controls.Add(this.HintLabel);
            this.DetailPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DetailPanel.Location = new System.Drawing.Point(0, 0);
            this.DetailPanel.Name = Strings.GetStringByToken(4210);
            this.DetailPanel.Size = new System.Drawing.Size(558, 677);
            this.DetailPanel.TabIndex = 7;

            this.HintLabel.AutoSize = true;
            this.HintLabel.Font = new System.Drawing.Font(Strings.GetStringByToken(1556), 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)134);
            this.HintLabel.ForeColor = System.Drawing.Color.Gray;
            this.HintLabel.Location = new System.Drawing.Point(50, 2);
            this.HintLabel.Name = Strings.GetStringByToken(5902);
            this.HintLabel.Size = new System.Drawing.Size(72, 16);
            this.HintLabel.TabIndex = 4;
            this.HintLabel.Text = Strings.GetStringByToken(62524);
            this.HintLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this.GridContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.ViewHiddenMenuItem, this.LocateMenuItem, this.ViewOrderMenuItem, this.ViewSeparator, this.TreeDeleteMenuItem,
                this.HelpMenuItem, this.RenameMenuItem, this.LocateSeparator, this.PasteMenuItem, this.CopyMenuItem,
                this.ImportSeparator, this.ViewLockedMenuItem, this.DetailMenuItem });
            this.GridContextMenu.Name = Strings.GetStringByToken(5082);
            this.GridContextMenu.Size = new System.Drawing.Size(296, 242);

            this.ViewHiddenMenuItem.Name = Strings.GetStringByToken(62540);
            this.ViewHiddenMenuItem.Size = new System.Drawing.Size(295, 22);
            this.ViewHiddenMenuItem.Text = Strings.GetStringByToken(62590);
            this.ViewHiddenMenuItem.Visible = false;
            this.ViewHiddenMenuItem.Click += new System.EventHandler(this.OnFieldCellClicked);

            this.LocateMenuItem.Name = Strings.GetStringByToken(62612);
            this.LocateMenuItem.Size = new System.Drawing.Size(295, 22);
            this.LocateMenuItem.Text = Strings.GetStringByToken(62662);
            this.LocateMenuItem.Click += new System.EventHandler(this.SaveSelectedRule);

            this.ViewOrderMenuItem.Name = Strings.GetStringByToken(62684);
            this.ViewOrderMenuItem.Size = new System.Drawing.Size(295, 22);
            this.ViewOrderMenuItem.Text = Strings.GetStringByToken(62732);
            this.ViewOrderMenuItem.Visible = false;
            this.ViewOrderMenuItem.Click += new System.EventHandler(this.BuildTreeFromGrid);

            this.ViewSeparator.Name = Strings.GetStringByToken(42712);
            this.ViewSeparator.Size = new System.Drawing.Size(292, 6);
            this.ViewSeparator.Visible = false;

            this.TreeDeleteMenuItem.Name = Strings.GetStringByToken(62752);
            this.TreeDeleteMenuItem.Size = new System.Drawing.Size(295, 22);
            this.TreeDeleteMenuItem.Text = Strings.GetStringByToken(62800);
            this.TreeDeleteMenuItem.Click += new System.EventHandler(this.HandleLockOff);

            this.HelpMenuItem.Name = Strings.GetStringByToken(62824);
            this.HelpMenuItem.Size = new System.Drawing.Size(295, 22);
            this.HelpMenuItem.Text = Strings.GetStringByToken(62872);
            this.HelpMenuItem.Visible = false;
            this.HelpMenuItem.Click += new System.EventHandler(this.HandleLockOn);

            this.RenameMenuItem.Name = Strings.GetStringByToken(57576);
            this.RenameMenuItem.Size = new System.Drawing.Size(295, 22);
            this.RenameMenuItem.Text = Strings.GetStringByToken(62918);
            this.RenameMenuItem.Click += new System.EventHandler(this.PasteCells);

            this.LocateSeparator.Name = Strings.GetStringByToken(49484);
            this.LocateSeparator.Size = new System.Drawing.Size(292, 6);

            this.PasteMenuItem.Name = Strings.GetStringByToken(62942);
            this.PasteMenuItem.Size = new System.Drawing.Size(295, 22);
            this.PasteMenuItem.Text = Strings.GetStringByToken(62988);
            this.PasteMenuItem.Click += new System.EventHandler(this.OnEditSelectedClick);

            this.CopyMenuItem.Name = Strings.GetStringByToken(63018);
            this.CopyMenuItem.Size = new System.Drawing.Size(295, 22);
            this.CopyMenuItem.Text = Strings.GetStringByToken(63070);
            this.CopyMenuItem.Click += new System.EventHandler(this.OnResetClick);

            this.ImportSeparator.Name = Strings.GetStringByToken(6546);
            this.ImportSeparator.Size = new System.Drawing.Size(292, 6);

            this.ViewLockedMenuItem.Name = Strings.GetStringByToken(63094);
            this.ViewLockedMenuItem.Size = new System.Drawing.Size(295, 22);
            this.ViewLockedMenuItem.Text = Strings.GetStringByToken(63144);
            this.ViewLockedMenuItem.Click += new System.EventHandler(this.OnHelpClicked);

            this.DetailMenuItem.Name = Strings.GetStringByToken(63190);
            this.DetailMenuItem.Size = new System.Drawing.Size(295, 22);
            this.DetailMenuItem.Text = Strings.GetStringByToken(63240);
            this.DetailMenuItem.Visible = false;
            this.DetailMenuItem.Click += new System.EventHandler(this.ShowSteepHelp);

            this.ContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.CollapseMenuItem, this.ExpandMenuItem });
            this.ContextMenu.Name = Strings.GetStringByToken(5082);
            this.ContextMenu.Size = new System.Drawing.Size(137, 48);

            this.CollapseMenuItem.Name = Strings.GetStringByToken(5410);
            this.CollapseMenuItem.Size = new System.Drawing.Size(136, 22);
            this.CollapseMenuItem.Text = Strings.GetStringByToken(376);
            this.CollapseMenuItem.Click += new System.EventHandler(this.OnExportEnabled);

            this.ExpandMenuItem.Name = Strings.GetStringByToken(5270);
            this.ExpandMenuItem.Size = new System.Drawing.Size(136, 22);
            this.ExpandMenuItem.Text = Strings.GetStringByToken(63256);
            this.ExpandMenuItem.Visible = false;
            this.ExpandMenuItem.Click += new System.EventHandler(this.OnExportDisabled);

            this.MainSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainSplitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.MainSplitter.Location = new System.Drawing.Point(0, 0);
            this.MainSplitter.Name = Strings.GetStringByToken(2738);
            this.MainSplitter.Panel1.Controls.Add(this.ShowHiddenCheckBox);
            this.MainSplitter.Panel1.Controls.Add(this.Grid);
            this.MainSplitter.Panel1.Controls.Add(this.MainToolStrip);
            this.MainSplitter.Panel2.Controls.Add(this.BottomSplit);
            this.MainSplitter.Panel2.Controls.Add(this.FooterPanel);
            this.MainSplitter.Size = new System.Drawing.Size(1312, 708);
            this.MainSplitter.SplitterDistance = 558;
            this.MainSplitter.TabIndex = 8;

            this.ShowHiddenCheckBox.AutoSize = true;
            this.ShowHiddenCheckBox.BackColor = System.Drawing.Color.FromArgb(244, 244, 244);
            this.ShowHiddenCheckBox.Checked = true;
            this.ShowHiddenCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ShowHiddenCheckBox.ForeColor = System.Drawing.Color.DimGray;
            this.ShowHiddenCheckBox.Location = new System.Drawing.Point(357, 8);
            this.ShowHiddenCheckBox.Name = Strings.GetStringByToken(1414);
            this.ShowHiddenCheckBox.Size = new System.Drawing.Size(72, 16);
            this.ShowHiddenCheckBox.TabIndex = 7;
            this.ShowHiddenCheckBox.Text = Strings.GetStringByToken(63270);
            this.ShowHiddenCheckBox.UseVisualStyleBackColor = false;
            this.ShowHiddenCheckBox.Visible = false;
            this.ShowHiddenCheckBox.CheckedChanged += new System.EventHandler(this.OnLoadIdle);

            this.BottomSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BottomSplit.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.BottomSplit.Location = new System.Drawing.Point(0, 0);
            this.BottomSplit.Name = Strings.GetStringByToken(63282);
            this.BottomSplit.Panel1.Controls.Add(this.DetailGrid);
            this.BottomSplit.Panel1.Controls.Add(this.DetailToolStrip);
            this.BottomSplit.Panel2.Controls.Add(this.PreviewSplit);
            this.BottomSplit.Size = new System.Drawing.Size(750, 708);
            this.BottomSplit.SplitterDistance = 412;
            this.BottomSplit.TabIndex = 8;

            this.DetailGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DetailGrid.EnableSort = true;
            this.DetailGrid.Location = new System.Drawing.Point(0, 31);
            this.DetailGrid.Name = Strings.GetStringByToken(63316);
            this.DetailGrid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.DetailGrid.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this.DetailGrid.Size = new System.Drawing.Size(412, 677);
            this.DetailGrid.TabIndex = 7;
            this.DetailGrid.TabStop = true;
            this.DetailGrid.ToolTipText = "";

            this.DetailToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.DetailAddButton, this.DetailMoveDownButton, this.DetailSeparator, this.DetailRemoveButton, this.DetailMoveUpButton,
                this.DetailEditButton, this.ExportSeparator, this.ExportTableButton, this.ExportButton2, this.FooterSeparator,
                this.PreviewPrintButton, this.HelpButton });
            this.DetailToolStrip.Location = new System.Drawing.Point(0, 0);
            this.DetailToolStrip.Name = Strings.GetStringByToken(63330);
            this.DetailToolStrip.Size = new System.Drawing.Size(412, 31);
            this.DetailToolStrip.TabIndex = 4;
            this.DetailToolStrip.Text = Strings.GetStringByToken(63330);

            this.DetailAddButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DetailAddButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.DetailAddButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DetailAddButton.Name = Strings.GetStringByToken(63404);
            this.DetailAddButton.Size = new System.Drawing.Size(26, 28);
            this.DetailAddButton.Text = Strings.GetStringByToken(3316);
            this.DetailAddButton.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.DetailAddButton.Visible = false;
            this.DetailAddButton.Click += new System.EventHandler(this.OnReloadClicked);

            this.DetailMoveDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DetailMoveDownButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.DetailMoveDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DetailMoveDownButton.Name = Strings.GetStringByToken(63492);
            this.DetailMoveDownButton.Size = new System.Drawing.Size(23, 28);
            this.DetailMoveDownButton.Text = Strings.GetStringByToken(63530);
            this.DetailMoveDownButton.Click += new System.EventHandler(this.ShowContextMenu);

            this.DetailSeparator.Name = Strings.GetStringByToken(63538);
            this.DetailSeparator.Size = new System.Drawing.Size(6, 31);

            this.DetailRemoveButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.DetailRemoveButton.ImageTransparentColor = System.Drawing.Color.Maroon;
            this.DetailRemoveButton.Name = Strings.GetStringByToken(63630);
            this.DetailRemoveButton.Size = new System.Drawing.Size(72, 28);
            this.DetailRemoveButton.Text = Strings.GetStringByToken(63668);
            this.DetailRemoveButton.Click += new System.EventHandler(this.OnRefreshClicked);

            this.DetailMoveUpButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.DetailMoveUpButton.ImageTransparentColor = System.Drawing.Color.Maroon;
            this.DetailMoveUpButton.Name = Strings.GetStringByToken(63728);
            this.DetailMoveUpButton.Size = new System.Drawing.Size(76, 28);
            this.DetailMoveUpButton.Text = Strings.GetStringByToken(63766);
            this.DetailMoveUpButton.Click += new System.EventHandler(this.OnSyncClicked);

            this.DetailEditButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DetailEditButton.Name = Strings.GetStringByToken(63828);
            this.DetailEditButton.Size = new System.Drawing.Size(23, 28);
            this.DetailEditButton.Click += new System.EventHandler(this.DisposeTool);

            this.ExportSeparator.Name = Strings.GetStringByToken(63866);
            this.ExportSeparator.Size = new System.Drawing.Size(6, 31);

            this.ExportTableButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ExportTableButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExportTableButton.Name = Strings.GetStringByToken(63958);
            this.ExportTableButton.Size = new System.Drawing.Size(23, 28);
            this.ExportTableButton.Text = Strings.GetStringByToken(61744);
            this.ExportTableButton.Click += new System.EventHandler(this.ExportTable);

            this.ExportButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ExportButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExportButton2.Name = Strings.GetStringByToken(64046);
            this.ExportButton2.Size = new System.Drawing.Size(23, 28);
            this.ExportButton2.Text = Strings.GetStringByToken(61852);
            this.ExportButton2.Click += new System.EventHandler(this.OnEditInfoClicked);

            this.FooterSeparator.Name = Strings.GetStringByToken(64084);
            this.FooterSeparator.Size = new System.Drawing.Size(6, 31);

            this.PreviewPrintButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PreviewPrintButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PreviewPrintButton.Name = Strings.GetStringByToken(64176);
            this.PreviewPrintButton.Size = new System.Drawing.Size(23, 28);
            this.PreviewPrintButton.Text = Strings.GetStringByToken(15506);
            this.PreviewPrintButton.Visible = false;
            this.PreviewPrintButton.Click += new System.EventHandler(this.ScheduleFirstRun);

            this.HelpButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.HelpButton.Name = Strings.GetStringByToken(64214);
            this.HelpButton.Size = new System.Drawing.Size(88, 28);
            this.HelpButton.Text = Strings.GetStringByToken(64252);
            this.HelpButton.Visible = false;
            this.HelpButton.Click += new System.EventHandler(this.OnToggleClick);

            this.PreviewSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PreviewSplit.Location = new System.Drawing.Point(0, 0);
            this.PreviewSplit.Name = Strings.GetStringByToken(64266);
            this.PreviewSplit.Panel1.Controls.Add(this.FilterSplit);
            this.PreviewSplit.Panel2.Controls.Add(this.PreviewGrid);
            this.PreviewSplit.Panel2.Controls.Add(this.PreviewToolStrip);
            this.PreviewSplit.Size = new System.Drawing.Size(334, 708);
            this.PreviewSplit.SplitterDistance = 186;
            this.PreviewSplit.TabIndex = 9;

            this.FilterSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FilterSplit.Location = new System.Drawing.Point(0, 0);
            this.FilterSplit.Name = Strings.GetStringByToken(64300);
            this.FilterSplit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.FilterSplit.Panel1.Controls.Add(this.BottomGrid);
            this.FilterSplit.Panel1.Controls.Add(this.BottomToolStrip);
            this.FilterSplit.Panel2.Controls.Add(this.MirrorGrid);
            this.FilterSplit.Panel2.Controls.Add(this.SideToolStrip);
            this.FilterSplit.Size = new System.Drawing.Size(186, 708);
            this.FilterSplit.SplitterDistance = 344;
            this.FilterSplit.TabIndex = 11;

            this.BottomGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BottomGrid.EnableSort = true;
            this.BottomGrid.Location = new System.Drawing.Point(0, 31);
            this.BottomGrid.Name = Strings.GetStringByToken(64334);
            this.BottomGrid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.BottomGrid.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this.BottomGrid.Size = new System.Drawing.Size(186, 313);
            this.BottomGrid.TabIndex = 8;
            this.BottomGrid.TabStop = true;
            this.BottomGrid.ToolTipText = "";

            this.BottomToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.BottomAddButton, this.BottomEditButton, this.BottomDeleteButton });
            this.BottomToolStrip.Location = new System.Drawing.Point(0, 0);
            this.BottomToolStrip.Name = Strings.GetStringByToken(64348);
            this.BottomToolStrip.Size = new System.Drawing.Size(186, 31);
            this.BottomToolStrip.TabIndex = 6;
            this.BottomToolStrip.Text = Strings.GetStringByToken(64348);

            this.BottomAddButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.BottomAddButton.ImageTransparentColor = System.Drawing.Color.Maroon;
            this.BottomAddButton.Name = Strings.GetStringByToken(64422);
            this.BottomAddButton.Size = new System.Drawing.Size(72, 28);
            this.BottomAddButton.Text = Strings.GetStringByToken(64460);
            this.BottomAddButton.Click += new System.EventHandler(this.OnSelectionModelClick);

            this.BottomEditButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BottomEditButton.Name = Strings.GetStringByToken(64520);
            this.BottomEditButton.Size = new System.Drawing.Size(23, 28);
            this.BottomEditButton.Click += new System.EventHandler(this.OnSelectionModelActivated);

            this.BottomDeleteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BottomDeleteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BottomDeleteButton.Name = Strings.GetStringByToken(64608);
            this.BottomDeleteButton.Size = new System.Drawing.Size(23, 28);
            this.BottomDeleteButton.Text = Strings.GetStringByToken(64608);
            this.BottomDeleteButton.ToolTipText = Strings.GetStringByToken(64646);
            this.BottomDeleteButton.Visible = false;

            this.MirrorGrid.Controls.Add(this.TotalLabel);
            this.MirrorGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MirrorGrid.EnableSort = true;
            this.MirrorGrid.Location = new System.Drawing.Point(0, 31);
            this.MirrorGrid.Name = Strings.GetStringByToken(64800);
            this.MirrorGrid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.MirrorGrid.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this.MirrorGrid.Size = new System.Drawing.Size(186, 329);
            this.MirrorGrid.TabIndex = 12;
            this.MirrorGrid.TabStop = true;
            this.MirrorGrid.ToolTipText = "";

            this.TotalLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.TotalLabel.AutoSize = true;
            this.TotalLabel.ForeColor = System.Drawing.Color.Gray;
            this.TotalLabel.Location = new System.Drawing.Point(54, 20);
            this.TotalLabel.Name = Strings.GetStringByToken(5864);
            this.TotalLabel.Size = new System.Drawing.Size(77, 24);
            this.TotalLabel.TabIndex = 0;
            this.TotalLabel.Text = Strings.GetStringByToken(64814);
            this.TotalLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this.SideToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.SideAddButton, this.SideEditButton, this.SideDeleteButton });
            this.SideToolStrip.Location = new System.Drawing.Point(0, 0);
            this.SideToolStrip.Name = Strings.GetStringByToken(64844);
            this.SideToolStrip.Size = new System.Drawing.Size(186, 31);
            this.SideToolStrip.TabIndex = 11;
            this.SideToolStrip.Text = Strings.GetStringByToken(64844);

            this.SideAddButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.SideAddButton.ImageTransparentColor = System.Drawing.Color.Maroon;
            this.SideAddButton.Name = Strings.GetStringByToken(64918);
            this.SideAddButton.Size = new System.Drawing.Size(72, 28);
            this.SideAddButton.Text = Strings.GetStringByToken(64956);
            this.SideAddButton.Click += new System.EventHandler(this.OnFieldEditorChanged);

            this.SideEditButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SideEditButton.Name = Strings.GetStringByToken(65016);
            this.SideEditButton.Size = new System.Drawing.Size(23, 28);
            this.SideEditButton.Click += new System.EventHandler(this.OnFieldEditorCommit);

            this.SideDeleteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SideDeleteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SideDeleteButton.Name = Strings.GetStringByToken(65104);
            this.SideDeleteButton.Size = new System.Drawing.Size(23, 28);
            this.SideDeleteButton.Text = Strings.GetStringByToken(65104);
            this.SideDeleteButton.ToolTipText = Strings.GetStringByToken(65142);
            this.SideDeleteButton.Visible = false;

            this.PreviewGrid.Controls.Add(this.SelectionLabel);
            this.PreviewGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PreviewGrid.EnableSort = true;
            this.PreviewGrid.Location = new System.Drawing.Point(0, 31);
            this.PreviewGrid.Name = Strings.GetStringByToken(65210);
            this.PreviewGrid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.PreviewGrid.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this.PreviewGrid.Size = new System.Drawing.Size(144, 677);
            this.PreviewGrid.TabIndex = 14;
            this.PreviewGrid.TabStop = true;
            this.PreviewGrid.ToolTipText = "";

            this.SelectionLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.SelectionLabel.ForeColor = System.Drawing.Color.Gray;
            this.SelectionLabel.Location = new System.Drawing.Point(3, 22);
            this.SelectionLabel.Name = Strings.GetStringByToken(7080);
            this.SelectionLabel.Size = new System.Drawing.Size(138, 30);
            this.SelectionLabel.TabIndex = 4;
            this.SelectionLabel.Text = Strings.GetStringByToken(65224);
            this.SelectionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this.PreviewToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.PreviewZoomButton, this.PreviewPanButton, this.PreviewSaveButton, this.PreviewResetButton });
            this.PreviewToolStrip.Location = new System.Drawing.Point(0, 0);
            this.PreviewToolStrip.Name = Strings.GetStringByToken(65260);
            this.PreviewToolStrip.Size = new System.Drawing.Size(144, 31);
            this.PreviewToolStrip.TabIndex = 13;
            this.PreviewToolStrip.Text = Strings.GetStringByToken(65260);

            this.PreviewZoomButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.PreviewZoomButton.ImageTransparentColor = System.Drawing.Color.Maroon;
            this.PreviewZoomButton.Name = Strings.GetStringByToken(65334);
            this.PreviewZoomButton.Size = new System.Drawing.Size(84, 28);
            this.PreviewZoomButton.Text = Strings.GetStringByToken(65372);
            this.PreviewZoomButton.ToolTipText = Strings.GetStringByToken(65384);
            this.PreviewZoomButton.Click += new System.EventHandler(this.OnSourceChanged);

            this.PreviewPanButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PreviewPanButton.Name = Strings.GetStringByToken(65462);
            this.PreviewPanButton.Size = new System.Drawing.Size(23, 28);
            this.PreviewPanButton.Click += new System.EventHandler(this.OnSourceRefresh);

            this.PreviewSaveButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PreviewSaveButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PreviewSaveButton.Name = Strings.GetStringByToken(65550);
            this.PreviewSaveButton.Size = new System.Drawing.Size(23, 20);
            this.PreviewSaveButton.Text = Strings.GetStringByToken(15506);
            this.PreviewSaveButton.Visible = false;
            this.PreviewSaveButton.Click += new System.EventHandler(this.OnEmptyEvent);

            this.PreviewResetButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PreviewResetButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PreviewResetButton.Name = Strings.GetStringByToken(65638);
            this.PreviewResetButton.Size = new System.Drawing.Size(23, 28);
            this.PreviewResetButton.Text = Strings.GetStringByToken(65104);
            this.PreviewResetButton.ToolTipText = Strings.GetStringByToken(65676);
            this.PreviewResetButton.Visible = false;

            this.FooterPanel.BackColor = System.Drawing.Color.FromArgb(180, 180, 180);
            this.FooterPanel.Controls.Add(this.CountLabel);
            this.FooterPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FooterPanel.Location = new System.Drawing.Point(0, 0);
            this.FooterPanel.Name = Strings.GetStringByToken(8490);
            this.FooterPanel.Size = new System.Drawing.Size(750, 708);
            this.FooterPanel.TabIndex = 9;

            this.CountLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.CountLabel.Location = new System.Drawing.Point(36, 19);
            this.CountLabel.Name = Strings.GetStringByToken(6702);
            this.CountLabel.Size = new System.Drawing.Size(692, 670);
            this.CountLabel.TabIndex = 0;
            this.CountLabel.Text = Strings.GetStringByToken(65698);
            this.CountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this.HelpSeparator.Name = Strings.GetStringByToken(5180);
            this.HelpSeparator.Size = new System.Drawing.Size(145, 6);

            this.AboutMenuItem.Name = Strings.GetStringByToken(65754);
            this.AboutMenuItem.Size = new System.Drawing.Size(148, 22);
            this.AboutMenuItem.Text = Strings.GetStringByToken(65800);
            this.AboutMenuItem.Click += new System.EventHandler(this.OnRefreshClick);

            this.RightSplit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.RightSplit.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.RightSplit.Location = new System.Drawing.Point(0, 0);
            this.RightSplit.Name = Strings.GetStringByToken(3240);
            this.RightSplit.Panel1.Controls.Add(this.TitlePanel);
            this.RightSplit.Panel2.Controls.Add(this.MainSplitter);
            this.RightSplit.Size = new System.Drawing.Size(1515, 708);
            this.RightSplit.SplitterDistance = 199;
            this.RightSplit.TabIndex = 9;

            SetAliType(this.TitlePanel, CoreUI.AliType.Center);
            this.TitlePanel.AllCon = this.LayerTree;
            this.TitlePanel.BodyNoBackColor = false;
            this.TitlePanel.Controls.Add(this.LayerTree);
            this.TitlePanel.Controls.Add(this.CloseButton);
            this.TitlePanel.direction = CoreUI.Direction.Horizontal;
            this.TitlePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TitlePanel.Location = new System.Drawing.Point(0, 0);
            this.TitlePanel.Name = Strings.GetStringByToken(2772);
            this.TitlePanel.Size = new System.Drawing.Size(199, 708);
            this.TitlePanel.TabIndex = 0;
            this.TitlePanel.TitleHeight = 30;
            this.TitlePanel.TitleText = Strings.GetStringByToken(65812);
            this.TitlePanel.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
            SetFontColor(this.TitlePanel, System.Drawing.Color.FromArgb(0, 0, 0));
            this.TitlePanel.是否自动颜色 = false;
            SetTitleFillColor(this.TitlePanel, System.Drawing.Color.FromArgb(250, 250, 250));
            SetBorderColor(this.TitlePanel, System.Drawing.Color.FromArgb(180, 180, 180));

            this.LayerTree.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.LayerTree.BorderStyle = System.Windows.Forms.BorderStyle.None;
            treeNode1.Name = Strings.GetStringByToken(41044);
            treeNode1.Text = Strings.GetStringByToken(41044);
            treeNode2.Name = Strings.GetStringByToken(41054);
            treeNode2.Text = Strings.GetStringByToken(41054);
            treeNode3.Name = Strings.GetStringByToken(40994);
            treeNode3.Text = Strings.GetStringByToken(40994);
            treeNode4.BackColor = System.Drawing.SystemColors.Highlight;
            treeNode4.ForeColor = System.Drawing.SystemColors.HighlightText;
            treeNode4.Name = Strings.GetStringByToken(2682);
            treeNode4.Text = Strings.GetStringByToken(2682);
            this.LayerTree.SelectedNode = treeNode4;
            this.LayerTree.ImageIndex = 0;
            this.LayerTree.ImageList = this.TreeImages;
            this.LayerTree.ItemHeight = 19;
            this.LayerTree.Location = new System.Drawing.Point(1, 31);
            this.LayerTree.Name = Strings.GetStringByToken(2834);
            treeNode5.Name = Strings.GetStringByToken(2692);
            treeNode5.Text = Strings.GetStringByToken(2692);
            treeNode6.Name = Strings.GetStringByToken(41014);
            treeNode6.Text = Strings.GetStringByToken(41014);
            treeNode7.Name = Strings.GetStringByToken(41024);
            treeNode7.Text = Strings.GetStringByToken(41024);
            treeNode8.Name = Strings.GetStringByToken(41034);
            treeNode8.Text = Strings.GetStringByToken(41034);
            this.LayerTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] { treeNode4, treeNode5, treeNode6, treeNode7, treeNode8 });
            this.LayerTree.SelectedImageIndex = 0;
            this.LayerTree.Size = new System.Drawing.Size(197, 676);
            this.LayerTree.TabIndex = 1;

            this.TreeImages.TransparentColor = System.Drawing.Color.Transparent;

            this.CloseButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.CloseButton.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.CloseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CloseButton.Location = new System.Drawing.Point(160, 0);
            this.CloseButton.Name = Strings.GetStringByToken(1462);
            this.CloseButton.Size = new System.Drawing.Size(39, 31);
            this.CloseButton.TabIndex = 0;
            this.CloseButton.Text = Strings.GetStringByToken(3324);
            this.CloseButton.UseVisualStyleBackColor = false;
            this.CloseButton.Click += new System.EventHandler(this.CollapseLeftPanel);

            this.ContextMenu2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.LayerRenameMenuItem, this.LayerDeleteMenuItem });
            this.ContextMenu2.Name = Strings.GetStringByToken(5082);
            this.ContextMenu2.Size = new System.Drawing.Size(185, 48);

            this.LayerRenameMenuItem.Name = Strings.GetStringByToken(65824);
            this.LayerRenameMenuItem.Size = new System.Drawing.Size(184, 22);
            this.LayerRenameMenuItem.Text = Strings.GetStringByToken(65864);
            this.LayerRenameMenuItem.Click += new System.EventHandler(this.OnClearClicked);

            this.LayerDeleteMenuItem.Name = Strings.GetStringByToken(65886);
            this.LayerDeleteMenuItem.Size = new System.Drawing.Size(184, 22);
            this.LayerDeleteMenuItem.Text = Strings.GetStringByToken(65926);
            this.LayerDeleteMenuItem.Visible = false;
            this.LayerDeleteMenuItem.Click += new System.EventHandler(this.ApplyChanges);

            this.StatusBar.BackColor = System.Drawing.Color.WhiteSmoke;
            this.StatusBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.StatusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.StatusLabel });
            this.StatusBar.Location = new System.Drawing.Point(0, 711);
            this.StatusBar.Name = Strings.GetStringByToken(65948);
            this.StatusBar.Size = new System.Drawing.Size(1515, 22);
            this.StatusBar.TabIndex = 10;
            this.StatusBar.Text = Strings.GetStringByToken(65948);

            this.StatusLabel.Name = Strings.GetStringByToken(66034);
            this.StatusLabel.Size = new System.Drawing.Size(28, 17);
            this.StatusLabel.Text = Strings.GetStringByToken(1350);
            this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.StatusLabel.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.StatusLabel.Visible = false;
            this.StatusLabel.Click += new System.EventHandler(this.CopyStatusText);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.StatusBar);
            this.Controls.Add(this.RightSplit);
            this.Name = Strings.GetStringByToken(66080);
            this.Size = new System.Drawing.Size(1515, 733);

            this.MainToolStrip.ResumeLayout(false);
            this.MainToolStrip.PerformLayout();
            this.Grid.ResumeLayout(false);
            this.DetailPanel.ResumeLayout(false);
            this.DetailPanel.PerformLayout();
            this.GridContextMenu.ResumeLayout(false);
            this.ContextMenu.ResumeLayout(false);
            this.MainSplitter.Panel1.ResumeLayout(false);
            this.MainSplitter.Panel1.PerformLayout();
            this.MainSplitter.Panel2.ResumeLayout(false);
            this.MainSplitter.ResumeLayout(false);
            this.BottomSplit.Panel1.ResumeLayout(false);
            this.BottomSplit.Panel1.PerformLayout();
            this.BottomSplit.Panel2.ResumeLayout(false);
            this.BottomSplit.ResumeLayout(false);
            this.DetailToolStrip.ResumeLayout(false);
            this.DetailToolStrip.PerformLayout();
            this.PreviewSplit.Panel1.ResumeLayout(false);
            this.PreviewSplit.Panel2.ResumeLayout(false);
            this.PreviewSplit.Panel2.PerformLayout();
            this.PreviewSplit.ResumeLayout(false);
            this.FilterSplit.Panel1.ResumeLayout(false);
            this.FilterSplit.Panel1.PerformLayout();
            this.FilterSplit.Panel2.ResumeLayout(false);
            this.FilterSplit.Panel2.PerformLayout();
            this.FilterSplit.ResumeLayout(false);
            this.BottomToolStrip.ResumeLayout(false);
            this.BottomToolStrip.PerformLayout();
            this.MirrorGrid.ResumeLayout(false);
            this.MirrorGrid.PerformLayout();
            this.SideToolStrip.ResumeLayout(false);
            this.SideToolStrip.PerformLayout();
            this.PreviewGrid.ResumeLayout(false);
            this.PreviewToolStrip.ResumeLayout(false);
            this.PreviewToolStrip.PerformLayout();
            this.FooterPanel.ResumeLayout(false);
            this.RightSplit.Panel1.ResumeLayout(false);
            this.RightSplit.Panel2.ResumeLayout(false);
            this.RightSplit.ResumeLayout(false);
            this.TitlePanel.ResumeLayout(false);
            this.ContextMenu2.ResumeLayout(false);
            this.StatusBar.ResumeLayout(false);
            this.StatusBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
