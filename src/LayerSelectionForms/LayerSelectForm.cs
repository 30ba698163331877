/*
 * Shows a window where the user picks which drawing layers to summarize and whether a completion
 * box should pop up, then writes both choices into RalvoDor.AppHost.AppContext and saves it. The
 * constructor builds the controls in initUI and then fills them from AppContext: the checkbox from
 * the inverted fw1_不弹出汇总提示框 flag, and the list from the drawing's layer names with the stored
 * layer_fw entries checked. CloseButton_Click validates the selection, stores it and closes the
 * form. LoadDefaultButton_Click reuses that same path and records its outcome in isLoadDefault,
 * which callers can read along with isOK after the form closes.
 */
using CoreUI;
using SuperExcel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace LayerSelectionForms
{
    //汇总图层窗口
    internal partial class LayerSelectForm : TitleCenForm
    {

        /// <summary>
        /// Assigned only in LoadDefaultButton_Click, so it stays false when the form is closed any
        /// other way.
        /// </summary>
        public bool isLoadDefault;
        public LayerSelectForm()
        {
            InitializeForm(this);

            // The designer part only declares the controls, which stay null until initUI creates
            // them, so the three settings lines below must run after this call.
            initUI();
            // The checkbox means "show", while the stored flag means "don't show", so the value is
            // inverted. A stored true leaves the box unchecked.
            showDoneCheckBox.Checked = !RalvoDor.AppHost.AppContext.fw1_不弹出汇总提示框;
            // The layer names are assigned first, so the following SelCheck call marks the saved
            // layer_fw entries in the list that was just loaded.
            layerSelsView.namesText = RalvoDor.cad.图层.名称集;

            layerSelsView.SelCheck(true, RalvoDor.AppHost.AppContext.layer_fw.ToArray());
        }


        /// <summary>
        /// ShowDialog is modal, so this handler does not return until the building manager window
        /// is closed.
        /// </summary>
        private void OpenBuildingManager(object a, EventArgs b)
        {
            new ParcelBuildingEditor.BuildingManagerForm().ShowDialog();
        }

        //初始化界面
        private void initUI()
        {

            // Layout is suspended on the two panels and the form below, so the many property
            // assignments cause only one layout pass, at the end of this method.
            tipTextBox = new RichTextBox();
            closeButton = new Button();
            headerPanel = new Panel();
            tipPanel = new SkyPanel();
            layerTitlePanel = new SkyTitlePanel();
            layerSelsView = new LaySelsView();
            showDoneCheckBox = new CheckBox();
            loadDefaultButton = new Button();
            tipPanel.SuspendLayout();
            layerTitlePanel.SuspendLayout();
            this.SuspendLayout();
            //
            //tipTextBox
            //
            tipTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tipTextBox.BackColor = Color.FromArgb(192, 255, 192);
            tipTextBox.BorderStyle = BorderStyle.None;
            tipTextBox.ForeColor = Color.Green;
            tipTextBox.Location = new System.Drawing.Point(25, 6);
            tipTextBox.Name = "AUeiIpPt0r";
            tipTextBox.ReadOnly = true;
            tipTextBox.ScrollBars = RichTextBoxScrollBars.None;
            tipTextBox.Size = new System.Drawing.Size(550, 226);
            tipTextBox.TabIndex = 27;
            // 
            //closeButton
            // 
            closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            closeButton.Location = new Point(476, 536);
            closeButton.Name = "hG1iRf28ZC";
            closeButton.Size = new Size(83, 43);
            closeButton.TabIndex = 15;
            closeButton.Text = "关闭";
            closeButton.UseVisualStyleBackColor = true;
            closeButton.Click += new EventHandler(CloseButton_Click);
            //
            //headerPanel
            //
            headerPanel.BackColor = Color.DodgerBlue;
            headerPanel.Dock = DockStyle.Top;
            headerPanel.Location = new Point(0, 56);
            headerPanel.Name = "aTgi9pA3My";
            headerPanel.Size = new Size(655, 56);
            headerPanel.TabIndex = 16;
            //
            //tipPanel
            //
            tipPanel.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            tipPanel.BackColor = Color.FromArgb(192, 255, 192);
            tipPanel.ColorBK = Color.FromArgb(180, 180, 180);
            // The text box is a child of tipPanel, so its location (25, 6) is measured from the
            // panel's corner and not from the form's.
            tipPanel.Controls.Add(tipTextBox);
            tipPanel.Location = new Point(-16, 55);
            tipPanel.Name = "J5lirbH1AC";
            tipPanel.Size = new Size(593, 239);
            tipPanel.TabIndex = 17;
            //
            //layerTitlePanel
            //
            layerTitlePanel.aliType = AliType.Right;
            layerTitlePanel.AllCon = layerSelsView;
            layerTitlePanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            layerTitlePanel.BodyNoBackColor = false;
            layerTitlePanel.Controls.Add(layerSelsView);
            layerTitlePanel.direction = Direction.Bottom;
            layerTitlePanel.Location = new Point(10, 308);
            layerTitlePanel.Name = "PgZicLlqIu";
            layerTitlePanel.Size = new Size(548, 211);
            layerTitlePanel.TabIndex = 0;
            layerTitlePanel.TitleHeight = 32;
            layerTitlePanel.TitleText = "请选择要汇总的图层";
            layerTitlePanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
            layerTitlePanel.字体颜色 = Color.FromArgb(0, 0, 0);
            layerTitlePanel.是否自动颜色 = false;
            layerTitlePanel.标题填充颜色 = Color.FromArgb(240, 240, 240);
            layerTitlePanel.边框颜色 = Color.FromArgb(180, 180, 180);
            //
            //layerSelsView
            //
            layerSelsView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // The y offset of 33 puts the list one pixel below the 32-pixel TitleHeight of
            // layerTitlePanel. Its width of 546 inside the 548-pixel panel leaves a 1-pixel margin
            // on each side.
            layerSelsView.Location = new Point(1, 33);
            layerSelsView.Name = "Fm1iNF6Lk4";
            layerSelsView.Size = new Size(546, 177);
            layerSelsView.TabIndex = 0;
            layerSelsView.Xnum = 5;
            //
            //showDoneCheckBox
            //
            showDoneCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            showDoneCheckBox.AutoSize = true;
            showDoneCheckBox.ForeColor = Color.FromArgb(64, 64, 64);
            showDoneCheckBox.Location = new Point(13, 546);
            showDoneCheckBox.Name = "wlQi8Ji28w";
            showDoneCheckBox.Size = new Size(108, 16);
            showDoneCheckBox.TabIndex = 28;
            showDoneCheckBox.Text = "弹出汇总完成框";
            showDoneCheckBox.UseVisualStyleBackColor = true;
            //
            //loadDefaultButton
            //
            loadDefaultButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            loadDefaultButton.Location = new Point(377, 536);
            loadDefaultButton.Name = "i6liPssxyu";
            loadDefaultButton.Size = new Size(93, 43);
            loadDefaultButton.TabIndex = 29;
            loadDefaultButton.Text = "加载默认配置";
            loadDefaultButton.UseVisualStyleBackColor = true;
            loadDefaultButton.Click += new EventHandler(LoadDefaultButton_Click);
            //
            //LayerSelectForm
            //
            base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(250, 250, 250);
            base.ClientSize = new System.Drawing.Size(569, 589);
            this.Controls.Add(loadDefaultButton);
            this.Controls.Add(showDoneCheckBox);
            this.Controls.Add(closeButton);
            this.Controls.Add(tipPanel);
            this.Controls.Add(layerTitlePanel);
            this.Name = "jnSmCNlBEThAGBrldx";
            this.Text = "前端图层统一汇总";
            base.Title = "前端图层统一汇总";
            // Each SetChildIndex(…, 0) call moves a control to the top of the z-order. These five
            // end up above any controls the base form already holds, with loadDefaultButton
            // topmost because it is moved last.
            base.Controls.SetChildIndex(layerTitlePanel, 0);
            base.Controls.SetChildIndex(tipPanel, 0);
            base.Controls.SetChildIndex(closeButton, 0);
            base.Controls.SetChildIndex(showDoneCheckBox, 0);
            base.Controls.SetChildIndex(loadDefaultButton, 0);
            // ResumeLayout(false) skips an immediate layout for each container, and the single
            // PerformLayout call below then lays out everything once.
            tipPanel.ResumeLayout(false);
            layerTitlePanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// 确认按钮响应函数
        /// </summary>
        void CloseButton_Click(object a,EventArgs b)
        {
            // An empty selection is rejected with a bubble tip, and the form stays open. Nothing
            // is saved and isOK is left unchanged.
            if (layerSelsView.GetSelNamesText().Count == 0)
            {
                RalvoDor.UiHelper.qpk气泡框(layerSelsView, "请选择至少一项！");
                return;
            }

            // This is the reverse of the constructor's inversion: a checked box saves false,
            // meaning the completion box will pop up.
            RalvoDor.AppHost.AppContext.fw1_不弹出汇总提示框 = !showDoneCheckBox.Checked;
            RalvoDor.AppHost.AppContext.layer_fw = layerSelsView.GetSelNamesText();
            // Saving happens only after both fields are assigned, so the flag and the layer list
            // are stored together.
            RalvoDor.AppHost.AppContext.保存();

            // isOK is set only on this successful path, just before closing, and it is what
            // callers read afterwards.
            isOK = true;
            Close();
        }

        //加载默认配置响应函数
        void LoadDefaultButton_Click(object a,EventArgs b)
        {
            // The handler ignores its sender and arguments, so passing nulls is enough to run the
            // same validate, save and close logic.
            CloseButton_Click(null, null);

            // When no layer was selected, the close handler returns before setting isOK, so
            // isLoadDefault takes whatever value isOK already had.
            isLoadDefault = isOK;
        }
    }
}
