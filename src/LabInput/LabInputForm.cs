using System;
using System.Windows.Forms;
using LanriNex.CADBase.Tool.ZJDraw;
using LanriNex.CADBase.Tool.ZJDraw.MapForm;
using CoreSYS2;
using CoreUI;

namespace LabInput
{
    class LabInputForm : CenForm
    {
        public string InputText;
        public bool Confirmed;
        public bool ParseRequested;
        private System.ComponentModel.IContainer components;
        public LabView MapView;
        private System.Windows.Forms.CheckBox executeLabelCheckBox;
        private System.Windows.Forms.Button okButton;

        public LabInputForm()
        {
            InitializeComponent();
        }

        public void LoadLab(CoreSYS2.AreaReport3 lab)
        {
            this.MapView.LoadLab(lab);
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            InputText = this.MapView.textBox1.Text;
            Confirmed = true;
            ParseRequested = this.executeLabelCheckBox.Checked;
            RalvoDor.AppHost.AppContext.TongShe解析 = this.ParseRequested;
            RalvoDor.AppHost.AppContext.TongShe文本 = this.InputText;
            RalvoDor.AppHost.AppContext.TongShe执行标签 = this.executeLabelCheckBox.Checked;
            RalvoDor.AppHost.AppContext.保存();
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.MapView = new LabView();
            this.executeLabelCheckBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            base.SuspendLayout();
            this.MapView.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.MapView.Location = new System.Drawing.Point(12, 12);
            this.MapView.Name = StringTable.StringTable.GetStringByToken(1394);
            this.MapView.Size = new System.Drawing.Size(352, 528);
            this.MapView.TabIndex = 1;
            this.executeLabelCheckBox.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.executeLabelCheckBox.AutoSize = true;
            this.executeLabelCheckBox.Location = new System.Drawing.Point(132, 562);
            this.executeLabelCheckBox.Name = StringTable.StringTable.GetStringByToken(1414);
            this.executeLabelCheckBox.Size = new System.Drawing.Size(156, 16);
            this.executeLabelCheckBox.TabIndex = 8;
            this.executeLabelCheckBox.Text = StringTable.StringTable.GetStringByToken(1436);
            this.executeLabelCheckBox.UseVisualStyleBackColor = true;
            this.okButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.okButton.Location = new System.Drawing.Point(307, 550);
            this.okButton.Name = StringTable.StringTable.GetStringByToken(1462);
            this.okButton.Size = new System.Drawing.Size(57, 38);
            this.okButton.TabIndex = 7;
            this.okButton.Text = StringTable.StringTable.GetStringByToken(1480);
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += OkButton_Click;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(374, 600);
            this.Controls.Add(this.executeLabelCheckBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.MapView);
            base.Name = StringTable.StringTable.GetStringByToken(1488);
            this.Text = StringTable.StringTable.GetStringByToken(1520);
            base.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
