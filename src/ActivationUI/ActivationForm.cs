using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CoreUI;
using CoreSYS;
using RalvoDor;
using SkyCADEngine;
using SkyNet;
using SkyCADEngine.SkyZmq;
using SkyGIS.Engine.CadDatOp;
using LanriNex2;
using System.Diagnostics;
using LanriNex.MainUI.MainUI.Buy;
using LanriNex.Engine.DatError;
using PolygonGrouping;
using RecordExport;
using DrawingExports;
using Strings = StringTable.StringTable;

namespace ActivationUI
{
    class ActivationForm : CenForm
    {
        bool redirectToPurchase;
        DrawingExport drawingExport;
        ObjectRecordList frm;
        string identityCode;

        public new bool Activated = false;
        bool cancelled = false;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button Close1;
        private System.Windows.Forms.Button Button1;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Panel buttonPanel;
        private CoreUI.SkyTree SkyTree1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Panel bottomLine;
        private System.Windows.Forms.Panel topLine;
        private System.Windows.Forms.Label valueLabel1;
        private System.Windows.Forms.Panel separator1;
        private System.Windows.Forms.Panel separator2;
        private System.Windows.Forms.Label valueLabel2;
        private System.Windows.Forms.Label valueLabel3;
        private System.Windows.Forms.Label headerLabel1;
        private System.Windows.Forms.Label headerLabel2;
        private System.Windows.Forms.Label headerLabel3;
        private System.Windows.Forms.RichTextBox noticeTextBox;
        private CoreUI.SkyPanel contentPanel;
        private CoreUI.SkyPanel headerPanel;

        /// <summary>服务器回复的授权条件 rs、所选对象的记录、请求的编号 m1。</summary>
        public ActivationForm(DrawingExport rs, ObjectRecordList recordList, string m1)
        {
            InitializeComponent();
            drawingExport = rs;
            frm = recordList;
            identityCode = m1;
            SkyTree1.AfterSelect += SkyTree1_AfterSelect;
            SkyTree1.MouseClick += SkyTree1_MouseClick;
        }

        void Close1_Click(object sender, EventArgs e)
        {
            cancelled = true;
            Close();
        }

        void SkyTree1_AfterSelect(object sender, TreeViewEventArgs e) { fg1_Click(); }
        void SkyTree1_MouseClick(object sender, MouseEventArgs e) { fg1_Click(); }

        void fg1_Click()
        {
            TreeNode SelN_5 = SkyTree1.SelectedNode;
            if (SelN_5 == null) return;
            ObjDat info;
            string SelN_8 = SelN_5.Name;
            if (SelN_5.ImageIndex == 1)
            {
                if (!PolygonGroupService.ObjectsById.TryGetValue(SelN_8, out info)) return;
                new NodeItem(info, null, true).fly(60, true, false);
            }
        }
        class ActivationResponse
        {
            public string ResultMessage;

            public void OnResponseReceived(MsgDat msg)
            {
                ResultMessage = msg.dat;
            }
        }
        void Button1_Click(object sender, EventArgs e)
        {
            if (redirectToPurchase)
            {
                Close();
                LanriNex2.SkyCmdOp.ShowBuyForm(AppHost.cp.产品名称);
                return;
            }

            if (!OSEnvironment.ShowBox(string.Format("授权码的过期时长是({0}分钟)，\r\n确定辞旧迎新?", drawingExport.Height.ToString(Strings.GetStringByToken(25838))), "迎新"))
            {
                return;
            }

            ActivationResponse info = new ActivationResponse();
            var buyzmq身份 = LanriNex.MainUI.MainUI.Buy.BuyView.Getzmq身份("");
            buyzmq身份.其他信息 = frm.JoinRecords();
            buyzmq身份.m1 = identityCode;
            buyzmq身份.m2 = Strings.GetStringByToken(3550);
            Button1.Enabled = false;
            Button1.Text = "等待授权...";
            info.ResultMessage = null;
            zmq.msg.SendObject(buyzmq身份, (SkyNet.RequestType)15, info.OnResponseReceived);
            Stopwatch sw = new Stopwatch(); sw.Start();

            int times = 0;
            while (info.ResultMessage == null)
            {
                Application.DoEvents();
                int elapsed = (int)(sw.ElapsedMilliseconds / 1000);
                if (times < elapsed)
                {
                    times = elapsed;
                    Button1.Text = "等待授权..." + (15 - times).ToString();
                }
                if (times >= 15)
                {
                    if (OSEnvironment.ShowBox("授权超时，请检查邮箱是否收到888888888888数字RMB\r\n可刷新左则查看交费明细", "授权失败"))
                    {
                        times = 0; sw.Reset(); sw.Start();
                    }
                    else
                    {
                        Button1.Text = "取消";
                        Button1.Enabled = true;
                        return;
                    }
                }
                if (cancelled) { Activated = false; return; }
            }
            sw.Stop();

            if (info.ResultMessage == "OK")
            {
                Activated = true;
                this.Close();
                return;
            }

            Button1.Text = "取消";
            Button1.Enabled = true;
            MessageBox.Show(info.ResultMessage);
        }

        private void PictureBox1_Paint(object sender, PaintEventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode(Strings.GetStringByToken(46502));
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode(Strings.GetStringByToken(46530));
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode(Strings.GetStringByToken(46560));
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode(Strings.GetStringByToken(46582), new System.Windows.Forms.TreeNode[] { treeNode1, treeNode2, treeNode3 });
            this.Close1 = new System.Windows.Forms.Button();
            this.Button1 = new System.Windows.Forms.Button();
            this.titleLabel = new System.Windows.Forms.Label();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.SkyTree1 = new CoreUI.SkyTree();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.bottomLine = new System.Windows.Forms.Panel();
            this.topLine = new System.Windows.Forms.Panel();
            this.valueLabel1 = new System.Windows.Forms.Label();
            this.separator1 = new System.Windows.Forms.Panel();
            this.separator2 = new System.Windows.Forms.Panel();
            this.valueLabel2 = new System.Windows.Forms.Label();
            this.valueLabel3 = new System.Windows.Forms.Label();
            this.headerLabel1 = new System.Windows.Forms.Label();
            this.headerLabel2 = new System.Windows.Forms.Label();
            this.headerLabel3 = new System.Windows.Forms.Label();
            this.noticeTextBox = new System.Windows.Forms.RichTextBox();
            this.contentPanel = new CoreUI.SkyPanel();
            this.headerPanel = new CoreUI.SkyPanel();
            this.buttonPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            this.headerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Close1
            // 
            this.Close1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.Close1.Location = new System.Drawing.Point(140, 11);
            this.Close1.Name = Strings.GetStringByToken(384);
            this.Close1.Size = new System.Drawing.Size(80, 35);
            this.Close1.TabIndex = 1;
            this.Close1.Text = Strings.GetStringByToken(23658);
            this.Close1.UseVisualStyleBackColor = true;
            this.Close1.Click += new System.EventHandler(this.Close1_Click);
            // 
            // Button1
            // 
            this.Button1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.Button1.Location = new System.Drawing.Point(237, 11);
            this.Button1.Name = Strings.GetStringByToken(1462);
            this.Button1.Size = new System.Drawing.Size(80, 35);
            this.Button1.TabIndex = 0;
            this.Button1.Text = Strings.GetStringByToken(46624);
            this.Button1.UseVisualStyleBackColor = true;
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            // 
            // titleLabel
            // 
            this.titleLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.titleLabel.BackColor = System.Drawing.Color.FromArgb(248, 249, 249);
            this.titleLabel.Font = new System.Drawing.Font(Strings.GetStringByToken(1556), 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)134);
            this.titleLabel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.titleLabel.Location = new System.Drawing.Point(22, 15);
            this.titleLabel.Name = Strings.GetStringByToken(5902);
            this.titleLabel.Size = new System.Drawing.Size(412, 27);
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = Strings.GetStringByToken(46632);
            this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.buttonPanel.BackColor = System.Drawing.Color.FromArgb(235, 240, 242);
            this.buttonPanel.Controls.Add(this.Close1);
            this.buttonPanel.Controls.Add(this.Button1);
            this.buttonPanel.Location = new System.Drawing.Point(24, 456);
            this.buttonPanel.Name = Strings.GetStringByToken(46654);
            this.buttonPanel.Size = new System.Drawing.Size(445, 58);
            this.buttonPanel.TabIndex = 24;
            // 
            // SkyTree1
            // 
            this.SkyTree1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.SkyTree1.BackColor = System.Drawing.Color.FromArgb(248, 249, 249);
            this.SkyTree1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            treeNode1.ImageKey = Strings.GetStringByToken(5004);
            treeNode1.Name = Strings.GetStringByToken(41024);
            treeNode1.SelectedImageIndex = 1;
            treeNode1.Text = Strings.GetStringByToken(46502);
            treeNode2.ImageKey = Strings.GetStringByToken(5004);
            treeNode2.Name = Strings.GetStringByToken(41034);
            treeNode2.SelectedImageIndex = 1;
            treeNode2.Text = Strings.GetStringByToken(46530);
            treeNode3.ImageKey = Strings.GetStringByToken(5004);
            treeNode3.Name = Strings.GetStringByToken(41044);
            treeNode3.SelectedImageIndex = 1;
            treeNode3.Text = Strings.GetStringByToken(46560);
            treeNode4.BackColor = System.Drawing.SystemColors.Highlight;
            treeNode4.ForeColor = System.Drawing.SystemColors.HighlightText;
            treeNode4.Name = Strings.GetStringByToken(41014);
            treeNode4.Text = Strings.GetStringByToken(46582);
            this.SkyTree1.BseSelectedNode = treeNode4;
            this.SkyTree1.ForeColor = System.Drawing.Color.Gray;
            this.SkyTree1.ImageIndex = 0;
            this.SkyTree1.ImageList = this.imageList1;
            this.SkyTree1.ItemHeight = 21;
            this.SkyTree1.Location = new System.Drawing.Point(2, 113);
            this.SkyTree1.Name = Strings.GetStringByToken(2834);
            this.SkyTree1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] { treeNode4 });
            this.SkyTree1.SelectedImageIndex = 0;
            this.SkyTree1.Size = new System.Drawing.Size(440, 182);
            this.SkyTree1.TabIndex = 40;
            // 
            // imageList1
            // 
            this.imageList1.Images.AddRange(new System.Drawing.Image[] { new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16) }); // the .resx with the images is lost: blank placeholders
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, Strings.GetStringByToken(41520));
            this.imageList1.Images.SetKeyName(1, Strings.GetStringByToken(46670));
            this.imageList1.Images.SetKeyName(2, Strings.GetStringByToken(5004));
            // 
            // bottomLine
            // 
            this.bottomLine.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.bottomLine.BackColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.bottomLine.Location = new System.Drawing.Point(0, 301);
            this.bottomLine.Name = Strings.GetStringByToken(46692);
            this.bottomLine.Size = new System.Drawing.Size(445, 1);
            this.bottomLine.TabIndex = 25;
            this.bottomLine.Visible = false;
            // 
            // topLine
            // 
            this.topLine.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.topLine.BackColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.topLine.Location = new System.Drawing.Point(0, 52);
            this.topLine.Name = Strings.GetStringByToken(9128);
            this.topLine.Size = new System.Drawing.Size(445, 1);
            this.topLine.TabIndex = 23;
            // 
            // valueLabel1
            // 
            this.valueLabel1.AutoSize = true;
            this.valueLabel1.Location = new System.Drawing.Point(45, 88);
            this.valueLabel1.Name = Strings.GetStringByToken(4252);
            this.valueLabel1.Size = new System.Drawing.Size(29, 12);
            this.valueLabel1.TabIndex = 32;
            this.valueLabel1.Text = Strings.GetStringByToken(46708);
            // 
            // separator1
            // 
            this.separator1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.separator1.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.separator1.Location = new System.Drawing.Point(0, 80);
            this.separator1.Name = Strings.GetStringByToken(46720);
            this.separator1.Size = new System.Drawing.Size(445, 1);
            this.separator1.TabIndex = 33;
            // 
            // separator2
            // 
            this.separator2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.separator2.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.separator2.Location = new System.Drawing.Point(0, 107);
            this.separator2.Name = Strings.GetStringByToken(46736);
            this.separator2.Size = new System.Drawing.Size(445, 1);
            this.separator2.TabIndex = 34;
            // 
            // valueLabel2
            // 
            this.valueLabel2.AutoSize = true;
            this.valueLabel2.Location = new System.Drawing.Point(166, 88);
            this.valueLabel2.Name = Strings.GetStringByToken(6702);
            this.valueLabel2.Size = new System.Drawing.Size(29, 12);
            this.valueLabel2.TabIndex = 36;
            this.valueLabel2.Text = Strings.GetStringByToken(46708);
            // 
            // valueLabel3
            // 
            this.valueLabel3.AutoSize = true;
            this.valueLabel3.Location = new System.Drawing.Point(307, 88);
            this.valueLabel3.Name = Strings.GetStringByToken(3830);
            this.valueLabel3.Size = new System.Drawing.Size(29, 12);
            this.valueLabel3.TabIndex = 38;
            this.valueLabel3.Text = Strings.GetStringByToken(46708);
            // 
            // headerLabel1
            // 
            this.headerLabel1.AutoSize = true;
            this.headerLabel1.ForeColor = System.Drawing.Color.Gray;
            this.headerLabel1.Location = new System.Drawing.Point(45, 62);
            this.headerLabel1.Name = Strings.GetStringByToken(4288);
            this.headerLabel1.Size = new System.Drawing.Size(53, 12);
            this.headerLabel1.TabIndex = 31;
            this.headerLabel1.Text = Strings.GetStringByToken(46752);
            // 
            // headerLabel2
            // 
            this.headerLabel2.AutoSize = true;
            this.headerLabel2.ForeColor = System.Drawing.Color.Gray;
            this.headerLabel2.Location = new System.Drawing.Point(164, 62);
            this.headerLabel2.Name = Strings.GetStringByToken(4324);
            this.headerLabel2.Size = new System.Drawing.Size(89, 12);
            this.headerLabel2.TabIndex = 35;
            this.headerLabel2.Text = Strings.GetStringByToken(46764);
            // 
            // headerLabel3
            // 
            this.headerLabel3.AutoSize = true;
            this.headerLabel3.ForeColor = System.Drawing.Color.Gray;
            this.headerLabel3.Location = new System.Drawing.Point(304, 62);
            this.headerLabel3.Name = Strings.GetStringByToken(46782);
            this.headerLabel3.Size = new System.Drawing.Size(41, 12);
            this.headerLabel3.TabIndex = 37;
            this.headerLabel3.Text = Strings.GetStringByToken(46800);
            // 
            // noticeTextBox
            // 
            this.noticeTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.noticeTextBox.BackColor = System.Drawing.Color.DodgerBlue;
            this.noticeTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.noticeTextBox.Font = new System.Drawing.Font(Strings.GetStringByToken(45200), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)134);
            this.noticeTextBox.ForeColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.noticeTextBox.Location = new System.Drawing.Point(15, 18);
            this.noticeTextBox.Name = Strings.GetStringByToken(11940);
            this.noticeTextBox.ReadOnly = true;
            this.noticeTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.noticeTextBox.Size = new System.Drawing.Size(468, 128);
            this.noticeTextBox.TabIndex = 42;
            this.noticeTextBox.Text = Strings.GetStringByToken(46810);
            // 
            // contentPanel
            // 
            this.contentPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.contentPanel.BackColor = System.Drawing.Color.FromArgb(248, 249, 249);
            this.contentPanel.ColorBK = System.Drawing.Color.FromArgb(224, 224, 224);
            this.contentPanel.Controls.Add(this.titleLabel);
            this.contentPanel.Controls.Add(this.separator2);
            this.contentPanel.Controls.Add(this.valueLabel3);
            this.contentPanel.Controls.Add(this.separator1);
            this.contentPanel.Controls.Add(this.headerLabel1);
            this.contentPanel.Controls.Add(this.topLine);
            this.contentPanel.Controls.Add(this.SkyTree1);
            this.contentPanel.Controls.Add(this.valueLabel1);
            this.contentPanel.Controls.Add(this.headerLabel3);
            this.contentPanel.Controls.Add(this.headerLabel2);
            this.contentPanel.Controls.Add(this.valueLabel2);
            this.contentPanel.Controls.Add(this.bottomLine);
            this.contentPanel.Location = new System.Drawing.Point(24, 148);
            this.contentPanel.Name = Strings.GetStringByToken(4210);
            this.contentPanel.Size = new System.Drawing.Size(445, 302);
            this.contentPanel.TabIndex = 43;
            this.contentPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.PictureBox1_Paint);
            // 
            // headerPanel
            // 
            this.headerPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.headerPanel.BackColor = System.Drawing.Color.DodgerBlue;
            this.headerPanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.headerPanel.Controls.Add(this.noticeTextBox);
            this.headerPanel.Location = new System.Drawing.Point(-3, -4);
            this.headerPanel.Name = Strings.GetStringByToken(778);
            this.headerPanel.Size = new System.Drawing.Size(499, 142);
            this.headerPanel.TabIndex = 44;
            // 
            // ActivationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(235, 240, 242);
            this.ClientSize = new System.Drawing.Size(492, 536);
            this.Controls.Add(this.headerPanel);
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.buttonPanel);
            this.Name = Strings.GetStringByToken(47208);
            this.Text = Strings.GetStringByToken(47226);
            this.buttonPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.headerPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
