using System;using System.Drawing;using System.Windows.Forms;

namespace ParcelBrowser
{
    partial class ParcelBrowserForm
    {
        private System.ComponentModel.IContainer components;
        private CoreUI.SkyPanel skyPanel1;
        private RichTextBox richTextBox1;
        private CoreUI.SkyTitlePanel titlePanel2;
        private Button buttonEx1;
        private ImageList imageList1;
        private CoreUI.SkyTree skyTree1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem 菜单设置功能;
        private ToolStripMenuItem toolStripMenuItemA;
        private ToolStripMenuItem toolStripMenuItemB;
        private ToolStripMenuItem toolStripMenuItemC;
        private ToolStripMenuItem toolStripMenuItemD;
        private ToolStripMenuItem toolStripMenuItemE;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.skyPanel1 = new CoreUI.SkyPanel();
            this.richTextBox1 = new RichTextBox();
            this.titlePanel2 = new CoreUI.SkyTitlePanel();
            this.skyTree1 = new CoreUI.SkyTree();
            this.imageList1 = new ImageList(this.components);
            this.buttonEx1 = new Button();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new ToolStripMenuItem();
            this.菜单设置功能 = new ToolStripMenuItem();
            this.toolStripMenuItemA = new ToolStripMenuItem();
            this.toolStripMenuItemB = new ToolStripMenuItem();
            this.toolStripMenuItemC = new ToolStripMenuItem();
            this.toolStripMenuItemD = new ToolStripMenuItem();
            this.toolStripMenuItemE = new ToolStripMenuItem();
            this.skyPanel1.SuspendLayout();
            this.titlePanel2.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();

            this.skyPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.skyPanel1.BackColor = Color.FromArgb(192, 255, 192);
            this.skyPanel1.ColorBK = Color.FromArgb(180, 180, 180);
            this.skyPanel1.Controls.Add(this.richTextBox1);
            this.skyPanel1.Location = new Point(0, 54);
            this.skyPanel1.Name = StringTable.StringTable.GetStringByToken(778);
            this.skyPanel1.Size = new Size(709, 56);
            this.skyPanel1.TabIndex = 19;

            this.richTextBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.richTextBox1.BackColor = Color.FromArgb(192, 255, 192);
            this.richTextBox1.BorderStyle = BorderStyle.None;
            this.richTextBox1.ForeColor = Color.Green;
            this.richTextBox1.Location = new Point(22, 10);
            this.richTextBox1.Name = StringTable.StringTable.GetStringByToken(800);
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.ScrollBars = RichTextBoxScrollBars.None;
            this.richTextBox1.Size = new Size(666, 36);
            this.richTextBox1.TabIndex = 27;
            this.richTextBox1.Text = StringTable.StringTable.GetStringByToken(78662);

            this.titlePanel2.aliType = CoreUI.AliType.Center;
            this.titlePanel2.AllCon = this.skyTree1;
            this.titlePanel2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.titlePanel2.BodyNoBackColor = false;
            this.titlePanel2.Controls.Add(this.skyTree1);
            this.titlePanel2.direction = CoreUI.Direction.Horizontal;
            this.titlePanel2.Location = new Point(22, 119);
            this.titlePanel2.Name = StringTable.StringTable.GetStringByToken(2772);
            this.titlePanel2.Size = new Size(675, 360);
            this.titlePanel2.TabIndex = 20;
            this.titlePanel2.TitleHeight = 25;
            this.titlePanel2.TitleText = StringTable.StringTable.GetStringByToken(78860);
            this.titlePanel2.内容填充颜色 = Color.FromArgb(250, 250, 250);
            this.titlePanel2.字体颜色 = Color.FromArgb(0, 0, 0);
            this.titlePanel2.是否自动颜色 = false;
            this.titlePanel2.标题填充颜色 = Color.FromArgb(230, 230, 230);
            this.titlePanel2.边框颜色 = Color.FromArgb(180, 180, 180);

            this.skyTree1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.skyTree1.BorderStyle = BorderStyle.None;
            this.skyTree1.BseSelectedNode = null;
            this.skyTree1.ImageIndex = 0;
            this.skyTree1.ImageList = this.imageList1;
            this.skyTree1.ItemHeight = 21;
            this.skyTree1.Location = new Point(1, 26);
            this.skyTree1.Name = StringTable.StringTable.GetStringByToken(5760);
            this.skyTree1.SelectedImageIndex = 0;
            this.skyTree1.Size = new Size(673, 333);
            this.skyTree1.TabIndex = 1;

            this.imageList1.TransparentColor = Color.Transparent;

            this.buttonEx1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonEx1.Location = new Point(615, 491);
            this.buttonEx1.Name = StringTable.StringTable.GetStringByToken(1462);
            this.buttonEx1.Size = new Size(82, 41);
            this.buttonEx1.TabIndex = 21;
            this.buttonEx1.Text = StringTable.StringTable.GetStringByToken(3316);
            this.buttonEx1.UseVisualStyleBackColor = true;

            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[]{this.toolStripMenuItem1, this.菜单设置功能, this.toolStripMenuItemA, this.toolStripMenuItemB, this.toolStripMenuItemC, this.toolStripMenuItemD, this.toolStripMenuItemE});
            this.contextMenuStrip1.Name = StringTable.StringTable.GetStringByToken(5082);
            this.contextMenuStrip1.Size = new Size(170, 158);

            this.toolStripMenuItem1.Name = StringTable.StringTable.GetStringByToken(5940);
            this.toolStripMenuItem1.Size = new Size(169, 22);
            this.toolStripMenuItem1.Text = StringTable.StringTable.GetStringByToken(5984);
            this.toolStripMenuItem1.Click += new EventHandler(this.toolStripMenuItem1_Click);

            this.菜单设置功能.Name = StringTable.StringTable.GetStringByToken(6002);
            this.菜单设置功能.Size = new Size(169, 22);
            this.菜单设置功能.Text = StringTable.StringTable.GetStringByToken(6050);
            this.菜单设置功能.Click += new EventHandler(this.toolStripMenuItemAll_Click);

            this.toolStripMenuItemA.Name = StringTable.StringTable.GetStringByToken(6068);
            this.toolStripMenuItemA.Size = new Size(169, 22);
            this.toolStripMenuItemA.Text = StringTable.StringTable.GetStringByToken(6118);
            this.toolStripMenuItemA.Click += new EventHandler(this.toolStripMenuItemA_Click);

            this.toolStripMenuItemB.Name = StringTable.StringTable.GetStringByToken(6136);
            this.toolStripMenuItemB.Size = new Size(169, 22);
            this.toolStripMenuItemB.Text = StringTable.StringTable.GetStringByToken(6186);
            this.toolStripMenuItemB.Click += new EventHandler(this.toolStripMenuItemB_Click);

            this.toolStripMenuItemC.Name = StringTable.StringTable.GetStringByToken(6204);
            this.toolStripMenuItemC.Size = new Size(169, 22);
            this.toolStripMenuItemC.Text = StringTable.StringTable.GetStringByToken(6254);
            this.toolStripMenuItemC.Click += new EventHandler(this.toolStripMenuItemC_Click);

            this.toolStripMenuItemD.Name = StringTable.StringTable.GetStringByToken(6272);
            this.toolStripMenuItemD.Size = new Size(169, 22);
            this.toolStripMenuItemD.Text = StringTable.StringTable.GetStringByToken(6322);
            this.toolStripMenuItemD.Click += new EventHandler(this.toolStripMenuItemD_Click);

            this.toolStripMenuItemE.Name = StringTable.StringTable.GetStringByToken(6476);
            this.toolStripMenuItemE.Size = new Size(169, 22);
            this.toolStripMenuItemE.Text = StringTable.StringTable.GetStringByToken(78928);
            this.toolStripMenuItemE.Click += new EventHandler(this.toolStripMenuItemE_Click);

            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(709, 544);
            this.Controls.Add(this.buttonEx1);
            this.Controls.Add(this.titlePanel2);
            this.Controls.Add(this.skyPanel1);
            this.Name = StringTable.StringTable.GetStringByToken(78952);
            this.Text = StringTable.StringTable.GetStringByToken(5648);
            this.Title = StringTable.StringTable.GetStringByToken(5648);
            this.Controls.SetChildIndex(this.skyPanel1, 0);
            this.Controls.SetChildIndex(this.titlePanel2, 0);
            this.Controls.SetChildIndex(this.buttonEx1, 0);
            this.skyPanel1.ResumeLayout(false);
            this.titlePanel2.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
	}
}
