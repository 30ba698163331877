/*
 * Lets the user check two sets of layer names from the drawing's layer list, a range set in the
 * upper list and a layer set in the lower list, and stores them with a summary-popup preference in
 * the shared application context. On load, both lists are filled from the same layer name
 * collection and pre-checked from the saved selections. On submit, the two selections are checked
 * for emptiness and overlap before being written back and saved. The OK button runs the submit
 * path, then copies the result flag into IsConfirmed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CoreUI;
using Autodesk.AutoCAD.DatabaseServices;

namespace LayerSelection4
{
    internal class LayerSelectForm : TitleCenForm
    {
        /// <summary>
        /// Set only in OkButton_Click, from isOK, after the submit logic has run; clicking
        /// submitButton alone does not update it.
        /// </summary>
        public bool IsConfirmed;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RichTextBox noteTextBox;
        private System.Windows.Forms.Button submitButton;
        private System.Windows.Forms.Panel headerPanel;
        private CoreUI.SkyPanel notePanel;
        private System.Windows.Forms.CheckBox showSummaryCheckBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.TableLayoutPanel listsTable;
        private SuperExcel.LaySelsViewTitle rangeLayersView;
        private SuperExcel.LaySelsViewTitle layersView;
        private System.Windows.Forms.Button conflictButton;

        public LayerSelectForm()
        {
            InitializeComponent();
            Load += LayerSelectForm_Load;
        }

        private void ShowBuildingManager(object sender, System.EventArgs e)
        {
            ParcelBuildingEditor.BuildingManagerForm new_画图层说明 = new ParcelBuildingEditor.BuildingManagerForm(); new_画图层说明.ShowDialog();
        }

        private void SubmitButton_Click(object sender, System.EventArgs e)
        {
            List<string> src_图层名称 = null;
            List<string> src_fw = null;
            string txt = null;
            // Both lists need at least one checked name. The range list is tested first, so when
            // both are empty only its bubble tip appears.
            if (rangeLayersView.GetSelNamesText().Count == 0)
            {
                RalvoDor.UiHelper.qpk气泡框(rangeLayersView, "请选择～");
                return;
            }
            if (layersView.GetSelNamesText().Count == 0)
            {
                RalvoDor.UiHelper.qpk气泡框(layersView, "请选择～");
                return;
            }
            src_图层名称 = layersView.GetSelNamesText();
            src_fw = rangeLayersView.GetSelNamesText();
            List<string> src_check_s = new List<string>();
            // Collects names checked in both lists: layers {A,B} with range {B,C} gives {B}, which
            // is shown next to the button and stops the save.
            foreach (var s in src_图层名称)
            {
                if (src_fw.Where(t => t == s).Count() > 0)
                {
                    src_check_s.Add(s);
                }
            }
            if (src_check_s.Count > 0)
            {
                txt = "包含图层：" + CoreSYS.ListHelper.ListToText<string>(src_check_s, " ", "", new int[0]);
                CoreSYS.Steep.SteepShowhd(submitButton, txt);
                return;
            }
            // The context fields are assigned before 保存 persists them, and isOK is set only after
            // the save, so Close follows a finished save.
            RalvoDor.AppHost.AppContext.layer_qs = src_图层名称;
            RalvoDor.AppHost.AppContext.layer_fw = src_fw;
            // The checkbox is stored inverted: checked means the summary popup is shown. Load
            // applies the same inversion.
            RalvoDor.AppHost.AppContext.fw1_不弹出汇总提示框 = !showSummaryCheckBox.Checked;
            RalvoDor.AppHost.AppContext.保存();
            isOK = true;
            this.Close();
        }

        private void OkButton_Click(object sender, System.EventArgs e)
        {
            // Null sender and arguments are fine because SubmitButton_Click reads neither.
            SubmitButton_Click(null, null);
            // If validation fails, the form stays open and isOK keeps its earlier value.
            IsConfirmed = isOK;
        }

        private void ConflictButton_Click(object sender, System.EventArgs e)
        {
            BuildingTree2.BuildingTreeForm new_冲突处理 = new BuildingTree2.BuildingTreeForm(); new_冲突处理.ShowDialog(this);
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
            this.noteTextBox = new System.Windows.Forms.RichTextBox();
            this.submitButton = new System.Windows.Forms.Button();
            this.headerPanel = new System.Windows.Forms.Panel();
            this.notePanel = new CoreUI.SkyPanel();
            this.conflictButton = new System.Windows.Forms.Button();
            this.showSummaryCheckBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.listsTable = new System.Windows.Forms.TableLayoutPanel();
            this.layersView = new SuperExcel.LaySelsViewTitle();
            this.rangeLayersView = new SuperExcel.LaySelsViewTitle();
            this.notePanel.SuspendLayout();
            this.listsTable.SuspendLayout();
            base.SuspendLayout();
            this.noteTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.noteTextBox.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.noteTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.noteTextBox.ForeColor = System.Drawing.Color.Green;
            this.noteTextBox.Location = new System.Drawing.Point(15, 6);
            this.noteTextBox.Name = StringTable.StringTable.GetStringByToken(800);
            this.noteTextBox.ReadOnly = true;
            this.noteTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.noteTextBox.Size = new System.Drawing.Size(567, 155);
            this.noteTextBox.TabIndex = 27;
            this.submitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.submitButton.Location = new System.Drawing.Point(499, 598);
            this.submitButton.Name = StringTable.StringTable.GetStringByToken(1462);
            this.submitButton.Size = new System.Drawing.Size(83, 43);
            this.submitButton.TabIndex = 15;
            this.submitButton.Text = "多图须知～";
            this.submitButton.UseVisualStyleBackColor = true;
            this.submitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            this.headerPanel.BackColor = System.Drawing.Color.DodgerBlue;
            this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPanel.Location = new System.Drawing.Point(0, 56);
            this.headerPanel.Name = StringTable.StringTable.GetStringByToken(9128);
            this.headerPanel.Size = new System.Drawing.Size(655, 56);
            this.headerPanel.TabIndex = 16;
            this.notePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.notePanel.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.notePanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.notePanel.Controls.Add(this.conflictButton);
            this.notePanel.Controls.Add(this.noteTextBox);
            this.notePanel.Location = new System.Drawing.Point(0, 55);
            this.notePanel.Name = StringTable.StringTable.GetStringByToken(778);
            this.notePanel.Size = new System.Drawing.Size(592, 168);
            this.notePanel.TabIndex = 17;
            this.conflictButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.conflictButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.conflictButton.ForeColor = System.Drawing.Color.FromArgb(0, 64, 0);
            this.conflictButton.Location = new System.Drawing.Point(338, 114);
            this.conflictButton.Name = StringTable.StringTable.GetStringByToken(358);
            this.conflictButton.Size = new System.Drawing.Size(126, 27);
            this.conflictButton.TabIndex = 28;
            this.conflictButton.Text = "多图锁定冲突处理";
            this.conflictButton.UseVisualStyleBackColor = true;
            this.conflictButton.Click += new System.EventHandler(this.ConflictButton_Click);
            this.showSummaryCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.showSummaryCheckBox.AutoSize = true;
            this.showSummaryCheckBox.Location = new System.Drawing.Point(15, 612);
            this.showSummaryCheckBox.Name = StringTable.StringTable.GetStringByToken(7152);
            this.showSummaryCheckBox.Size = new System.Drawing.Size(108, 16);
            this.showSummaryCheckBox.TabIndex = 29;
            this.showSummaryCheckBox.Text = "多图不弹出汇总框";
            this.showSummaryCheckBox.UseVisualStyleBackColor = true;
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(400, 598);
            this.okButton.Name = StringTable.StringTable.GetStringByToken(384);
            this.okButton.Size = new System.Drawing.Size(93, 43);
            this.okButton.TabIndex = 30;
            this.okButton.Text = StringTable.StringTable.GetStringByToken(9690);
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OkButton_Click);
            this.listsTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listsTable.ColumnCount = 1;
            this.listsTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.listsTable.Controls.Add(this.layersView, 0, 1);
            this.listsTable.Controls.Add(this.rangeLayersView, 0, 0);
            this.listsTable.Location = new System.Drawing.Point(12, 239);
            this.listsTable.Name = StringTable.StringTable.GetStringByToken(5566);
            this.listsTable.RowCount = 2;
            this.listsTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50f));
            this.listsTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50f));
            this.listsTable.Size = new System.Drawing.Size(568, 353);
            this.listsTable.TabIndex = 31;
            this.layersView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layersView.Location = new System.Drawing.Point(3, 179);
            this.layersView.Name = StringTable.StringTable.GetStringByToken(9706);
            this.layersView.Size = new System.Drawing.Size(562, 171);
            this.layersView.TabIndex = 32;
            this.layersView.Title = "已选图层：";
            this.layersView.Xnum = 5;
            this.rangeLayersView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rangeLayersView.Location = new System.Drawing.Point(3, 3);
            this.rangeLayersView.Name = StringTable.StringTable.GetStringByToken(9880);
            this.rangeLayersView.Size = new System.Drawing.Size(562, 170);
            this.rangeLayersView.TabIndex = 32;
            this.rangeLayersView.Title = "已选反显：";
            this.rangeLayersView.Xnum = 5;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.ClientSize = new System.Drawing.Size(592, 651);
            this.Controls.Add(this.listsTable);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.showSummaryCheckBox);
            this.Controls.Add(this.submitButton);
            this.Controls.Add(this.notePanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            base.Name = StringTable.StringTable.GetStringByToken(10026);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "多图整理";
            base.Title = "多图整理";
            this.Controls.SetChildIndex(this.notePanel, 0);
            base.Controls.SetChildIndex(this.submitButton, 0);
            base.Controls.SetChildIndex(this.showSummaryCheckBox, 0);
            base.Controls.SetChildIndex(this.okButton, 0);
            this.Controls.SetChildIndex(this.listsTable, 0);
            this.notePanel.ResumeLayout(false);
            this.listsTable.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void LayerSelectForm_Load(object sender, System.EventArgs e)
        {
            // layer_qs and layer_fw are read with ToArray, so both must be non-null before the
            // form loads.
            layersView.namesText = RalvoDor.cad.图层.名称集;
            layersView.SelCheck(true, RalvoDor.AppHost.AppContext.layer_qs.ToArray());
            rangeLayersView.namesText = RalvoDor.cad.图层.名称集;
            rangeLayersView.SelCheck(true, RalvoDor.AppHost.AppContext.layer_fw.ToArray());
            showSummaryCheckBox.Checked = !RalvoDor.AppHost.AppContext.fw1_不弹出汇总提示框;
        }
    }
}
