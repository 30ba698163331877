/*
 * Shows a small dialog where the user picks or types a value, seeded with the given list.
 * Confirming with non-blank text sets Confirmed and the trimmed SelectedValue, then closes the
 * form, so callers read both fields once the dialog returns.
 */
using RalvoDor;
using CoreUI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ItemPicker
{
    internal class ItemPickerForm : CenForm
    {
        public bool Confirmed;

        public string SelectedValue;

        private IContainer components;

        private ComboBox comboBox;

        private Label label;

        private Button confirmButton;

        public ItemPickerForm(List<string> items)
        {
            SelectedValue = "";
            InitializeComponent();
            // The combo box exists only after InitializeComponent, so the items have to be added
            // after that call.
            comboBox.Items.AddRange(items.ToArray());
        }

        private void OnConfirmClick(object sender, EventArgs e)
        {
            // Blank or whitespace-only text shows a bubble message on the combo box and keeps the
            // form open, with Confirmed still false.
            if (comboBox.Text.Trim() == "")
            {
                UiHelper.qpk气泡框(comboBox, StringTable.StringTable.GetStringByToken(37280));
                return;
            }
            Confirmed = true;
            SelectedValue = comboBox.Text.Trim();
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            comboBox = new ComboBox();
            label = new Label();
            confirmButton = new Button();
            base.SuspendLayout();
            comboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            comboBox.FormattingEnabled = true;
            comboBox.Location = new Point(64, 15);
            comboBox.Name = StringTable.StringTable.GetStringByToken(5842);
            comboBox.Size = new Size(267, 20);
            comboBox.TabIndex = 0;
            label.AutoSize = true;
            label.Location = new Point(16, 18);
            label.Name = StringTable.StringTable.GetStringByToken(5902);
            label.Size = new Size(47, 12);
            label.TabIndex = 1;
            label.Text = StringTable.StringTable.GetStringByToken(37296);
            confirmButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            confirmButton.Location = new Point(271, 45);
            confirmButton.Name = StringTable.StringTable.GetStringByToken(1462);
            confirmButton.Size = new Size(60, 30);
            confirmButton.TabIndex = 2;
            confirmButton.Text = StringTable.StringTable.GetStringByToken(1480);
            confirmButton.UseVisualStyleBackColor = true;
            confirmButton.Click += new EventHandler(OnConfirmClick);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(343, 80);
            base.Controls.Add(comboBox);
            base.Controls.Add(confirmButton);
            base.Controls.Add(label);
            base.Name = StringTable.StringTable.GetStringByToken(37308);
            base.Text = StringTable.StringTable.GetStringByToken(37334);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
