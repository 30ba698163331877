/*
 * A WinForms dialog, built on TitleCenForm, where the user picks layers and options for a
 * layer-based run. The constructor fills the layer list and sets each control from values stored
 * in RalvoDor.AppHost.AppContext. btOkClick checks the input, writes every value back to
 * AppContext, calls 保存 and closes. btRunClick goes through the same path and then sets Confirmed.
 * Two buttons open fixed web pages, and one method opens a building manager dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;



using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

using RalvoDor;
using SuperExcel;
using CoreUI;
using TopologySettingsUI;

namespace App.LayerSettings
{
    partial class LayerSettingsForm:TitleCenForm
    {
        /// <summary>
        /// Set to false at the start of btOkClick and to true only by btRunClick, after btOkClick
        /// has returned.
        /// </summary>
        public bool Confirmed;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Panel panel1;
        private CoreUI.SkyPanel skyPanel1;
        private SuperExcel.LaySelsViewTitle layerview1;
        private TopologySettingsUI.TopologySettingsPanel tpConfigCtr1;
        private System.Windows.Forms.CheckBox ckOverlapCheck;
        private System.Windows.Forms.CheckBox ckSummaryTip;
        private System.Windows.Forms.CheckBox checkBox1;
        private CoreUI.Cons.baseCon.HelpButtion helpButtion1;
        private System.Windows.Forms.Button btRun;
        private System.Windows.Forms.Button btLink1;
        private System.Windows.Forms.Button btLink2;

        public LayerSettingsForm() {

            InitializeForm(this);

            InitializeComponent();

            //名单
            this.layerview1.namesText = RalvoDor.cad.图层.名称集 ;

            //选择图层
            this.layerview1.SelCheck( true, RalvoDor.AppHost.AppContext.layer_fw.ToArray() );

            //附加选项
            this.ckSummaryTip.Checked = !RalvoDor.AppHost.AppContext.fw1_不弹出汇总提示框;

            // Works with TryApplyConfig in btOkClick, which writes the panel's values back into
            // the same tp拓扑 object.
            this.tpConfigCtr1.LoadConfig(RalvoDor.AppHost.AppContext.tp拓扑);
            this.checkBox1.Checked = RalvoDor.AppHost.AppContext.fw重构为顺时针 ;

            //记忆
            this.ckOverlapCheck.Checked = !RalvoDor.AppHost.AppContext.fw1_禁用重叠检查;

        }

        void ShowBuildingManager(object a, EventArgs b)
        {

            new ParcelBuildingEditor.BuildingManagerForm().ShowDialog();

        }

        void btRunClick(object a, EventArgs b)
        {

            this.btOkClick(null, null);

            Confirmed = true;
        }

        void btOkClick(object a, EventArgs b)
        {

            Confirmed = false;

            //图层没选择
            if (this.layerview1.GetSelNamesText().Count == 0)
            {
                RalvoDor.UiHelper.qpk气泡框(this.layerview1, "请选择图层");
                return;
            }

            // If the panel cannot apply its values, nothing is saved and the dialog stays open.
            if (!this.tpConfigCtr1.TryApplyConfig(RalvoDor.AppHost.AppContext.tp拓扑))
            {
                return;
            }

            RalvoDor.AppHost.AppContext.layer_fw = this.layerview1.GetSelNamesText() ;
            RalvoDor.AppHost.AppContext.fw1_禁用重叠检查 = !ckOverlapCheck.Checked;

            RalvoDor.AppHost.AppContext.fw1_不弹出汇总提示框 = ! this.ckSummaryTip.Checked;

            RalvoDor.AppHost.AppContext.fw重构为顺时针 = this.checkBox1.Checked;

            // Runs only after every AppContext field above has been set.
            RalvoDor.AppHost.AppContext.保存();

            isOK = true ;

            this.Close();

        }


        void FormLoad(object a, EventArgs b)
        {

        }


        void btLink1Click(object a, EventArgs b)
        {

            CoreSYS.OSEnvironment.OpenUrl("http://www.vendor.example/交易 买卖/107.html");


        }


        void btLink2Click(object a, EventArgs b)
        {

            CoreSYS.OSEnvironment.OpenUrl("http://www.vendor.example/交易 买卖/136.html");


        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The overlap and clockwise checkboxes and the help button start hidden, but btOkClick
        /// still reads and saves their values.
        /// </summary>
        private void InitializeComponent()
        {
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.btOk = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.skyPanel1 = new CoreUI.SkyPanel();
            this.layerview1 = new SuperExcel.LaySelsViewTitle();
            this.tpConfigCtr1 = new TopologySettingsUI.TopologySettingsPanel();
            this.ckOverlapCheck = new System.Windows.Forms.CheckBox();
            this.ckSummaryTip = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.helpButtion1 = new CoreUI.Cons.baseCon.HelpButtion();
            this.btRun = new System.Windows.Forms.Button();
            this.btLink1 = new System.Windows.Forms.Button();
            this.btLink2 = new System.Windows.Forms.Button();
            this.skyPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // richTextBox1
            // 
            this.richTextBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.richTextBox1.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox1.ForeColor = System.Drawing.Color.Green;
            this.richTextBox1.Location = new System.Drawing.Point(25, 6);
            this.richTextBox1.Name = StringTable.StringTable.GetStringByToken(800);
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.richTextBox1.Size = new System.Drawing.Size(556, 64);
            this.richTextBox1.TabIndex = 27;
            this.richTextBox1.Text = StringTable.StringTable.GetStringByToken(8830);
            // 
            // btOk
            // 
            this.btOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btOk.Location = new System.Drawing.Point(482, 548);
            this.btOk.Name = StringTable.StringTable.GetStringByToken(1462);
            this.btOk.Size = new System.Drawing.Size(83, 43);
            this.btOk.TabIndex = 15;
            this.btOk.Text = StringTable.StringTable.GetStringByToken(9116);
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOkClick);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.DodgerBlue;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 56);
            this.panel1.Name = StringTable.StringTable.GetStringByToken(9128);
            this.panel1.Size = new System.Drawing.Size(655, 56);
            this.panel1.TabIndex = 16;
            // 
            // skyPanel1
            // 
            this.skyPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.skyPanel1.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.skyPanel1.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.skyPanel1.Controls.Add(this.richTextBox1);
            this.skyPanel1.Location = new System.Drawing.Point(-16, 55);
            this.skyPanel1.Name = StringTable.StringTable.GetStringByToken(778);
            this.skyPanel1.Size = new System.Drawing.Size(599, 77);
            this.skyPanel1.TabIndex = 17;
            // 
            // layerview1
            // 
            this.layerview1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.layerview1.Location = new System.Drawing.Point(9, 138);
            this.layerview1.Name = StringTable.StringTable.GetStringByToken(9144);
            this.layerview1.Size = new System.Drawing.Size(554, 282);
            this.layerview1.TabIndex = 0;
            this.layerview1.Title = StringTable.StringTable.GetStringByToken(9260);
            this.layerview1.Xnum = 5;
            // 
            // tpConfigCtr1
            // 
            this.tpConfigCtr1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tpConfigCtr1.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.tpConfigCtr1.Location = new System.Drawing.Point(9, 426);
            this.tpConfigCtr1.Name = StringTable.StringTable.GetStringByToken(9286);
            this.tpConfigCtr1.Size = new System.Drawing.Size(554, 106);
            this.tpConfigCtr1.TabIndex = 20;
            // 
            // ckOverlapCheck
            // 
            this.ckOverlapCheck.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.ckOverlapCheck.AutoSize = true;
            this.ckOverlapCheck.Location = new System.Drawing.Point(232, 535);
            this.ckOverlapCheck.Name = StringTable.StringTable.GetStringByToken(1414);
            this.ckOverlapCheck.Size = new System.Drawing.Size(96, 16);
            this.ckOverlapCheck.TabIndex = 21;
            this.ckOverlapCheck.Text = StringTable.StringTable.GetStringByToken(9316);
            this.ckOverlapCheck.UseVisualStyleBackColor = true;
            this.ckOverlapCheck.Visible = false;
            // 
            // ckSummaryTip
            // 
            this.ckSummaryTip.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.ckSummaryTip.AutoSize = true;
            this.ckSummaryTip.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.ckSummaryTip.Location = new System.Drawing.Point(9, 557);
            this.ckSummaryTip.Name = StringTable.StringTable.GetStringByToken(7152);
            this.ckSummaryTip.Size = new System.Drawing.Size(108, 16);
            this.ckSummaryTip.TabIndex = 22;
            this.ckSummaryTip.Text = StringTable.StringTable.GetStringByToken(9332);
            this.ckSummaryTip.UseVisualStyleBackColor = true;
            // 
            // checkBox1
            // 
            this.checkBox1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(230, 561);
            this.checkBox1.Name = StringTable.StringTable.GetStringByToken(8512);
            this.checkBox1.Size = new System.Drawing.Size(84, 16);
            this.checkBox1.TabIndex = 23;
            this.checkBox1.Text = StringTable.StringTable.GetStringByToken(9350);
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.Visible = false;
            // 
            // helpButtion1
            // 
            this.helpButtion1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.helpButtion1.HelpCon = this.checkBox1;
            this.helpButtion1.HelpText = StringTable.StringTable.GetStringByToken(9364);
            this.helpButtion1.Location = new System.Drawing.Point(314, 557);
            this.helpButtion1.Name = StringTable.StringTable.GetStringByToken(8444);
            this.helpButtion1.Size = new System.Drawing.Size(24, 24);
            this.helpButtion1.TabIndex = 24;
            this.helpButtion1.Text = StringTable.StringTable.GetStringByToken(8444);
            this.helpButtion1.Visible = false;
            // 
            // btRun
            // 
            this.btRun.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btRun.Location = new System.Drawing.Point(383, 548);
            this.btRun.Name = StringTable.StringTable.GetStringByToken(384);
            this.btRun.Size = new System.Drawing.Size(93, 43);
            this.btRun.TabIndex = 25;
            this.btRun.Text = StringTable.StringTable.GetStringByToken(9396);
            this.btRun.UseVisualStyleBackColor = true;
            this.btRun.Click += new System.EventHandler(this.btRunClick);
            // 
            // btLink1
            // 
            this.btLink1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btLink1.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.btLink1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btLink1.ForeColor = System.Drawing.Color.FromArgb(192, 64, 0);
            this.btLink1.Location = new System.Drawing.Point(180, 544);
            this.btLink1.Name = StringTable.StringTable.GetStringByToken(9412);
            this.btLink1.Size = new System.Drawing.Size(195, 24);
            this.btLink1.TabIndex = 49;
            this.btLink1.Text = StringTable.StringTable.GetStringByToken(9432);
            this.btLink1.UseVisualStyleBackColor = false;
            this.btLink1.Click += new System.EventHandler(this.btLink1Click);
            // 
            // btLink2
            // 
            this.btLink2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btLink2.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.btLink2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btLink2.ForeColor = System.Drawing.Color.FromArgb(192, 64, 0);
            this.btLink2.Location = new System.Drawing.Point(180, 567);
            this.btLink2.Name = StringTable.StringTable.GetStringByToken(358);
            this.btLink2.Size = new System.Drawing.Size(195, 24);
            this.btLink2.TabIndex = 50;
            this.btLink2.Text = StringTable.StringTable.GetStringByToken(9464);
            this.btLink2.UseVisualStyleBackColor = false;
            this.btLink2.Click += new System.EventHandler(this.btLink2Click);
            // 
            // LayerSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.ClientSize = new System.Drawing.Size(575, 601);
            this.Controls.Add(this.btLink2);
            this.Controls.Add(this.btLink1);
            this.Controls.Add(this.btRun);
            this.Controls.Add(this.helpButtion1);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.layerview1);
            this.Controls.Add(this.ckSummaryTip);
            this.Controls.Add(this.ckOverlapCheck);
            this.Controls.Add(this.tpConfigCtr1);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.skyPanel1);
            this.Name = StringTable.StringTable.GetStringByToken(9494);
            this.Text = StringTable.StringTable.GetStringByToken(9512);
            this.Title = StringTable.StringTable.GetStringByToken(9512);
            this.Load += new System.EventHandler(this.FormLoad);
            this.Controls.SetChildIndex(this.skyPanel1, 0);
            this.Controls.SetChildIndex(this.btOk, 0);
            this.Controls.SetChildIndex(this.tpConfigCtr1, 0);
            this.Controls.SetChildIndex(this.ckOverlapCheck, 0);
            this.Controls.SetChildIndex(this.ckSummaryTip, 0);
            this.Controls.SetChildIndex(this.layerview1, 0);
            this.Controls.SetChildIndex(this.checkBox1, 0);
            this.Controls.SetChildIndex(this.helpButtion1, 0);
            this.Controls.SetChildIndex(this.btRun, 0);
            this.Controls.SetChildIndex(this.btLink1, 0);
            this.Controls.SetChildIndex(this.btLink2, 0);
            this.skyPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }//ecls
}//ens
