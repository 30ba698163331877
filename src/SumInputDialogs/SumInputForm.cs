/*
 * A WinForms dialog that keeps a dotted value text box in step with two integer part boxes and, on
 * OK, stores both parts and their sum. Editing the value box splits it at '.' into the first and
 * second boxes, then colours invalid boxes red. Editing either part box rebuilds the value text. A
 * red foreground is the shared error state that the OK handler reads. The public fields carry the
 * result to the caller after Close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CoreUI;
using CoreUI.Cons.baseCon;

namespace SumInputDialogs
{
	internal partial class SumInputForm : CenForm
	{
		public SumInputForm(string FontStyleName)
		{
			while(1==1)
			{
			InitializeForm(this);
			this.InitializeComponent();
			lastInput = "";
			valueTextBox.TextChanged += new EventHandler(this.OnValueTextChanged);
			secondTextBox.TextChanged += new EventHandler(this.OnSecondTextChanged);
			firstTextBox.TextChanged += new EventHandler(this.OnFirstTextChanged);
			// Handlers are attached before this, so setting the text fires OnValueTextChanged,
			// which fills and validates the part boxes.
			valueTextBox.Text = FontStyleName;
			break;
			}
		}

		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			while (!(!disposing || components == null))
			{
				components.Dispose();
				break;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Marks red when the text is not an int or is negative: "-3" and "abc" go red, "0" stays
		/// black.
		/// </summary>
		private void ValidateNonNegative(TextBox ctr)
		{
			while(true)
			{
            int Two;
            if (int.TryParse(ctr.Text, out Two)) {
				if (Two < 0) {
					SetErrorState(ctr, true);
					break;
				} else {
					SetErrorState(ctr, false);
					break;
				}
            } else {
				Two = 0;
				SetErrorState(ctr, true);
				break;
            }
			}
		}

		private void OnSecondTextChanged(object sender, EventArgs e)
		{
			this.UpdateValueFromParts();
		}

		private void OnFirstTextChanged(object sender, EventArgs e)
		{
			this.UpdateValueFromParts();
		}

		/// <summary>
		/// Example: first "12", second "5" gives "12.5". Second "0" gives "12", since a zero second
		/// part is dropped. Unparsable text is kept raw, so "abc" gives "12.abc". Setting the value
		/// box then runs OnValueTextChanged, which re-splits it.
		/// </summary>
		private void UpdateValueFromParts()
		{
            bool suc;
            string str3;
            string str;
            string str2;
            str3 = "";
            int Two;
            bool One = int.TryParse(firstTextBox.Text, out Two);
            int num;
            suc = int.TryParse(secondTextBox.Text, out num);
            str = Two.ToString();
            str2 = num.ToString();
            if (num == 0) {
                str2 = "";
            }
            if (!One) {
                str = firstTextBox.Text;
            }
            if (!suc) {
                str2 = secondTextBox.Text;
            }
            if (!(str2 == "")) {
                str3 = str + "." + str2;
            } else {
                str3 = str;
            }
            valueTextBox.Text = str3;
		}

		private void SetErrorState(TextBox textBox, bool isError)
		{
			while(true)
			{
				if (isError) {
					textBox.ForeColor = Color.Red;
					break;
                } else {
                    textBox.ForeColor = Color.Black;
                    break;
                }
			}
		}

		/// <summary>
		/// Parts are refreshed first so they are validated against the new value. The value box
		/// goes red for "0", for non-numbers, or for anything not above zero, such as "-1.5".
		/// </summary>
		private void OnValueTextChanged(object sender, EventArgs e)
		{
            double num;

            while (true) {
				this.UpdatePartsFromValue();
				this.ValidateNonNegative(secondTextBox);
				this.ValidateNonNegative(firstTextBox);
				if (valueTextBox.Text == "0") {
					this.SetErrorState(valueTextBox, true);
					break;
				}
				if (!double.TryParse(valueTextBox.Text, out num)) {
					this.SetErrorState(valueTextBox, true);
					break;
				}
				if (num <= 0) {
					this.SetErrorState(valueTextBox, true);
					break;
				} else {
					this.SetErrorState(valueTextBox, false);
					break;
				}
            }
		}

		private void UpdatePartsFromValue()
		{

			string[] array;
			// Detached so that writing the part boxes does not call UpdateValueFromParts and
			// rewrite the value box while it is being edited.
			this.firstTextBox.TextChanged -= this.OnFirstTextChanged;
			this.secondTextBox.TextChanged -= this.OnSecondTextChanged;
			array = this.valueTextBox.Text.Split('.');
			// With no dot, the second part becomes "0". With several dots, only the first two
			// pieces are used: "1.2.3" gives "1" and "2".
			if (array.Length == 1) {
				this.firstTextBox.Text = array[0];
				this.secondTextBox.Text = "0";
			} else {
				this.firstTextBox.Text = array[0];
				this.secondTextBox.Text = array[1];
			}
			this.secondTextBox.TextChanged += new EventHandler(this.OnSecondTextChanged);
			this.firstTextBox.TextChanged += new EventHandler(this.OnFirstTextChanged);
		}

		private void OnOkClick(object sender, EventArgs e)
		{
			while (true)
			{
				int first;
				int second;
				// Only the value box colour and the int parse of each part are checked here, not
				// the part boxes' colours.
				if (this.valueTextBox.ForeColor == Color.Red || !int.TryParse(this.firstTextBox.Text, out first) || !int.TryParse(this.secondTextBox.Text, out second))
				{
					RalvoDor.UiHelper.qpk气泡框(this.valueTextBox, "不允许字体名称存在大于0的0。");
					break;
				}
				else
				{
					this.hasChanged = true;
					this.lastInput = this.valueTextBox.Text;
					this.firstOperand = first;
					this.secondOperand = second;
					// For "12.5" this gives 12 + 5 = 17.
					this.sum = this.firstOperand + this.secondOperand;
					base.Close();
					break;
				}
			}
		}

		private void InitializeComponent()
		{
            valueLabel = new System.Windows.Forms.Label();
            valueTextBox = new System.Windows.Forms.TextBox();
            okButton = new System.Windows.Forms.Button();
            inputPanel = new CoreUI.SkyPanel();
            secondLabel = new System.Windows.Forms.Label();
            secondTextBox = new System.Windows.Forms.TextBox();
            firstTextBox = new System.Windows.Forms.TextBox();
            firstLabel = new System.Windows.Forms.Label();
            helpButton = new CoreUI.Cons.baseCon.HelpButtion();
            titleLabel = new System.Windows.Forms.Label();
            noteLabel = new System.Windows.Forms.Label();
            headerPanel = new System.Windows.Forms.Panel();
            inputPanel.SuspendLayout();
            headerPanel.SuspendLayout();
            base.SuspendLayout();
            // 
            // valueLabel
            // 
            valueLabel.AutoSize = true;
            valueLabel.Location = new System.Drawing.Point(4, 13);
            valueLabel.Name = "label3";
            valueLabel.Size = new System.Drawing.Size(77, 12);
            valueLabel.TabIndex = 0;
            valueLabel.Text = "字体宽度样式";
            // 
            // valueTextBox
            // 
            valueTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            valueTextBox.Location = new System.Drawing.Point(75, 9);
            valueTextBox.Name = "textBox1";
            valueTextBox.Size = new System.Drawing.Size(174, 21);
            valueTextBox.TabIndex = 1;
            // 
            // okButton
            // 
            okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            okButton.Location = new System.Drawing.Point(226, 169);
            okButton.Name = "button1";
            okButton.Size = new System.Drawing.Size(68, 46);
            okButton.TabIndex = 2;
            okButton.Text = "确定(&O)";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new EventHandler(OnOkClick);
            // 
            // skyPanel1
            // 
            inputPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            inputPanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            inputPanel.Controls.Add(helpButton);
            inputPanel.Controls.Add(firstTextBox);
            inputPanel.Controls.Add(firstLabel);
            inputPanel.Controls.Add(secondTextBox);
            inputPanel.Controls.Add(secondLabel);
            inputPanel.Controls.Add(valueTextBox);
            inputPanel.Controls.Add(valueLabel);
            inputPanel.Location = new System.Drawing.Point(12, 62);
            inputPanel.Name = "skyPanel1";
            inputPanel.Size = new System.Drawing.Size(281, 94);
            inputPanel.TabIndex = 4;
            // 
            // secondLabel
            // 
            secondLabel.AutoSize = true;
            secondLabel.Location = new System.Drawing.Point(16, 68);
            secondLabel.Name = "label2";
            secondLabel.Size = new System.Drawing.Size(65, 12);
            secondLabel.TabIndex = 2;
            secondLabel.Text = "齿宽副参数";
            // 
            // textBox3
            // 
            secondTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            secondTextBox.Location = new System.Drawing.Point(75, 63);
            secondTextBox.Name = "textBox3";
            secondTextBox.Size = new System.Drawing.Size(174, 21);
            secondTextBox.TabIndex = 3;
            // 
            // textBox1
            // 
            firstTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            firstTextBox.Location = new System.Drawing.Point(75, 36);
            firstTextBox.Name = "textBox1";
            firstTextBox.Size = new System.Drawing.Size(174, 21);
            firstTextBox.TabIndex = 5;
            // 
            // label1
            // 
            firstLabel.AutoSize = true;
            firstLabel.Location = new System.Drawing.Point(16, 41);
            firstLabel.Name = "label1";
            firstLabel.Size = new System.Drawing.Size(65, 12);
            firstLabel.TabIndex = 4;
            firstLabel.Text = "标题宽度：";
            // 
            // helpButtion
            // 
            helpButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            helpButton.Cursor = System.Windows.Forms.Cursors.Hand;
            helpButton.HelpCon = valueTextBox;
            helpButton.HelpText = "字体标题宽度最大值。\r\n此参数通常与字型有关。";
            helpButton.Location = new System.Drawing.Point(253, 10);
            helpButton.Name = "helpButtion";
            helpButton.Size = new System.Drawing.Size(24, 24);
            helpButton.TabIndex = 5;
            helpButton.Text = "helpButtion";
            // 
            // label7
            // 
            titleLabel.AutoSize = true;
            titleLabel.ForeColor = System.Drawing.Color.White;
            titleLabel.Location = new System.Drawing.Point(18, 12);
            titleLabel.Name = "label7";
            titleLabel.Size = new System.Drawing.Size(203, 12);
            titleLabel.TabIndex = 5;
            titleLabel.Text = "设置字体名称、齿宽参数和副参数。";
            // 
            // label5
            // 
            noteLabel.AutoSize = true;
            noteLabel.ForeColor = System.Drawing.Color.White;
            noteLabel.Location = new System.Drawing.Point(19, 32);
            noteLabel.Name = "label5";
            noteLabel.Size = new System.Drawing.Size(257, 12);
            noteLabel.TabIndex = 6;
            noteLabel.Text = "说明:之后的修改字体选项将使用此设定名称基础。";
            // 
            // panel1
            // 
            headerPanel.BackColor = System.Drawing.Color.DodgerBlue;
            headerPanel.Controls.Add(noteLabel);
            headerPanel.Controls.Add(titleLabel);
            headerPanel.Location = new System.Drawing.Point(-4, -2);
            headerPanel.Name = "panel1";
            headerPanel.Size = new System.Drawing.Size(317, 53);
            headerPanel.TabIndex = 7;
            // 
            // SumInputForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(306, 226);
            Controls.Add(headerPanel);
            Controls.Add(inputPanel);
            Controls.Add(okButton);
            Name = "SumInputForm";
            Text = "字体宽度设置";
            inputPanel.ResumeLayout(false);
            inputPanel.PerformLayout();
            headerPanel.ResumeLayout(false);
            headerPanel.PerformLayout();
            base.ResumeLayout(false);

		}

		/// <summary>
		/// Set true only by an accepted OK, together with lastInput and the operands.
		/// </summary>
		public bool hasChanged;

		public string lastInput;

		public int firstOperand;

		public int secondOperand;

		public int sum;

		private IContainer components;

		private Label valueLabel;

		private TextBox valueTextBox;

		private Button okButton;

		private SkyPanel inputPanel;

		private TextBox secondTextBox;

		private TextBox firstTextBox;

		private Label firstLabel;

		private Label secondLabel;

		private HelpButtion helpButton;

		private Label titleLabel;

		private Label noteLabel;

		private Panel headerPanel;
	}
}
