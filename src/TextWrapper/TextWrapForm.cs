/*
 * Implements a dialog for editing one line of text, inserting preset strings from a combo box or
 * three buttons at the caret, where they replace any selection. The constructor seeds the text
 * box. OK copies the text into ResultText, sets DialogAccepted and closes. Closing any other way
 * leaves DialogAccepted false and ResultText empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CoreUI;

namespace TextWrapper
{
	internal partial class TextWrapForm : CenForm
	{
		public bool DialogAccepted;

		public string ResultText;

		private IContainer components;

		private SkyTitlePanel titlePanel;

		private ComboBox presetComboBox;

		private Label presetLabel;

		private CoreUI.Cons.baseCon.HelpButtion helpButton;

		private TextBox textBox;

		private Button insertButton3;

		private Button insertButton2;

		private Button insertButton1;

		private Label captionLabel;

		private Button okButton;

		public TextWrapForm(string text)
		{
			this.ResultText = "";
			InitializeForm(this);
			this.InitializeComponent();
			this.textBox.Text = text;
		}

		private void PresetComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			// An empty combo text inserts nothing.
			if (this.presetComboBox.Text != "")
			{
				this.InsertText(this.presetComboBox.Text);
			}
		}

		private void InsertText(string insertion)
		{
			string before = this.textBox.Text.Substring(0, this.textBox.SelectionStart);
			// Takes the text after the selection, so the selection is dropped. For example,
			// "abcdef" with SelectionStart 2 and SelectionLength 2 gives before "ab" and after
			// "ef".
			string after = this.textBox.Text.Substring(this.textBox.SelectionStart + this.textBox.SelectionLength, this.textBox.Text.Length - this.textBox.SelectionStart - this.textBox.SelectionLength);
			string text = before + insertion + after;
			this.textBox.Text = text;
			// Puts the caret just after the inserted text, not at the end of the box.
			this.textBox.SelectionStart = (before + insertion).Length;
			this.textBox.Focus();
		}

		private void InsertButton1Click(object sender, EventArgs e)
		{
			this.InsertText(StringTable.StringTable.GetStringByToken(24660));
		}

		private void InsertButton2Click(object sender, EventArgs e)
		{
			this.InsertText(StringTable.StringTable.GetStringByToken(24686));
		}

		private void InsertButton3Click(object sender, EventArgs e)
		{
			this.InsertText(StringTable.StringTable.GetStringByToken(40928));
		}

		private void OkButtonClick(object sender, EventArgs e)
		{
			this.ResultText = this.textBox.Text;
			this.DialogAccepted = true;
			base.Close();
		}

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
			this.titlePanel = new SkyTitlePanel();
			this.presetComboBox = new ComboBox();
			this.presetLabel = new Label();
			this.helpButton = new CoreUI.Cons.baseCon.HelpButtion();
			this.textBox = new TextBox();
			this.insertButton3 = new Button();
			this.insertButton2 = new Button();
			this.insertButton1 = new Button();
			this.captionLabel = new Label();
			this.okButton = new Button();
			this.titlePanel.SuspendLayout();
			base.SuspendLayout();
			this.titlePanel.aliType = AliType.Center;
			this.titlePanel.AllCon = null;
			this.titlePanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.titlePanel.BodyNoBackColor = false;
			this.titlePanel.Controls.Add(this.presetComboBox);
			this.titlePanel.Controls.Add(this.presetLabel);
			this.titlePanel.Controls.Add(this.helpButton);
			this.titlePanel.Controls.Add(this.insertButton3);
			this.titlePanel.Controls.Add(this.insertButton2);
			this.titlePanel.Controls.Add(this.textBox);
			this.titlePanel.Controls.Add(this.insertButton1);
			this.titlePanel.Controls.Add(this.captionLabel);
			this.titlePanel.direction = Direction.Horizontal;
			this.titlePanel.Location = new Point(12, 12);
			this.titlePanel.Name = StringTable.StringTable.GetStringByToken(3178);
			this.titlePanel.Size = new Size(420, 95);
			this.titlePanel.TabIndex = 43;
			this.titlePanel.TitleHeight = 30;
			this.titlePanel.TitleText = "";
			this.titlePanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
			this.titlePanel.字体颜色 = Color.FromArgb(0, 0, 0);
			this.titlePanel.是否自动颜色 = false;
			this.titlePanel.标题填充颜色 = Color.FromArgb(255, 255, 255);
			this.titlePanel.边框颜色 = Color.FromArgb(180, 180, 180);
			this.presetComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.presetComboBox.BackColor = Color.White;
			this.presetComboBox.FormattingEnabled = true;
			this.presetComboBox.Items.AddRange(new object[]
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
			this.presetComboBox.Location = new Point(84, 5);
			this.presetComboBox.Name = StringTable.StringTable.GetStringByToken(41320);
			this.presetComboBox.Size = new Size(138, 20);
			this.presetComboBox.TabIndex = 17;
			this.presetComboBox.SelectedIndexChanged += new EventHandler(this.PresetComboBoxSelectedIndexChanged);
			this.presetLabel.AutoSize = true;
			this.presetLabel.BackColor = Color.FromArgb(250, 250, 250);
			this.presetLabel.Location = new Point(13, 39);
			this.presetLabel.Name = StringTable.StringTable.GetStringByToken(4176);
			this.presetLabel.Size = new Size(65, 12);
			this.presetLabel.TabIndex = 17;
			this.presetLabel.Text = StringTable.StringTable.GetStringByToken(41342);
			this.helpButton.BackColor = Color.FromArgb(250, 250, 250);
			this.helpButton.Cursor = Cursors.Hand;
			this.helpButton.HelpCon = this.textBox;
			this.helpButton.Location = new Point(3, 3);
			this.helpButton.Name = StringTable.StringTable.GetStringByToken(7878);
			this.helpButton.Size = new Size(24, 24);
			this.helpButton.TabIndex = 21;
			this.helpButton.Text = StringTable.StringTable.GetStringByToken(7878);
			this.textBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.textBox.BackColor = Color.White;
			this.textBox.Location = new Point(12, 60);
			this.textBox.Name = StringTable.StringTable.GetStringByToken(4232);
			this.textBox.Size = new Size(391, 21);
			this.textBox.TabIndex = 15;
			this.insertButton3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.insertButton3.BackColor = Color.FromArgb(250, 250, 250);
			this.insertButton3.Location = new Point(353, 3);
			this.insertButton3.Name = StringTable.StringTable.GetStringByToken(384);
			this.insertButton3.Size = new Size(59, 24);
			this.insertButton3.TabIndex = 20;
			this.insertButton3.Text = StringTable.StringTable.GetStringByToken(41402);
			this.insertButton3.UseVisualStyleBackColor = false;
			this.insertButton3.Click += new EventHandler(this.InsertButton3Click);
			this.insertButton2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.insertButton2.BackColor = Color.FromArgb(250, 250, 250);
			this.insertButton2.Location = new Point(290, 3);
			this.insertButton2.Name = StringTable.StringTable.GetStringByToken(332);
			this.insertButton2.Size = new Size(59, 23);
			this.insertButton2.TabIndex = 19;
			this.insertButton2.Text = StringTable.StringTable.GetStringByToken(41416);
			this.insertButton2.UseVisualStyleBackColor = false;
			this.insertButton2.Click += new EventHandler(this.InsertButton2Click);
			this.insertButton1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.insertButton1.BackColor = Color.FromArgb(250, 250, 250);
			this.insertButton1.Location = new Point(228, 3);
			this.insertButton1.Name = StringTable.StringTable.GetStringByToken(358);
			this.insertButton1.Size = new Size(59, 24);
			this.insertButton1.TabIndex = 18;
			this.insertButton1.Text = StringTable.StringTable.GetStringByToken(41432);
			this.insertButton1.UseVisualStyleBackColor = false;
			this.insertButton1.Click += new EventHandler(this.InsertButton1Click);
			this.captionLabel.AutoSize = true;
			this.captionLabel.BackColor = Color.FromArgb(250, 250, 250);
			this.captionLabel.Location = new Point(33, 8);
			this.captionLabel.Name = StringTable.StringTable.GetStringByToken(4252);
			this.captionLabel.Size = new Size(53, 12);
			this.captionLabel.TabIndex = 16;
			this.captionLabel.Text = StringTable.StringTable.GetStringByToken(58690);
			this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.okButton.Location = new Point(366, 121);
			this.okButton.Name = StringTable.StringTable.GetStringByToken(1462);
			this.okButton.Size = new Size(66, 37);
			this.okButton.TabIndex = 44;
			this.okButton.Text = StringTable.StringTable.GetStringByToken(1480);
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new EventHandler(this.OkButtonClick);
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(455, 170);
			base.Controls.Add(this.okButton);
			base.Controls.Add(this.titlePanel);
			base.Name = StringTable.StringTable.GetStringByToken(58702);
			this.Text = StringTable.StringTable.GetStringByToken(58730);
			this.titlePanel.ResumeLayout(false);
			this.titlePanel.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
