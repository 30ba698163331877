/*
 * Shows a modal dialog that collects an extension distance, a multi-line code string and two layer
 * selections. When the main button is clicked, it checks the distance and stores all four values
 * in AppHost.AppContext, then sets Confirmed and closes. The "..." button opens a BuildingTreeForm
 * seeded with the current code text and copies back its SelectedCodes when accepted.
 */
namespace CoreDialogs
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using SuperExcel;
	using CoreUI;
	using RalvoDor;

	internal class ValueInputForm : TitleCenForm
	{
		#region 尺寸、变量定义和初始化

		// Fields
		public bool Confirmed;

		private System.ComponentModel.IContainer components;

		private TableLayoutPanel tableLayoutPanel1;

		private LaySelsViewTitle laySelList_图层;

		private LaySelsViewTitle laySelList_桩号图所有层;

		private SkyPanel skyPanel4;

		private RichTextBox richTextBox_不到位;

		private SkyPanel skyPanel2;

		private TextBox textBox_延长;

		private Label label3;

		private CoreUI.Cons.baseCon.HelpButtion helpButtion2;

		private Button button待定;

		private TextBox textBox_截断层;

		private Label label2;

		private SkyPanel skyPanel1;

		private Button button2;

		internal ValueInputForm()
		{
			this.InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion 尺寸、变量定义和初始化

		#region 交互
		#region 返回值和关闭窗口

		private void button2_Click(object sender, EventArgs e)
		{
			double distance = 0d;
			// For example, "abc" fails to parse, while "-2" parses but is rejected below; 0 is
			// accepted.
			if (!double.TryParse(this.textBox_延长.Text, out distance))
			{
				UiHelper.qpk气泡框(this.textBox_延长, global::StringTable.StringTable.GetStringByToken(45614));
				return;
			}
			if (distance < 0d)
			{
				UiHelper.qpk气泡框(this.textBox_延长, global::StringTable.StringTable.GetStringByToken(45628));
				return;
			}
			if (this.textBox_截断层.Text.Trim() == "")
			{
				UiHelper.qpk气泡框(this.button待定, global::StringTable.StringTable.GetStringByToken(45642));
			}
			// The results go into the shared application context rather than being returned, so
			// callers read them there once Confirmed is true.
			AppHost.AppContext.fw不到位延长距离 = distance;
			AppHost.AppContext.fw不到位交叉实体代码 = this.textBox_截断层.Text;
			AppHost.AppContext.layer_qs = this.laySelList_桩号图所有层.GetSelNamesText();
			AppHost.AppContext.layer_fw = this.laySelList_图层.GetSelNamesText();
			this.Confirmed = true;
			base.Close();
		}

		private void button待定_Click(object sender, EventArgs e)
		{
			BuildingTree.BuildingTreeForm treeForm = new BuildingTree.BuildingTreeForm(this.textBox_截断层.Text);
			treeForm.ShowDialog();
			// If the tree dialog is cancelled, the existing text is left unchanged.
			if (treeForm.Accepted)
			{
				this.textBox_截断层.Text = treeForm.SelectedCodes;
			}
		}
		#endregion 返回值和关闭窗口
		#endregion 交互

		#region 初始化组件
		private void InitializeComponent()
		{
			this.skyPanel1 = new SkyPanel();
			this.skyPanel2 = new SkyPanel();
			this.helpButtion2 = new CoreUI.Cons.baseCon.HelpButtion();
			this.richTextBox_不到位 = new RichTextBox();
			this.skyPanel4 = new SkyPanel();
			this.textBox_延长 = new TextBox();
			this.label3 = new Label();
			this.label2 = new Label();
			this.textBox_截断层 = new TextBox();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.laySelList_图层 = new LaySelsViewTitle();
			this.laySelList_桩号图所有层 = new LaySelsViewTitle();
			this.button2 = new Button();
			this.button待定 = new Button();
			this.skyPanel1.SuspendLayout();
			this.skyPanel2.SuspendLayout();
			this.skyPanel4.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			base.SuspendLayout();

			// skyPanel1
			this.skyPanel1.Size = new Size(568, 101);
			this.skyPanel1.Location = new Point(9, 382);
			this.skyPanel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.skyPanel1.ColorBK = Color.FromArgb(180, 180, 180);
			this.skyPanel1.Name = "skyPanel1";
			this.skyPanel1.TabIndex = 54;
			this.skyPanel1.Controls.Add(this.button待定);
			this.skyPanel1.Controls.Add(this.textBox_截断层);
			this.skyPanel1.Controls.Add(this.label2);

			// skyPanel2
			this.skyPanel2.Size = new Size(568, 41);
			this.skyPanel2.Location = new Point(9, 344);
			this.skyPanel2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.skyPanel2.ColorBK = Color.FromArgb(180, 180, 180);
			this.skyPanel2.Name = "skyPanel4";
			this.skyPanel2.TabIndex = 53;
			this.skyPanel2.Controls.Add(this.textBox_延长);
			this.skyPanel2.Controls.Add(this.label3);
			this.skyPanel2.Controls.Add(this.helpButtion2);

			// helpButtion2
			this.helpButtion2.Size = new Size(23, 24);
			this.helpButtion2.Location = new Point(530, 8);
			this.helpButtion2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.helpButtion2.BackColor = Color.FromArgb(250, 250, 250);
			this.helpButtion2.Cursor = Cursors.Hand;
			this.helpButtion2.Name = "helpButtion2";
			this.helpButtion2.TabIndex = 18;
			this.helpButtion2.Text = "helpButtion2";
			this.helpButtion2.HelpText = "操作说明";
			this.helpButtion2.HelpCon = this.textBox_延长;

			// richTextBox_不到位
			this.richTextBox_不到位.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.richTextBox_不到位.BackColor = Color.FromArgb(192, 255, 192);
			this.richTextBox_不到位.BorderStyle = BorderStyle.None;
			this.richTextBox_不到位.ForeColor = Color.Green;
			this.richTextBox_不到位.Location = new Point(9, 6);
			this.richTextBox_不到位.Name = "richTextBox_不到位";
			this.richTextBox_不到位.ReadOnly = true;
			this.richTextBox_不到位.ScrollBars = RichTextBoxScrollBars.Vertical;
			this.richTextBox_不到位.Size = new Size(571, 22);
			this.richTextBox_不到位.TabIndex = 27;
			this.richTextBox_不到位.Text = "设置路线起始桩，将分割并替换当前的设计线。此操作一般情况下不能反悔，请谨慎使用";

			// skyPanel4
			this.skyPanel4.Location = new Point(0, 55);
			this.skyPanel4.Size = new Size(592, 35);
			this.skyPanel4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.skyPanel4.BackColor = Color.FromArgb(192, 255, 192);
			this.skyPanel4.ColorBK = Color.FromArgb(180, 180, 180);
			this.skyPanel4.Controls.Add(this.richTextBox_不到位);
			this.skyPanel4.Name = "skyPanel3";
			this.skyPanel4.TabIndex = 23;

			// textBox_延长
			this.textBox_延长.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.textBox_延长.BackColor = Color.FromArgb(250, 250, 250);
			this.textBox_延长.Location = new Point(238, 10);
			this.textBox_延长.Name = "textBox_延长";
			this.textBox_延长.Size = new Size(286, 21);
			this.textBox_延长.TabIndex = 19;
			this.textBox_延长.Text = "1";

			// label3
			this.label3.AutoSize = true;
			this.label3.BackColor = Color.FromArgb(250, 250, 250);
			this.label3.Location = new Point(5, 13);
			this.label3.Name = "label3";
			this.label3.Size = new Size(227, 12);
			this.label3.TabIndex = 17;
			this.label3.Text = "桩号#.##(#.##是小里程，误差不超过100米）";

			// label2
			this.label2.AutoSize = true;
			this.label2.BackColor = Color.FromArgb(250, 250, 250);
			this.label2.Location = new Point(5, 13);
			this.label2.Name = "label2";
			this.label2.Size = new Size(227, 12);
			this.label2.TabIndex = 17;
			this.label2.Text = "选择线路根层(输入A,L截断,其他无截断）";

			// textBox_截断层
			this.textBox_截断层.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.textBox_截断层.BackColor = Color.FromArgb(250, 250, 250);
			this.textBox_截断层.Location = new Point(14, 34);
			this.textBox_截断层.Name = "textBox_截断层";
			this.textBox_截断层.Size = new Size(507, 53);
			this.textBox_截断层.TabIndex = 19;
			this.textBox_截断层.Multiline = true;

			// tableLayoutPanel1
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
			this.tableLayoutPanel1.Size = new Size(568, 235);
			this.tableLayoutPanel1.Location = new Point(9, 100);
			this.tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.tableLayoutPanel1.Controls.Add(this.laySelList_图层, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.laySelList_桩号图所有层, 0, 1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.TabIndex = 22;

			// laySelList_图层
			this.laySelList_图层.Dock = DockStyle.Fill;
			this.laySelList_图层.Location = new Point(3, 3);
			this.laySelList_图层.Name = "laySelList_图层";
			this.laySelList_图层.Size = new Size(562, 111);
			this.laySelList_图层.TabIndex = 20;
			this.laySelList_图层.Title = "A 图层";
			this.laySelList_图层.Xnum = 5;

			// laySelList_桩号图所有层
			this.laySelList_桩号图所有层.Dock = DockStyle.Fill;
			this.laySelList_桩号图所有层.Location = new Point(3, 120);
			this.laySelList_桩号图所有层.Name = "laySelList_桩号图所有层";
			this.laySelList_桩号图所有层.Size = new Size(562, 112);
			this.laySelList_桩号图所有层.TabIndex = 19;
			this.laySelList_桩号图所有层.Title = "L 桩号图所有层";
			this.laySelList_桩号图所有层.Xnum = 5;

			// button2
			this.button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.button2.Location = new Point(484, 489);
			this.button2.Name = "button2";
			this.button2.Size = new Size(93, 50);
			this.button2.TabIndex = 55;
			this.button2.Text = "设定起始桩号";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new EventHandler(this.button2_Click);

			// button待定
			this.button待定.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.button待定.Location = new Point(526, 33);
			this.button待定.Name = "button待定";
			this.button待定.Size = new Size(35, 57);
			this.button待定.TabIndex = 56;
			this.button待定.Text = "...";
			this.button待定.UseVisualStyleBackColor = true;
			this.button待定.Click += this.button待定_Click;

			// ValueInputForm
			this.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(592, 551);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.skyPanel1);
			this.Controls.Add(this.skyPanel2);
			base.Controls.Add(this.skyPanel4);
			this.Controls.Add(this.tableLayoutPanel1);
			base.Name = "Cos站路线起始桩设置窗体";
			this.Text = "起始桩";
			this.Title = "起始桩";
			base.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
			base.Controls.SetChildIndex(this.skyPanel4, 0);
			base.Controls.SetChildIndex(this.skyPanel2, 0);
			base.Controls.SetChildIndex(this.skyPanel1, 0);
			base.Controls.SetChildIndex(this.button2, 0);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.skyPanel4.ResumeLayout(false);

			this.skyPanel2.ResumeLayout(false);
			this.skyPanel2.PerformLayout();

			this.skyPanel1.ResumeLayout(false);
			this.skyPanel1.PerformLayout();
			base.ResumeLayout(false);
		}
		#endregion
	}
}
