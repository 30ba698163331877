/*
 * Lays out a fixed-size panel with an OK button below a horizontal split: the top pane holds a
 * titled checkbox tree, and the bottom pane holds a second split with a fixed-width two-level
 * navigation tree beside a TableBrow. The constructor builds everything through
 * InitializeComponent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SuperExcel.NOPI;
using CoreUI;


namespace ExcelTreeBrowser
{
    internal class WorkbookBrowserPanel : UserControl
    {
        private IContainer components = null;
        private Button buttonOK;
        private SkyTitlePanel titlePanelLeft;
        private SplitContainer splitContainerTable;
        private SkyTree treeDown;
        private TableBrow tableBrow;
        private SkyTitlePanel titlePanelRight;
        private SkyTree treeInfoSource;
        private SplitContainer splitContainerMain;

        public WorkbookBrowserPanel()
        {
            InitializeComponent();
        }

        private void tableBrow_Load(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended on every container before configuration and resumed afterwards, so
        /// the nested controls aren't re-laid out after each property assignment.
        /// </summary>
        private void InitializeComponent()
        {
            TreeNode nodeExcel = new TreeNode("Excel");
            TreeNode nodeCustom = new TreeNode("自定义");
            TreeNode nodeFullScreen = new TreeNode("全  屏", new TreeNode[]
            {
              nodeExcel,
              nodeCustom
            });
            TreeNode nodeView = new TreeNode("视图");
            this.buttonOK = new Button();
            this.titlePanelLeft = new SkyTitlePanel();
            this.splitContainerTable = new SplitContainer();
            this.tableBrow = new TableBrow();
            this.treeDown = new SkyTree();
            this.titlePanelRight = new SkyTitlePanel();
            this.treeInfoSource = new SkyTree();
            this.splitContainerMain = new SplitContainer();
            this.titlePanelLeft.SuspendLayout();
            this.splitContainerTable.Panel1.SuspendLayout();
            this.splitContainerTable.Panel2.SuspendLayout();
            this.splitContainerTable.SuspendLayout();
            this.titlePanelRight.SuspendLayout();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.SuspendLayout();

            this.buttonOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.buttonOK.Location = new Point(536, 605);
            this.buttonOK.Name = "m_buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(101, 41);
            this.buttonOK.TabIndex = 37;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;

            this.titlePanelLeft.aliType = AliType.Left;
            this.titlePanelLeft.AllCon = null;
            this.titlePanelLeft.BodyNoBackColor = false;
            this.titlePanelLeft.Controls.Add(this.splitContainerTable);
            this.titlePanelLeft.direction = Direction.Left;
            this.titlePanelLeft.Dock = DockStyle.Fill;
            this.titlePanelLeft.Location = new Point(0, 0);
            this.titlePanelLeft.Name = "m_titlepanelLeft";
            this.titlePanelLeft.Size = new System.Drawing.Size(637, 394);
            this.titlePanelLeft.TabIndex = 36;
            this.titlePanelLeft.TitleHeight = 25;
            this.titlePanelLeft.TitleText = global::StringTable.StringTable.GetStringByToken(3210);
            this.titlePanelLeft.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
            this.titlePanelLeft.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
            this.titlePanelLeft.是否自动颜色 = false;
            this.titlePanelLeft.标题填充颜色 = System.Drawing.Color.FromArgb(230, 230, 230);
            this.titlePanelLeft.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);

            this.splitContainerTable.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.splitContainerTable.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.splitContainerTable.FixedPanel = FixedPanel.Panel1;
            this.splitContainerTable.Location = new Point(0, 19);
            this.splitContainerTable.Name = global::StringTable.StringTable.GetStringByToken(3240);
            this.splitContainerTable.Panel1.Controls.Add(this.treeDown);
            this.splitContainerTable.Panel2.Controls.Add(this.tableBrow);
            this.splitContainerTable.Size = new System.Drawing.Size(637, 375);
            this.splitContainerTable.SplitterDistance = 149;
            this.splitContainerTable.TabIndex = 34;

            this.tableBrow.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.tableBrow.Dock = DockStyle.Fill;
            this.tableBrow.Location = new Point(0, 0);
            this.tableBrow.Name = "m_TableBrow";
            this.tableBrow.Size = new System.Drawing.Size(484, 375);
            this.tableBrow.TabIndex = 0;
            this.tableBrow.Load += new EventHandler(this.tableBrow_Load);

            this.treeDown.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.treeDown.BseSelectedNode = null;
            this.treeDown.Dock = DockStyle.Fill;
            this.treeDown.ItemHeight = 19;
            this.treeDown.Location = new Point(0, 0);
            this.treeDown.Name = "m_TreeDown";
            nodeExcel.Name = "Excel";
            nodeExcel.Text = "Excel";
            nodeCustom.Name = "自定义";
            nodeCustom.Text = "自定义";
            nodeFullScreen.Name = "Excel";
            nodeFullScreen.Text = "全  屏";
            nodeView.Name = "自定义";
            nodeView.Text = "视图";
            this.treeDown.Nodes.AddRange(new TreeNode[]
            {
              nodeFullScreen,
              nodeView
            });
            this.treeDown.Size = new System.Drawing.Size(149, 375);
            this.treeDown.TabIndex = 33;

            this.titlePanelRight.aliType = AliType.Left;
            this.titlePanelRight.AllCon = this.treeInfoSource;
            this.titlePanelRight.BodyNoBackColor = false;
            this.titlePanelRight.Controls.Add(this.treeInfoSource);
            this.titlePanelRight.direction = Direction.Left;
            this.titlePanelRight.Dock = DockStyle.Fill;
            this.titlePanelRight.Location = new Point(0, 0);
            this.titlePanelRight.Name = "m_titlepanelRight";
            this.titlePanelRight.Size = new System.Drawing.Size(637, 201);
            this.titlePanelRight.TabIndex = 34;
            this.titlePanelRight.TitleHeight = 25;
            this.titlePanelRight.TitleText = "树型";
            this.titlePanelRight.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
            this.titlePanelRight.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
            this.titlePanelRight.是否自动颜色 = false;
            this.titlePanelRight.标题填充颜色 = System.Drawing.Color.FromArgb(230, 230, 230);
            this.titlePanelRight.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);

            this.treeInfoSource.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.treeInfoSource.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.treeInfoSource.BseSelectedNode = null;
            this.treeInfoSource.CheckBoxes = true;
            this.treeInfoSource.ItemHeight = 20;
            this.treeInfoSource.Location = new Point(1, 26);
            this.treeInfoSource.Name = "treeInfoSource";
            this.treeInfoSource.Size = new System.Drawing.Size(635, 174);
            this.treeInfoSource.TabIndex = 79;

            this.splitContainerMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.splitContainerMain.Location = new Point(3, 0);
            this.splitContainerMain.Name = global::StringTable.StringTable.GetStringByToken(2738);
            this.splitContainerMain.Orientation = Orientation.Horizontal;
            this.splitContainerMain.Panel1.Controls.Add(this.titlePanelRight);
            this.splitContainerMain.Panel2.Controls.Add(this.titlePanelLeft);
            this.splitContainerMain.Size = new System.Drawing.Size(637, 599);
            this.splitContainerMain.SplitterDistance = 201;
            this.splitContainerMain.TabIndex = 36;

            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.splitContainerMain);
            this.Name = "MapBrowUser";
            this.Size = new System.Drawing.Size(640, 658);
            this.titlePanelLeft.ResumeLayout(false);
            this.splitContainerTable.Panel1.ResumeLayout(false);
            this.splitContainerTable.Panel2.ResumeLayout(false);
            this.splitContainerTable.ResumeLayout(false);
            this.titlePanelRight.ResumeLayout(false);
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            this.splitContainerMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
