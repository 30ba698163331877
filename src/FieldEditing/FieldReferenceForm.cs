/*
 * A dialog that shows one field's name read-only and lets the user type or pick that field's
 * reference field from a supplied list of names. The constructor that takes a field fills both
 * controls. OK stores the combo box text in SelectedReference and closes the form, but only if the
 * text is blank or CoreSYS.BoxSelection.isBoxSel accepts the box. Callers read SelectedReference
 * after the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


namespace FieldEditing
{
    internal partial class FieldReferenceForm : CoreUI.TitleCenForm
    {
        private RalvoDor.字段项 fieldItem;
        private List<string> referenceFieldNames;
        /// <summary>
        /// Holds the combo box text accepted by OK, and stays "" if the form closes any other way.
        /// </summary>
        public string SelectedReference;

        //初始化
        public FieldReferenceForm()
        {
            SelectedReference = "";
            InitializeForm(this);
            InitializeComponent();
        }

        //初始化 FieldReferenceForm
        public FieldReferenceForm(RalvoDor.字段项 field, List<string> fieldNames)
        {
            SelectedReference = "";
            // Must run before the lines below, since the controls they fill are created here.
            InitializeComponent();

            fieldItem = field;
            referenceFieldNames = fieldNames;
            //实体化
            fieldNameTextBox.Text = field.字段名;
            referenceComboBox.Items.AddRange(fieldNames.ToArray());
            // Setting Text rather than picking an item shows the current reference even when it is
            // not in the list.
            referenceComboBox.Text = field.引用字段;
        }

        //*******************************确定
        private void OkButton_Click(object sender, EventArgs e)
        {
            // Whitespace-only text counts as no reference, but the text is stored untrimmed.
            if (referenceComboBox.Text.Trim() == "" || CoreSYS.BoxSelection.isBoxSel(referenceComboBox, false))
            {
                SelectedReference = referenceComboBox.Text;
                isOK = true;
                this.Close();
            }
            else
            {
                // On rejection the form stays open and a bubble message appears beside the combo
                // box.
                RalvoDor.UiHelper.qpk气泡框(referenceComboBox, StringTable.StringTable.GetStringByToken(66760));
            }
        }//End Sub


        //*******************************释放清理所有资源。
        protected override void Dispose(bool disposing)
        {
            //后面步骤是由设计器产生的。
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);   //设计器注释：调用基础方法释放资源。
        }
        #region Windows 窗体设计器生成的代码

        //************************************初始化InitializeComponent
        // 设计器支持所需的方法 - 不要
        // 使用代码编辑器修改此方法的内容。
        private void InitializeComponent()
        {
            this.hintPanel = new CoreUI.SkyPanel();
            this.hintTextBox = new System.Windows.Forms.RichTextBox();
            this.referenceLabel = new System.Windows.Forms.Label();
            this.referenceComboBox = new System.Windows.Forms.ComboBox();
            this.fieldNameLabel = new System.Windows.Forms.Label();
            this.fieldNameTextBox = new System.Windows.Forms.TextBox();
            this.fieldPanel = new CoreUI.SkyPanel();
            this.okButton = new System.Windows.Forms.Button();
            this.hintPanel.SuspendLayout();
            this.fieldPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // hintPanel
            // 
            this.hintPanel.Anchor = System.Windows.Forms.AnchorStyles.Top |
                                     ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left |
                                                                          System.Windows.Forms.AnchorStyles.Right));
            this.hintPanel.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.hintPanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.hintPanel.Controls.Add(this.hintTextBox);
            this.hintPanel.Location = new System.Drawing.Point(0, 55);
            this.hintPanel.Name = "hintPanel";
            this.hintPanel.Size = new System.Drawing.Size(378, 45);
            this.hintPanel.TabIndex = 58;
            // 
            // hintTextBox
            // 
            this.hintTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top |
                                      ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom |
                                          (System.Windows.Forms.AnchorStyles.Left |
                                           System.Windows.Forms.AnchorStyles.Right)));
            this.hintTextBox.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.hintTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.hintTextBox.ForeColor = System.Drawing.Color.Green;
            this.hintTextBox.Location = new System.Drawing.Point(25, 6);
            this.hintTextBox.Name = "richTextBox1";
            this.hintTextBox.ReadOnly = true;
            this.hintTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.hintTextBox.Size = new System.Drawing.Size(335, 32);
            this.hintTextBox.TabIndex = 27;
            this.hintTextBox.Text = "为了锁定从属关系，需要选择一个唯一性且没有重复值的字段";
            //
            // referenceLabel
            //
            this.referenceLabel.AutoSize = true;
            this.referenceLabel.Location = new System.Drawing.Point(11, 54);
            this.referenceLabel.Name = "label2";
            this.referenceLabel.Size = new System.Drawing.Size(65, 12);
            this.referenceLabel.TabIndex = 59;
            this.referenceLabel.Text = "引用字段：";
            // 
            // referenceComboBox
            // 
            this.referenceComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top |
                                     ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left |
                                                                          System.Windows.Forms.AnchorStyles.Right));
            this.referenceComboBox.FormattingEnabled = true;
            this.referenceComboBox.Location = new System.Drawing.Point(82, 51);
            this.referenceComboBox.Name = "comboBox1";
            this.referenceComboBox.Size = new System.Drawing.Size(237, 20);
            this.referenceComboBox.TabIndex = 60;
            // 
            // fieldNameLabel
            // 
            this.fieldNameLabel.AutoSize = true;
            this.fieldNameLabel.Location = new System.Drawing.Point(11, 19);
            this.fieldNameLabel.Name = "label1";
            this.fieldNameLabel.Size = new System.Drawing.Size(65, 12);
            this.fieldNameLabel.TabIndex = 61;
            this.fieldNameLabel.Text = "字段名称：";
            // 
            // fieldNameTextBox
            // 
            this.fieldNameTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top |
                                     ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left |
                                                                          System.Windows.Forms.AnchorStyles.Right));
            this.fieldNameTextBox.Location = new System.Drawing.Point(82, 16);
            this.fieldNameTextBox.Name = "textBox1";
            this.fieldNameTextBox.ReadOnly = true;
            this.fieldNameTextBox.Size = new System.Drawing.Size(237, 21);
            this.fieldNameTextBox.TabIndex = 62;
            // 
            // fieldPanel
            // 
            this.fieldPanel.Anchor = System.Windows.Forms.AnchorStyles.Top |
                                     ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left |
                                                                          System.Windows.Forms.AnchorStyles.Right));
            this.fieldPanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.fieldPanel.Controls.Add(this.fieldNameLabel);
            this.fieldPanel.Controls.Add(this.fieldNameTextBox);
            this.fieldPanel.Controls.Add(this.referenceLabel);
            this.fieldPanel.Controls.Add(this.referenceComboBox);
            this.fieldPanel.Location = new System.Drawing.Point(19, 122);
            this.fieldPanel.Name = "fieldPanel";
            this.fieldPanel.Size = new System.Drawing.Size(337, 91);
            this.fieldPanel.TabIndex = 63;
            // 
            // okButton
            // 
            this.okButton.Anchor =
                ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(297, 227);
            this.okButton.Name = "button1";
            this.okButton.Size = new System.Drawing.Size(59, 36);
            this.okButton.TabIndex = 64;
            this.okButton.Text = "确定";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OkButton_Click);
            //
            // FieldReferenceForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(378, 278);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.fieldPanel);
            this.Controls.Add(this.hintPanel);
            this.Name = "FieldReferenceForm";
            this.Text = "引用字段";
            this.Title = "引用字段";
            this.Controls.SetChildIndex(this.hintPanel, 0);
            this.Controls.SetChildIndex(this.fieldPanel, 0);
            this.Controls.SetChildIndex(this.okButton, 0);
            this.hintPanel.ResumeLayout(false);
            this.fieldPanel.ResumeLayout(false);
            this.fieldPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        //**********************************************************************
        //下列成员是为了能够在设计器里编辑，哪怕不适用也不要删除。
        private System.ComponentModel.IContainer components = null;
        private CoreUI.SkyPanel hintPanel;
        private System.Windows.Forms.RichTextBox hintTextBox;
        private System.Windows.Forms.Label referenceLabel;
        private System.Windows.Forms.ComboBox referenceComboBox;
        private System.Windows.Forms.Label fieldNameLabel;
        private System.Windows.Forms.TextBox fieldNameTextBox;
        private CoreUI.SkyPanel fieldPanel;
        private System.Windows.Forms.Button okButton;

        #endregion
    }
}
