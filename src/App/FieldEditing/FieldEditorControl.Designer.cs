using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace App.FieldEditing
{
    internal partial class FieldEditorControl : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            components = new Container();
            TreeNode treeNode1 = new TreeNode(StringTable.StringTable.GetStringByToken(40994));
            TreeNode treeNode2 = new TreeNode(StringTable.StringTable.GetStringByToken(41004));
            TreeNode treeNode3 = new TreeNode(StringTable.StringTable.GetStringByToken(2682), new TreeNode[] { treeNode1, treeNode2 });
            TreeNode treeNode4 = new TreeNode(StringTable.StringTable.GetStringByToken(2692));
            TreeNode treeNode5 = new TreeNode(StringTable.StringTable.GetStringByToken(41014));
            TreeNode treeNode6 = new TreeNode(StringTable.StringTable.GetStringByToken(41024));
            TreeNode treeNode7 = new TreeNode(StringTable.StringTable.GetStringByToken(41034));
            TreeNode treeNode8 = new TreeNode(StringTable.StringTable.GetStringByToken(41044));
            TreeNode treeNode9 = new TreeNode(StringTable.StringTable.GetStringByToken(41054));
            mainSplit = new SplitContainer();
            detailTitlePanel = new CoreUI.SkyTitlePanel();
            disallowDuplicatesCheck = new CheckBox();
            scopeCombo = new ComboBox();
            scopeLabel = new Label();
            expressionHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            expressionBox = new TextBox();
            okButton = new Button();
            cancelButton = new Button();
            applyButton = new Button();
            ownerLabel = new Label();
            valueBox = new TextBox();
            valueHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            contextPanel = new CoreUI.SkyPanel();
            resetButton = new Button();
            importButton = new Button();
            valueLabel = new Label();
            fieldTree = new CoreUI.SkyTree();
            iconList = new ImageList(components);
            rightPanel = new CoreUI.SkyPanel();
            detailPanel = new CoreUI.SkyPanel();
            valuePanel = new CoreUI.SkyPanel();
            referenceFieldBox = new TextBox();
            searchHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            searchLabel = new Label();
            unitHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            fieldNameBox = new TextBox();
            valueCaptionLabel = new Label();
            titlePanel = new CoreUI.SkyTitlePanel();
            descriptionBox = new RichTextBox();
            footerPanel = new CoreUI.SkyPanel();
            descriptionHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            dictionaryCombo = new ComboBox();
            groupHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            groupCombo = new ComboBox();
            nameHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            typeComboBox = new ComboBox();
            localeLabel = new Label();
            unitLabel = new Label();
            formatLabel = new Label();
            keyPanel = new CoreUI.SkyPanel();
            searchButton = new Button();
            nameLabel = new Label();
            fieldValueCombo = new ComboBox();
            keyLabel = new Label();
            defaultValueCombo = new ComboBox();
            keyHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            helpButton = new CoreUI.Cons.baseCon.HelpButtion();
            treeContextMenu = new ContextMenuStrip(components);
            treeAddItem = new ToolStripMenuItem();
            treeDeleteItem = new ToolStripMenuItem();
            nodeMenuSeparator1 = new ToolStripSeparator();
            nodeEditItem = new ToolStripMenuItem();
            nodeCopyItem = new ToolStripMenuItem();
            treeMenuSeparator = new ToolStripSeparator();
            treeRenameItem = new ToolStripMenuItem();
            listMenuSeparator2 = new ToolStripSeparator();
            listExportItem = new ToolStripMenuItem();
            listRefreshItem = new ToolStripMenuItem();
            nodeContextMenu = new ContextMenuStrip(components);
            nodeOpenItem = new ToolStripMenuItem();
            nodeMenuSeparator2 = new ToolStripSeparator();
            nodeExportItem = new ToolStripMenuItem();
            nodeDeleteItem = new ToolStripMenuItem();
            listMenuSeparator1 = new ToolStripSeparator();
            mainSplit.Panel1.SuspendLayout();
            mainSplit.Panel2.SuspendLayout();
            mainSplit.SuspendLayout();
            detailTitlePanel.SuspendLayout();
            contextPanel.SuspendLayout();
            rightPanel.SuspendLayout();
            detailPanel.SuspendLayout();
            valuePanel.SuspendLayout();
            titlePanel.SuspendLayout();
            footerPanel.SuspendLayout();
            keyPanel.SuspendLayout();
            treeContextMenu.SuspendLayout();
            nodeContextMenu.SuspendLayout();
            SuspendLayout();
            // 
            // mainSplit
            // 
            mainSplit.Dock = DockStyle.Fill;
            mainSplit.FixedPanel = FixedPanel.Panel1;
            mainSplit.Location = new Point(0, 0);
            mainSplit.Name = StringTable.StringTable.GetStringByToken(2738);
            mainSplit.Panel1.Controls.Add(detailTitlePanel);
            mainSplit.Panel1.Controls.Add(valueBox);
            mainSplit.Panel1.Controls.Add(valueHelpButton);
            mainSplit.Panel1.Controls.Add(contextPanel);
            mainSplit.Panel1.Controls.Add(valueLabel);
            mainSplit.Panel1.Controls.Add(fieldTree);
            mainSplit.Panel2.Controls.Add(rightPanel);
            mainSplit.Size = new Size(636, 481);
            mainSplit.SplitterDistance = 204;
            mainSplit.TabIndex = 17;
            // 
            // detailTitlePanel
            // 
            detailTitlePanel.aliType = CoreUI.AliType.Center;
            SetTitlePanelContent(detailTitlePanel, null);
            detailTitlePanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            detailTitlePanel.BodyNoBackColor = false;
            detailTitlePanel.Controls.Add(disallowDuplicatesCheck);
            detailTitlePanel.Controls.Add(scopeCombo);
            detailTitlePanel.Controls.Add(scopeLabel);
            detailTitlePanel.Controls.Add(expressionHelpButton);
            detailTitlePanel.Controls.Add(okButton);
            detailTitlePanel.Controls.Add(cancelButton);
            detailTitlePanel.Controls.Add(expressionBox);
            detailTitlePanel.Controls.Add(applyButton);
            detailTitlePanel.Controls.Add(ownerLabel);
            SetTitleDirection(detailTitlePanel, CoreUI.Direction.Horizontal);
            detailTitlePanel.Location = new Point(38, 177);
            detailTitlePanel.Name = StringTable.StringTable.GetStringByToken(3178);
            detailTitlePanel.Size = new Size(428, 95);
            detailTitlePanel.TabIndex = 42;
            detailTitlePanel.TitleHeight = 30;
            SetTitleText(detailTitlePanel, "");
            detailTitlePanel.Visible = false;
            detailTitlePanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
            detailTitlePanel.字体颜色 = Color.FromArgb(0, 0, 0);
            detailTitlePanel.是否自动颜色 = false;
            detailTitlePanel.标题填充颜色 = Color.FromArgb(255, 255, 255);
            SetTitleBorderColor(detailTitlePanel, Color.FromArgb(180, 180, 180));
            // 
            // disallowDuplicatesCheck
            // 
            disallowDuplicatesCheck.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            disallowDuplicatesCheck.AutoSize = true;
            disallowDuplicatesCheck.Location = new Point(327, 39);
            disallowDuplicatesCheck.Name = StringTable.StringTable.GetStringByToken(1414);
            disallowDuplicatesCheck.Size = new Size(84, 16);
            disallowDuplicatesCheck.TabIndex = 22;
            disallowDuplicatesCheck.Text = StringTable.StringTable.GetStringByToken(41064);
            disallowDuplicatesCheck.UseVisualStyleBackColor = true;
            disallowDuplicatesCheck.Visible = false;
            // 
            // scopeCombo
            // 
            scopeCombo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            scopeCombo.BackColor = Color.White;
            scopeCombo.FormattingEnabled = true;
            scopeCombo.Items.AddRange(new object[]
            {
                StringTable.StringTable.GetStringByToken(24142),
                StringTable.StringTable.GetStringByToken(41078),
                StringTable.StringTable.GetStringByToken(41086),
                StringTable.StringTable.GetStringByToken(41094),
                StringTable.StringTable.GetStringByToken(41102),
                StringTable.StringTable.GetStringByToken(41110),
                StringTable.StringTable.GetStringByToken(41120),
                StringTable.StringTable.GetStringByToken(41130),
                StringTable.StringTable.GetStringByToken(41140),
                StringTable.StringTable.GetStringByToken(41150),
                StringTable.StringTable.GetStringByToken(41158),
                StringTable.StringTable.GetStringByToken(41180),
                StringTable.StringTable.GetStringByToken(41188),
                StringTable.StringTable.GetStringByToken(41196),
                StringTable.StringTable.GetStringByToken(41208),
                StringTable.StringTable.GetStringByToken(41220),
                StringTable.StringTable.GetStringByToken(41232),
                StringTable.StringTable.GetStringByToken(41254),
                StringTable.StringTable.GetStringByToken(41274),
                StringTable.StringTable.GetStringByToken(41294)
            });
            scopeCombo.Location = new Point(70, 5);
            scopeCombo.Name = StringTable.StringTable.GetStringByToken(41320);
            scopeCombo.Size = new Size(143, 20);
            scopeCombo.TabIndex = 17;
            AddComboSelectionHandler(scopeCombo, new EventHandler(InsertSelectedSnippet));
            // 
            // scopeLabel
            // 
            scopeLabel.AutoSize = true;
            scopeLabel.BackColor = Color.FromArgb(250, 250, 250);
            scopeLabel.Location = new Point(13, 39);
            scopeLabel.Name = StringTable.StringTable.GetStringByToken(4176);
            scopeLabel.Size = new Size(65, 12);
            scopeLabel.TabIndex = 17;
            scopeLabel.Text = StringTable.StringTable.GetStringByToken(41342);
            // 
            // expressionHelpButton
            // 
            expressionHelpButton.BackColor = Color.FromArgb(250, 250, 250);
            expressionHelpButton.Cursor = Cursors.Hand;
            expressionHelpButton.HelpCon = expressionBox;
            expressionHelpButton.Location = new Point(3, 3);
            expressionHelpButton.Name = StringTable.StringTable.GetStringByToken(7878);
            expressionHelpButton.Size = new Size(24, 24);
            expressionHelpButton.TabIndex = 21;
            expressionHelpButton.Text = StringTable.StringTable.GetStringByToken(7878);
            // 
            // expressionBox
            // 
            expressionBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            expressionBox.BackColor = Color.White;
            expressionBox.Location = new Point(12, 60);
            expressionBox.Name = StringTable.StringTable.GetStringByToken(4232);
            expressionBox.Size = new Size(399, 21);
            expressionBox.TabIndex = 15;
            expressionBox.TextChanged += new EventHandler(OnPlaceholderShown);
            // 
            // okButton
            // 
            okButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            okButton.BackColor = Color.FromArgb(250, 250, 250);
            okButton.Location = new Point(361, 3);
            okButton.Name = StringTable.StringTable.GetStringByToken(384);
            okButton.Size = new Size(59, 24);
            okButton.TabIndex = 20;
            okButton.Text = StringTable.StringTable.GetStringByToken(41402);
            okButton.UseVisualStyleBackColor = false;
            okButton.Click += new EventHandler(InsertThirdToken);
            // 
            // cancelButton
            // 
            cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cancelButton.BackColor = Color.FromArgb(250, 250, 250);
            cancelButton.Location = new Point(298, 3);
            cancelButton.Name = StringTable.StringTable.GetStringByToken(332);
            cancelButton.Size = new Size(59, 23);
            cancelButton.TabIndex = 19;
            cancelButton.Text = StringTable.StringTable.GetStringByToken(41416);
            cancelButton.UseVisualStyleBackColor = false;
            cancelButton.Click += new EventHandler(InsertSecondToken);
            // 
            // applyButton
            // 
            applyButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            applyButton.BackColor = Color.FromArgb(250, 250, 250);
            applyButton.Location = new Point(236, 3);
            applyButton.Name = StringTable.StringTable.GetStringByToken(358);
            applyButton.Size = new Size(59, 24);
            applyButton.TabIndex = 18;
            applyButton.Text = StringTable.StringTable.GetStringByToken(41432);
            applyButton.UseVisualStyleBackColor = false;
            applyButton.Click += new EventHandler(InsertFirstToken);
            // 
            // ownerLabel
            // 
            ownerLabel.AutoSize = true;
            ownerLabel.BackColor = Color.FromArgb(250, 250, 250);
            ownerLabel.Location = new Point(33, 8);
            ownerLabel.Name = StringTable.StringTable.GetStringByToken(4252);
            ownerLabel.Size = new Size(41, 12);
            ownerLabel.TabIndex = 16;
            ownerLabel.Text = StringTable.StringTable.GetStringByToken(41446);
            // 
            // valueBox
            // 
            valueBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            valueBox.Location = new Point(106, 304);
            valueBox.Name = StringTable.StringTable.GetStringByToken(5812);
            valueBox.Size = new Size(52, 21);
            valueBox.TabIndex = 10;
            valueBox.Visible = false;
            // 
            // valueHelpButton
            // 
            valueHelpButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            valueHelpButton.Cursor = Cursors.Hand;
            valueHelpButton.HelpCon = valueBox;
            valueHelpButton.HelpText = StringTable.StringTable.GetStringByToken(41456);
            valueHelpButton.Location = new Point(164, 301);
            valueHelpButton.Name = StringTable.StringTable.GetStringByToken(7702);
            valueHelpButton.Size = new Size(24, 24);
            valueHelpButton.TabIndex = 33;
            valueHelpButton.Text = StringTable.StringTable.GetStringByToken(7702);
            valueHelpButton.Visible = false;
            // 
            // contextPanel
            // 
            contextPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            SetPanelBackColor(contextPanel, Color.FromArgb(180, 180, 180));
            contextPanel.Controls.Add(resetButton);
            contextPanel.Controls.Add(importButton);
            contextPanel.Location = new Point(35, 421);
            contextPanel.Name = StringTable.StringTable.GetStringByToken(11286);
            contextPanel.Size = new Size(123, 47);
            contextPanel.TabIndex = 22;
            contextPanel.Visible = false;
            // 
            // resetButton
            // 
            resetButton.Location = new Point(56, 6);
            resetButton.Name = StringTable.StringTable.GetStringByToken(5028);
            resetButton.Size = new Size(51, 33);
            resetButton.TabIndex = 20;
            resetButton.Text = StringTable.StringTable.GetStringByToken(376);
            resetButton.UseVisualStyleBackColor = true;
            resetButton.Click += new EventHandler(SaveFile);
            // 
            // importButton
            // 
            importButton.Location = new Point(3, 5);
            importButton.Name = StringTable.StringTable.GetStringByToken(1028);
            importButton.Size = new Size(51, 33);
            importButton.TabIndex = 21;
            importButton.Text = StringTable.StringTable.GetStringByToken(350);
            importButton.UseVisualStyleBackColor = true;
            importButton.Click += new EventHandler(OpenFile);
            // 
            // valueLabel
            // 
            valueLabel.AutoSize = true;
            valueLabel.Location = new Point(43, 304);
            valueLabel.Name = StringTable.StringTable.GetStringByToken(5902);
            valueLabel.Size = new Size(59, 12);
            valueLabel.TabIndex = 9;
            valueLabel.Text = StringTable.StringTable.GetStringByToken(41506);
            valueLabel.Visible = false;
            valueLabel.Click += new EventHandler(OnPlaceholderLoad);
            valueLabel.MouseClick += new MouseEventHandler(OnTreeMouseDown);
            // 
            // fieldTree
            // 
            fieldTree.BackColor = Color.FromArgb(250, 250, 250);
            SetBaseSelectedNode(fieldTree, null);
            fieldTree.Dock = DockStyle.Fill;
            fieldTree.ImageIndex = 0;
            fieldTree.ImageList = iconList;
            fieldTree.ItemHeight = 19;
            fieldTree.Location = new Point(0, 0);
            fieldTree.Name = StringTable.StringTable.GetStringByToken(2834);
            treeNode1.Name = StringTable.StringTable.GetStringByToken(40994);
            treeNode1.Text = StringTable.StringTable.GetStringByToken(40994);
            treeNode2.Name = StringTable.StringTable.GetStringByToken(41004);
            treeNode2.Text = StringTable.StringTable.GetStringByToken(41004);
            treeNode3.Name = StringTable.StringTable.GetStringByToken(2682);
            treeNode3.Text = StringTable.StringTable.GetStringByToken(2682);
            treeNode4.Name = StringTable.StringTable.GetStringByToken(2692);
            treeNode4.Text = StringTable.StringTable.GetStringByToken(2692);
            treeNode5.Name = StringTable.StringTable.GetStringByToken(41014);
            treeNode5.Text = StringTable.StringTable.GetStringByToken(41014);
            treeNode6.Name = StringTable.StringTable.GetStringByToken(41024);
            treeNode6.Text = StringTable.StringTable.GetStringByToken(41024);
            treeNode7.Name = StringTable.StringTable.GetStringByToken(41034);
            treeNode7.Text = StringTable.StringTable.GetStringByToken(41034);
            treeNode8.Name = StringTable.StringTable.GetStringByToken(41044);
            treeNode8.Text = StringTable.StringTable.GetStringByToken(41044);
            treeNode9.Name = StringTable.StringTable.GetStringByToken(41054);
            treeNode9.Text = StringTable.StringTable.GetStringByToken(41054);
            fieldTree.Nodes.AddRange(new TreeNode[] { treeNode3, treeNode4, treeNode5, treeNode6, treeNode7, treeNode8, treeNode9 });
            fieldTree.SelectedImageIndex = 0;
            fieldTree.Size = new Size(204, 481);
            fieldTree.TabIndex = 5;
            // 
            // iconList
            // 
            iconList.TransparentColor = Color.Transparent;
            // 
            // rightPanel
            // 
            rightPanel.BackColor = Color.FromArgb(250, 250, 250);
            SetPanelBackColor(rightPanel, Color.FromArgb(180, 180, 180));
            rightPanel.Controls.Add(detailPanel);
            rightPanel.Dock = DockStyle.Fill;
            rightPanel.Location = new Point(0, 0);
            rightPanel.Name = StringTable.StringTable.GetStringByToken(778);
            rightPanel.Size = new Size(428, 481);
            rightPanel.TabIndex = 11;
            // 
            // detailPanel
            // 
            detailPanel.BackColor = Color.FromArgb(255, 255, 192);
            detailPanel.ColorBK = Color.FromArgb(180, 180, 180);
            detailPanel.Controls.Add(valuePanel);
            detailPanel.Controls.Add(titlePanel);
            detailPanel.Controls.Add(footerPanel);
            detailPanel.Controls.Add(keyPanel);
            detailPanel.Dock = DockStyle.Fill;
            detailPanel.Location = new Point(0, 0);
            detailPanel.Name = StringTable.StringTable.GetStringByToken(4210);
            detailPanel.Size = new Size(428, 481);
            detailPanel.TabIndex = 10;
            // 
            // valuePanel
            // 
            valuePanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            valuePanel.BackColor = Color.FromArgb(250, 250, 250);
            SetPanelBackColor(valuePanel, Color.FromArgb(180, 180, 180));
            valuePanel.Controls.Add(referenceFieldBox);
            valuePanel.Controls.Add(searchHelpButton);
            valuePanel.Controls.Add(searchLabel);
            valuePanel.Controls.Add(unitHelpButton);
            valuePanel.Controls.Add(valueCaptionLabel);
            valuePanel.Controls.Add(fieldNameBox);
            valuePanel.Location = new Point(0, 0);
            valuePanel.Name = StringTable.StringTable.GetStringByToken(10894);
            valuePanel.Size = new Size(428, 45);
            valuePanel.TabIndex = 43;
            // 
            // referenceFieldBox
            // 
            referenceFieldBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            referenceFieldBox.Location = new Point(291, 12);
            referenceFieldBox.Name = StringTable.StringTable.GetStringByToken(4106);
            referenceFieldBox.Size = new Size(100, 21);
            referenceFieldBox.TabIndex = 34;
            referenceFieldBox.TextChanged += new EventHandler(OnPlaceholderClick);
            // 
            // searchHelpButton
            // 
            searchHelpButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            searchHelpButton.Cursor = Cursors.Hand;
            searchHelpButton.HelpCon = referenceFieldBox;
            searchHelpButton.HelpText = StringTable.StringTable.GetStringByToken(41540);
            searchHelpButton.Location = new Point(400, 11);
            searchHelpButton.Name = StringTable.StringTable.GetStringByToken(7526);
            searchHelpButton.Size = new Size(24, 24);
            searchHelpButton.TabIndex = 35;
            searchHelpButton.Text = StringTable.StringTable.GetStringByToken(7526);
            // 
            // searchLabel
            // 
            searchLabel.AutoSize = true;
            searchLabel.Location = new Point(229, 16);
            searchLabel.Name = StringTable.StringTable.GetStringByToken(4324);
            searchLabel.Size = new Size(59, 12);
            searchLabel.TabIndex = 33;
            searchLabel.Text = StringTable.StringTable.GetStringByToken(41696);
            // 
            // unitHelpButton
            // 
            unitHelpButton.Cursor = Cursors.Hand;
            unitHelpButton.HelpCon = fieldNameBox;
            unitHelpButton.HelpText = StringTable.StringTable.GetStringByToken(41710);
            unitHelpButton.Location = new Point(201, 11);
            unitHelpButton.Name = StringTable.StringTable.GetStringByToken(7826);
            unitHelpButton.Size = new Size(24, 24);
            unitHelpButton.TabIndex = 32;
            unitHelpButton.Text = StringTable.StringTable.GetStringByToken(7826);
            // 
            // fieldNameBox
            // 
            fieldNameBox.Location = new Point(70, 12);
            fieldNameBox.Name = StringTable.StringTable.GetStringByToken(6682);
            fieldNameBox.Size = new Size(125, 21);
            fieldNameBox.TabIndex = 12;
            // 
            // valueCaptionLabel
            // 
            valueCaptionLabel.AutoSize = true;
            valueCaptionLabel.Location = new Point(21, 15);
            valueCaptionLabel.Name = StringTable.StringTable.GetStringByToken(4288);
            valueCaptionLabel.Size = new Size(47, 12);
            valueCaptionLabel.TabIndex = 11;
            valueCaptionLabel.Text = StringTable.StringTable.GetStringByToken(41876);
            // 
            // titlePanel
            // 
            titlePanel.aliType = CoreUI.AliType.Center;
            SetTitlePanelContent(titlePanel, null);
            titlePanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            titlePanel.BodyNoBackColor = false;
            titlePanel.Controls.Add(descriptionBox);
            SetTitleDirection(titlePanel, CoreUI.Direction.Top);
            titlePanel.ForeColor = Color.FromArgb(0, 64, 0);
            titlePanel.Location = new Point(0, 217);
            titlePanel.Name = StringTable.StringTable.GetStringByToken(2772);
            titlePanel.Size = new Size(428, 264);
            titlePanel.TabIndex = 33;
            titlePanel.TitleHeight = 68;
            SetTitleText(titlePanel, StringTable.StringTable.GetStringByToken(41888));
            SetTitleContentFillColor(titlePanel, Color.FromArgb(255, 255, 255));
            SetTitleFontColor(titlePanel, Color.FromArgb(0, 0, 0));
            titlePanel.是否自动颜色 = false;
            SetTitleFillColor(titlePanel, Color.FromArgb(250, 250, 250));
            SetTitleBorderColor(titlePanel, Color.FromArgb(180, 180, 180));
            // 
            // descriptionBox
            // 
            descriptionBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            descriptionBox.BackColor = Color.White;
            descriptionBox.BorderStyle = BorderStyle.None;
            descriptionBox.ForeColor = Color.Black;
            descriptionBox.Location = new Point(87, 7);
            descriptionBox.Name = StringTable.StringTable.GetStringByToken(800);
            descriptionBox.ScrollBars = RichTextBoxScrollBars.None;
            descriptionBox.Size = new Size(333, 244);
            descriptionBox.TabIndex = 28;
            descriptionBox.Text = StringTable.StringTable.GetStringByToken(41900);
            // 
            // footerPanel
            // 
            footerPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            footerPanel.BackColor = Color.FromArgb(250, 250, 250);
            footerPanel.ColorBK = Color.FromArgb(180, 180, 180);
            footerPanel.Controls.Add(descriptionHelpButton);
            footerPanel.Controls.Add(groupHelpButton);
            footerPanel.Controls.Add(nameHelpButton);
            footerPanel.Controls.Add(typeComboBox);
            footerPanel.Controls.Add(dictionaryCombo);
            footerPanel.Controls.Add(groupCombo);
            footerPanel.Controls.Add(localeLabel);
            footerPanel.Controls.Add(unitLabel);
            footerPanel.Controls.Add(formatLabel);
            footerPanel.Location = new Point(0, 119);
            footerPanel.Name = StringTable.StringTable.GetStringByToken(11468);
            footerPanel.Size = new Size(428, 99);
            footerPanel.TabIndex = 41;
            footerPanel.Paint += new PaintEventHandler(OnPanelPaint);
            // 
            // descriptionHelpButton
            // 
            descriptionHelpButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            descriptionHelpButton.Cursor = Cursors.Hand;
            descriptionHelpButton.HelpCon = dictionaryCombo;
            descriptionHelpButton.HelpText = StringTable.StringTable.GetStringByToken(41954);
            descriptionHelpButton.Location = new Point(397, 68);
            descriptionHelpButton.Name = StringTable.StringTable.GetStringByToken(8552);
            descriptionHelpButton.Size = new Size(24, 24);
            descriptionHelpButton.TabIndex = 42;
            descriptionHelpButton.Text = StringTable.StringTable.GetStringByToken(8552);
            // 
            // dictionaryCombo
            // 
            dictionaryCombo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            dictionaryCombo.FormattingEnabled = true;
            dictionaryCombo.Location = new Point(67, 70);
            dictionaryCombo.Name = StringTable.StringTable.GetStringByToken(42044);
            dictionaryCombo.Size = new Size(323, 20);
            dictionaryCombo.TabIndex = 39;
            // 
            // groupHelpButton
            // 
            groupHelpButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            groupHelpButton.Cursor = Cursors.Hand;
            groupHelpButton.HelpCon = groupCombo;
            groupHelpButton.HelpText = StringTable.StringTable.GetStringByToken(42066);
            groupHelpButton.Location = new Point(396, 40);
            groupHelpButton.Name = StringTable.StringTable.GetStringByToken(7250);
            groupHelpButton.Size = new Size(24, 24);
            groupHelpButton.TabIndex = 41;
            groupHelpButton.Text = StringTable.StringTable.GetStringByToken(7250);
            // 
            // groupCombo
            // 
            groupCombo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupCombo.FormattingEnabled = true;
            groupCombo.Location = new Point(67, 40);
            groupCombo.Name = StringTable.StringTable.GetStringByToken(42130);
            groupCombo.Size = new Size(323, 20);
            groupCombo.TabIndex = 37;
            // 
            // nameHelpButton
            // 
            nameHelpButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            nameHelpButton.Cursor = Cursors.Hand;
            nameHelpButton.HelpCon = typeComboBox;
            nameHelpButton.HelpText = StringTable.StringTable.GetStringByToken(42152);
            nameHelpButton.Location = new Point(395, 10);
            nameHelpButton.Name = StringTable.StringTable.GetStringByToken(7344);
            nameHelpButton.Size = new Size(24, 24);
            nameHelpButton.TabIndex = 40;
            nameHelpButton.Text = StringTable.StringTable.GetStringByToken(7344);
            // 
            // typeComboBox
            // 
            typeComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            typeComboBox.FormattingEnabled = true;
            typeComboBox.Location = new Point(67, 11);
            typeComboBox.Name = StringTable.StringTable.GetStringByToken(7458);
            typeComboBox.Size = new Size(323, 20);
            typeComboBox.TabIndex = 35;
            // 
            // localeLabel
            // 
            localeLabel.AutoSize = true;
            localeLabel.Location = new Point(33, 73);
            localeLabel.Name = StringTable.StringTable.GetStringByToken(4126);
            localeLabel.Size = new Size(35, 12);
            localeLabel.TabIndex = 38;
            localeLabel.Text = StringTable.StringTable.GetStringByToken(42330);
            // 
            // unitLabel
            // 
            unitLabel.AutoSize = true;
            unitLabel.Location = new Point(33, 43);
            unitLabel.Name = StringTable.StringTable.GetStringByToken(4070);
            unitLabel.Size = new Size(35, 12);
            unitLabel.TabIndex = 36;
            unitLabel.Text = StringTable.StringTable.GetStringByToken(42340);
            // 
            // formatLabel
            // 
            formatLabel.AutoSize = true;
            formatLabel.Location = new Point(33, 14);
            formatLabel.Name = StringTable.StringTable.GetStringByToken(7080);
            formatLabel.Size = new Size(35, 12);
            formatLabel.TabIndex = 34;
            formatLabel.Text = StringTable.StringTable.GetStringByToken(42350);
            // 
            // keyPanel
            // 
            keyPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            keyPanel.BackColor = Color.FromArgb(250, 250, 250);
            keyPanel.ColorBK = Color.FromArgb(180, 180, 180);
            keyPanel.Controls.Add(fieldValueCombo);
            keyPanel.Controls.Add(defaultValueCombo);
            keyPanel.Controls.Add(searchButton);
            keyPanel.Controls.Add(nameLabel);
            keyPanel.Controls.Add(keyLabel);
            keyPanel.Controls.Add(keyHelpButton);
            keyPanel.Controls.Add(helpButton);
            keyPanel.Location = new Point(0, 44);
            keyPanel.Name = StringTable.StringTable.GetStringByToken(8490);
            keyPanel.Size = new Size(428, 76);
            keyPanel.TabIndex = 40;
            // 
            // searchButton
            // 
            searchButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            searchButton.Location = new Point(351, 10);
            searchButton.Name = StringTable.StringTable.GetStringByToken(1462);
            searchButton.Size = new Size(37, 22);
            searchButton.TabIndex = 33;
            searchButton.Text = StringTable.StringTable.GetStringByToken(42360);
            searchButton.UseVisualStyleBackColor = true;
            searchButton.Click += new EventHandler(SearchFields);
            // 
            // nameLabel
            // 
            nameLabel.AutoSize = true;
            nameLabel.Location = new Point(21, 14);
            nameLabel.Name = StringTable.StringTable.GetStringByToken(5864);
            nameLabel.Size = new Size(47, 12);
            nameLabel.TabIndex = 11;
            nameLabel.Text = StringTable.StringTable.GetStringByToken(42368);
            // 
            // fieldValueCombo
            // 
            fieldValueCombo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            fieldValueCombo.FormattingEnabled = true;
            fieldValueCombo.Location = new Point(70, 10);
            fieldValueCombo.Name = StringTable.StringTable.GetStringByToken(5842);
            fieldValueCombo.Size = new Size(274, 20);
            fieldValueCombo.TabIndex = 15;
            // 
            // keyLabel
            // 
            keyLabel.AutoSize = true;
            keyLabel.Location = new Point(8, 47);
            keyLabel.Name = StringTable.StringTable.GetStringByToken(6702);
            keyLabel.Size = new Size(59, 12);
            keyLabel.TabIndex = 29;
            keyLabel.Text = StringTable.StringTable.GetStringByToken(42380);
            // 
            // defaultValueCombo
            // 
            defaultValueCombo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            defaultValueCombo.FormattingEnabled = true;
            defaultValueCombo.Location = new Point(70, 44);
            defaultValueCombo.Name = StringTable.StringTable.GetStringByToken(7044);
            defaultValueCombo.Size = new Size(321, 20);
            defaultValueCombo.TabIndex = 30;
            // 
            // keyHelpButton
            // 
            keyHelpButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            keyHelpButton.Cursor = Cursors.Hand;
            keyHelpButton.HelpCon = fieldValueCombo;
            keyHelpButton.HelpText = StringTable.StringTable.GetStringByToken(42394);
            keyHelpButton.Location = new Point(397, 10);
            keyHelpButton.Name = StringTable.StringTable.GetStringByToken(8444);
            keyHelpButton.Size = new Size(24, 24);
            keyHelpButton.TabIndex = 31;
            keyHelpButton.Text = StringTable.StringTable.GetStringByToken(8444);
            // 
            // helpButton
            // 
            helpButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            helpButton.Cursor = Cursors.Hand;
            helpButton.HelpCon = defaultValueCombo;
            helpButton.HelpText = StringTable.StringTable.GetStringByToken(42548);
            helpButton.Location = new Point(397, 40);
            helpButton.Name = StringTable.StringTable.GetStringByToken(8214);
            helpButton.Size = new Size(24, 24);
            helpButton.TabIndex = 32;
            helpButton.Text = StringTable.StringTable.GetStringByToken(8214);
            // 
            // treeContextMenu
            // 
            treeContextMenu.Items.AddRange(new ToolStripItem[]
            {
                treeAddItem,
                treeDeleteItem,
                nodeMenuSeparator1,
                nodeEditItem,
                nodeCopyItem,
                treeMenuSeparator,
                treeRenameItem,
                listMenuSeparator2,
                listExportItem,
                listRefreshItem
            });
            treeContextMenu.Name = StringTable.StringTable.GetStringByToken(42654);
            treeContextMenu.Size = new Size(143, 176);
            // 
            // treeAddItem
            // 
            treeAddItem.Name = StringTable.StringTable.GetStringByToken(5310);
            treeAddItem.Size = new Size(142, 22);
            treeAddItem.Text = StringTable.StringTable.GetStringByToken(5352);
            treeAddItem.Click += new EventHandler(AddTreeItem);
            // 
            // treeDeleteItem
            // 
            treeDeleteItem.Name = StringTable.StringTable.GetStringByToken(5360);
            treeDeleteItem.Size = new Size(142, 22);
            treeDeleteItem.Text = StringTable.StringTable.GetStringByToken(5402);
            treeDeleteItem.Click += new EventHandler(MoveNodeDown);
            // 
            // nodeMenuSeparator1
            // 
            nodeMenuSeparator1.Name = StringTable.StringTable.GetStringByToken(5270);
            nodeMenuSeparator1.Size = new Size(139, 6);
            // 
            // nodeEditItem
            // 
            nodeEditItem.Name = StringTable.StringTable.GetStringByToken(42668);
            nodeEditItem.Size = new Size(142, 22);
            nodeEditItem.Text = StringTable.StringTable.GetStringByToken(5496);
            nodeEditItem.Click += new EventHandler(GroupSelectedNodes);
            // 
            // nodeCopyItem
            // 
            nodeCopyItem.Name = StringTable.StringTable.GetStringByToken(5508);
            nodeCopyItem.Size = new Size(142, 22);
            nodeCopyItem.Text = StringTable.StringTable.GetStringByToken(5554);
            nodeCopyItem.Click += new EventHandler(RemoveSelectedNodes);
            // 
            // treeMenuSeparator
            // 
            treeMenuSeparator.Name = StringTable.StringTable.GetStringByToken(5180);
            treeMenuSeparator.Size = new Size(139, 6);
            // 
            // treeRenameItem
            // 
            treeRenameItem.Name = StringTable.StringTable.GetStringByToken(5220);
            treeRenameItem.Size = new Size(142, 22);
            treeRenameItem.Text = StringTable.StringTable.GetStringByToken(5262);
            treeRenameItem.Click += new EventHandler(AddNewField);
            // 
            // listMenuSeparator2
            // 
            listMenuSeparator2.Name = StringTable.StringTable.GetStringByToken(42712);
            listMenuSeparator2.Size = new Size(139, 6);
            // 
            // listExportItem
            // 
            listExportItem.Name = StringTable.StringTable.GetStringByToken(42752);
            listExportItem.Size = new Size(142, 22);
            listExportItem.Text = StringTable.StringTable.GetStringByToken(42800);
            listExportItem.Click += new EventHandler(EditGroup);
            // 
            // listRefreshItem
            // 
            listRefreshItem.Name = StringTable.StringTable.GetStringByToken(42818);
            listRefreshItem.Size = new Size(142, 22);
            listRefreshItem.Text = StringTable.StringTable.GetStringByToken(42866);
            listRefreshItem.Click += new EventHandler(EditFieldType);
            // 
            // nodeContextMenu
            // 
            nodeContextMenu.Items.AddRange(new ToolStripItem[]
            {
                nodeOpenItem,
                nodeMenuSeparator2,
                nodeExportItem,
                nodeDeleteItem,
                listMenuSeparator1
            });
            nodeContextMenu.Name = StringTable.StringTable.GetStringByToken(42654);
            nodeContextMenu.Size = new Size(101, 82);
            // 
            // nodeOpenItem
            // 
            nodeOpenItem.Name = StringTable.StringTable.GetStringByToken(42884);
            nodeOpenItem.Size = new Size(100, 22);
            nodeOpenItem.Text = StringTable.StringTable.GetStringByToken(0);
            nodeOpenItem.Click += new EventHandler(AddField);
            // 
            // nodeMenuSeparator2
            // 
            nodeMenuSeparator2.Name = StringTable.StringTable.GetStringByToken(6546);
            nodeMenuSeparator2.Size = new Size(97, 6);
            // 
            // nodeExportItem
            // 
            nodeExportItem.Name = StringTable.StringTable.GetStringByToken(42926);
            nodeExportItem.Size = new Size(100, 22);
            nodeExportItem.Text = StringTable.StringTable.GetStringByToken(5352);
            nodeExportItem.Click += new EventHandler(MoveNodeUp);
            // 
            // nodeDeleteItem
            // 
            nodeDeleteItem.Name = StringTable.StringTable.GetStringByToken(42970);
            nodeDeleteItem.Size = new Size(100, 22);
            nodeDeleteItem.Text = StringTable.StringTable.GetStringByToken(5402);
            nodeDeleteItem.Click += new EventHandler(MoveNodeDown2);
            // 
            // listMenuSeparator1
            // 
            listMenuSeparator1.Name = StringTable.StringTable.GetStringByToken(5410);
            listMenuSeparator1.Size = new Size(97, 6);
            // 
            // FieldEditorControl
            // 
            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(mainSplit);
            Name = StringTable.StringTable.GetStringByToken(43014);
            Size = new Size(636, 481);
            mainSplit.Panel1.ResumeLayout(false);
            mainSplit.Panel1.PerformLayout();
            mainSplit.Panel2.ResumeLayout(false);
            mainSplit.ResumeLayout(false);
            detailTitlePanel.ResumeLayout(false);
            detailTitlePanel.PerformLayout();
            contextPanel.ResumeLayout(false);
            rightPanel.ResumeLayout(false);
            detailPanel.ResumeLayout(false);
            valuePanel.ResumeLayout(false);
            valuePanel.PerformLayout();
            titlePanel.ResumeLayout(false);
            footerPanel.ResumeLayout(false);
            footerPanel.PerformLayout();
            keyPanel.ResumeLayout(false);
            keyPanel.PerformLayout();
            treeContextMenu.ResumeLayout(false);
            nodeContextMenu.ResumeLayout(false);
            ResumeLayout(false);
        }

        internal static void SetTitlePanelContent(object panel, object content) { ((CoreUI.SkyTitlePanel)panel).AllCon = (Control)content; }
        internal static void SetTitleDirection(object panel, CoreUI.Direction direction) { ((CoreUI.SkyTitlePanel)panel).direction = direction; }
        internal static void SetTitleText(object panel, object text) { ((CoreUI.SkyTitlePanel)panel).TitleText = (string)text; }
        internal static void SetTitleBorderColor(object panel, Color color) { ((CoreUI.SkyTitlePanel)panel).边框颜色 = color; }
        internal static void SetTitleContentFillColor(object panel, Color color) { ((CoreUI.SkyTitlePanel)panel).内容填充颜色 = color; }
        internal static void SetTitleFontColor(object panel, Color color) { ((CoreUI.SkyTitlePanel)panel).字体颜色 = color; }
        internal static void SetTitleFillColor(object panel, Color color) { ((CoreUI.SkyTitlePanel)panel).标题填充颜色 = color; }
        internal static void AddComboSelectionHandler(object combo, object handler) { ((ComboBox)combo).SelectedIndexChanged += (EventHandler)handler; }
        internal static void SetControlBackgroundImage(object control, object image) { ((Control)control).BackgroundImage = (Image)image; }
        internal static void SetPanelBackColor(object panel, Color color) { ((CoreUI.SkyPanel)panel).ColorBK = color; }
        internal static void SetBaseSelectedNode(object tree, object node) { ((CoreUI.SkyTree)tree).BseSelectedNode = (TreeNode)node; }
    }
}
