/*
 * Shows a modal dialog listing the layer names from SkyGIS.o.d.layer.layerNames, with the caller's
 * names pre-checked. PickLayers builds the form, puts the title on the window, form and selector,
 * waits on ShowDialog, and returns the checked names when isOK is set; otherwise it returns null.
 */
using CoreUI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using SuperExcel;
using SkyGIS;

namespace LayerPicker
{
    public class LayerPickerForm : TitleCenForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button run;
        public LaySelsViewTitle LayerSelector;

        public LayerPickerForm(List<string> orgsnames)
        {
            InitializeComponent();
            
            LayerSelector.namesText = SkyGIS.o.d.layer.layerNames;
            LayerSelector.SelCheck(true, orgsnames.ToArray());
        }

        public static List<string> PickLayers(string title, List<string> orgsnames)
        {
            LayerPickerForm o = new LayerPickerForm(orgsnames);
            o.Text = title;
            o.Title = title;
            o.LayerSelector.Title = title;

            // ShowDialog blocks until the form closes, so isOK is read only after the user has
            // finished.
            o.ShowDialog();

            if (o.isOK)
                return o.LayerSelector.GetSelNamesText();
            return null;
        }

        private void run_Click(object sender, EventArgs e)
        {
            // isOK is set before Close so that PickLayers sees it once ShowDialog returns.
            isOK = true;
            this.Close();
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
            this.run = new System.Windows.Forms.Button();
            this.LayerSelector = new LaySelsViewTitle();
            this.SuspendLayout();
            // 
            // layselsView
            // 
            this.LayerSelector.Name = "layselsView";
            this.LayerSelector.Size = new System.Drawing.Size(471, 217);
            this.LayerSelector.TabIndex = 24;
            this.LayerSelector.Title = null;
            this.LayerSelector.Xnum = 5;
            this.LayerSelector.Location = new System.Drawing.Point(9, 67);
            this.LayerSelector.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            // 
            // run
            // 
            this.run.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.run.Location = new System.Drawing.Point(383, 297);
            this.run.Name = "run";
            this.run.Size = new System.Drawing.Size(97, 53);
            this.run.TabIndex = 29;
            this.run.Text = "确认";
            this.run.UseVisualStyleBackColor = true;
            this.run.Click += new System.EventHandler(this.run_Click);
            // 
            // TitleCenForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 362);
            this.Controls.Add(this.run);
            this.Controls.Add(this.LayerSelector);
            this.Name = "TitleCenForm";
            this.Text = "TitleCenForm";
            this.Controls.SetChildIndex(this.LayerSelector, 0);
            this.Controls.SetChildIndex(this.run, 0);
            this.ResumeLayout(false);

        }
    }
}
