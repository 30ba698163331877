using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace App.Export {
    internal partial class ExportForm : CoreUI.TitleCenForm {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildLayout() {
            mainPanel = new CoreUI.SkyPanel();
            CancelButton = new System.Windows.Forms.Button();
            GroupTextBox = new System.Windows.Forms.TextBox();
            infoBox = new System.Windows.Forms.RichTextBox();
            ExportButton = new System.Windows.Forms.Button();
            statusLabel = new CoreUI.ProgressBarControl();
            progressBar = new CoreUI.ProgressBarControl();
            TitlePanel = new CoreUI.SkyTitlePanel();
            PerClanCheckBox = new System.Windows.Forms.CheckBox();
            PerVillageCheckBox = new System.Windows.Forms.CheckBox();
            ShowConfigCheckBox = new System.Windows.Forms.CheckBox();
            OutputDialog = new CoreUI.Cons.baseCon.SkyFileDialog();
            noteLabel = new System.Windows.Forms.Label();
            nameTextBox = new System.Windows.Forms.TextBox();
            infoLabel = new System.Windows.Forms.Label();
            browseButton = new System.Windows.Forms.Button();
            mainPanel.SuspendLayout();
            TitlePanel.SuspendLayout();
            base.SuspendLayout();
            mainPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            SetControlBackColor(mainPanel, System.Drawing.Color.FromArgb(192, 255, 192));
            SetPanelBackColor(mainPanel, System.Drawing.Color.FromArgb(180, 180, 180));
            ((System.Windows.Forms.Control.ControlCollection)GetControlControls(mainPanel)).Add(CancelButton);
            mainPanel.Controls.Add(GroupTextBox);
            AddControl(mainPanel.Controls, infoBox);
            SetControlLocation(mainPanel, new System.Drawing.Point(0, 55));
            SetControlName(mainPanel, "skyPanel1");
            SetControlSize(mainPanel, new System.Drawing.Size(811, 277));
            mainPanel.TabIndex = 20;
            CancelButton.BackColor = GetWhiteColor();
            CancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            CancelButton.Location = new System.Drawing.Point(568, 191);
            SetControlName(CancelButton, "button2");
            SetControlSize(CancelButton, new System.Drawing.Size(28, 21));
            CancelButton.TabIndex = 43;
            SetControlText(CancelButton, "确定");
            SetUseVisualStyleBackColor(CancelButton, false);
            CancelButton.Click += new System.EventHandler(OnHelpButtonClick);
            GroupTextBox.BackColor = GetWhiteColor();
            GroupTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            SetControlForeColor(GroupTextBox, System.Drawing.Color.Blue);
            GroupTextBox.Location = new System.Drawing.Point(372, 191);
            GroupTextBox.Name = "textBox2";
            SetControlSize(GroupTextBox, new System.Drawing.Size(197, 21));
            GroupTextBox.TabIndex = 28;
            GroupTextBox.Text = "100";
            SetControlAnchor(infoBox, System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            infoBox.BackColor = MakeColorFromArgb(192, 255, 192);
            infoBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            infoBox.Font = new System.Drawing.Font("Arial Narrow", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)134);
            infoBox.ForeColor = System.Drawing.Color.Green;
            SetControlLocation(infoBox, new System.Drawing.Point(12, 6));
            infoBox.Name = "richTextBox1";
            infoBox.ReadOnly = true;
            infoBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            infoBox.Size = new System.Drawing.Size(789, 264);
            infoBox.TabIndex = 27;
            SetControlAnchor(ExportButton, System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            ExportButton.Location = new System.Drawing.Point(724, 498);
            SetControlName(ExportButton, "button3");
            ExportButton.Size = new System.Drawing.Size(77, 53);
            ExportButton.TabIndex = 21;
            SetControlText(ExportButton, "退出");
            ExportButton.UseVisualStyleBackColor = true;
            ExportButton.Click += new System.EventHandler(OnExportClick);
            statusLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            statusLabel.Location = new System.Drawing.Point(12, 524);
            SetControlName(statusLabel, "resetStateText");
            SetControlSize(statusLabel, new System.Drawing.Size(706, 27));
            statusLabel.TabIndex = 22;
            statusLabel.TextColor = System.Drawing.Color.FromArgb(0, 0, 0);
            statusLabel.TextFont = new System.Drawing.Font("resetStateText", 9f);
            progressBar.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            progressBar.Location = new System.Drawing.Point(12, 498);
            SetControlName(progressBar, "jinduCon1");
            progressBar.Size = new System.Drawing.Size(706, 27);
            progressBar.TabIndex = 23;
            SetTextColor(progressBar, System.Drawing.Color.FromArgb(0, 0, 0));
            SetTextFont(progressBar, new System.Drawing.Font("resetStateText", 9f));
            TitlePanel.aliType = CoreUI.AliType.Center;
            SetPanelContent(TitlePanel, null);
            TitlePanel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            TitlePanel.BodyNoBackColor = false;
            AddControl(GetControlControls(TitlePanel), PerClanCheckBox);
            TitlePanel.Controls.Add(PerVillageCheckBox);
            TitlePanel.Controls.Add(ShowConfigCheckBox);
            TitlePanel.Controls.Add(OutputDialog);
            AddControl(GetControlControls(TitlePanel), noteLabel);
            TitlePanel.Controls.Add(nameTextBox);
            AddControl(GetControlControls(TitlePanel), infoLabel);
            ((System.Windows.Forms.Control.ControlCollection)GetControlControls(TitlePanel)).Add(browseButton);
            TitlePanel.direction = CoreUI.Direction.Horizontal;
            SetControlLocation(TitlePanel, new System.Drawing.Point(12, 341));
            TitlePanel.Name = "skyTitlePanel1";
            SetControlSize(TitlePanel, new System.Drawing.Size(789, 146));
            TitlePanel.TabIndex = 25;
            TitlePanel.TitleHeight = 25;
            TitlePanel.TitleText = "gridPanel";
            TitlePanel.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
            TitlePanel.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
            TitlePanel.是否自动颜色 = false;
            TitlePanel.标题填充颜色 = MakeColorFromArgb(230, 230, 230);
            TitlePanel.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
            PerClanCheckBox.AutoSize = true;
            SetControlForeColor(PerClanCheckBox, System.Drawing.Color.Maroon);
            PerClanCheckBox.Location = new System.Drawing.Point(305, 98);
            PerClanCheckBox.Name = StringTable.StringTable.GetStringByToken(8512);
            PerClanCheckBox.Size = new System.Drawing.Size(216, 16);
            SetControlTabIndex(PerClanCheckBox, 32);
            PerClanCheckBox.Text = "模型坐标";
            PerClanCheckBox.UseVisualStyleBackColor = true;
            SetControlAutoSize(PerVillageCheckBox, true);
            PerVillageCheckBox.ForeColor = System.Drawing.Color.Maroon;
            SetControlLocation(PerVillageCheckBox, new System.Drawing.Point(69, 98));
            SetControlName(PerVillageCheckBox, "checkBox1");
            SetControlSize(PerVillageCheckBox, new System.Drawing.Size(228, 16));
            PerVillageCheckBox.TabIndex = 31;
            SetControlText(PerVillageCheckBox, "锁定方向到图纸");
            SetUseVisualStyleBackColor(PerVillageCheckBox, true);
            ShowConfigCheckBox.AutoSize = true;
            ShowConfigCheckBox.ForeColor = System.Drawing.Color.DimGray;
            SetControlLocation(ShowConfigCheckBox, new System.Drawing.Point(69, 123));
            ShowConfigCheckBox.Name = "checkBox3";
            ShowConfigCheckBox.Size = new System.Drawing.Size(240, 16);
            SetControlTabIndex(ShowConfigCheckBox, 30);
            SetControlText(ShowConfigCheckBox, "锁定插入方向到图纸坐标系下");
            ShowConfigCheckBox.UseVisualStyleBackColor = true;
            OutputDialog.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            SetDefaultName(OutputDialog, null);
            OutputDialog.KZMALL = null;
            OutputDialog.Location = new System.Drawing.Point(68, 61);
            OutputDialog.Name = "skyBieHao1";
            OutputDialog.otype = CoreUI.Cons.baseCon.OpenFileType.SaveFile;
            SetControlSize(OutputDialog, new System.Drawing.Size(709, 30));
            SetControlTabIndex(OutputDialog, 29);
            OutputDialog.Title = "请选择dwg样板文件";
            SetControlAutoSize(noteLabel, true);
            SetControlLocation(noteLabel, new System.Drawing.Point(4, 68));
            noteLabel.Name = "label3";
            noteLabel.Size = new System.Drawing.Size(59, 12);
            noteLabel.TabIndex = 28;
            noteLabel.Text = "模型坐标：";
            nameTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            nameTextBox.Location = new System.Drawing.Point(69, 34);
            nameTextBox.Name = "textBox1";
            SetTextBoxReadOnly(nameTextBox, true);
            nameTextBox.Size = new System.Drawing.Size(671, 21);
            nameTextBox.TabIndex = 0;
            infoLabel.AutoSize = true;
            infoLabel.Location = new System.Drawing.Point(16, 37);
            SetControlName(infoLabel, "label2");
            infoLabel.Size = new System.Drawing.Size(47, 12);
            infoLabel.TabIndex = 27;
            SetControlText(infoLabel, "模型样式：");
            browseButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            browseButton.Location = new System.Drawing.Point(745, 34);
            SetControlName(browseButton, "浏览");
            SetControlSize(browseButton, new System.Drawing.Size(30, 21));
            SetControlTabIndex(browseButton, 26);
            browseButton.Text = "…";
            browseButton.UseVisualStyleBackColor = true;
            browseButton.Click += new System.EventHandler(OnPickCoordinateClick);
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            SetAutoScaleMode(this, System.Windows.Forms.AutoScaleMode.Font);
            SetFormClientSize(this, new System.Drawing.Size(811, 563));
            base.Controls.Add(TitlePanel);
            AddControl(base.Controls, progressBar);
            base.Controls.Add(statusLabel);
            AddControl(GetControlChildren(this), ExportButton);
            base.Controls.Add(mainPanel);
            base.Name = "frmModelView";
            SetControlText(this, "草图设置");
            SetFormTitle(this, "草图设置");
            AddLoadHandler(this, new System.EventHandler(OnPageLoaded));
            SetChildIndex8(base.Controls, mainPanel, 0);
            SetChildIndex8(base.Controls, ExportButton, 0);
            SetChildIndex8(base.Controls, statusLabel, 0);
            ((System.Windows.Forms.Control.ControlCollection)GetControlChildren(this)).SetChildIndex(progressBar, 0);
            ((System.Windows.Forms.Control.ControlCollection)GetControlChildren(this)).SetChildIndex(TitlePanel, 0);
            ApplyResumeLayout(mainPanel, false);
            ApplyPerformLayout(mainPanel);
            TitlePanel.ResumeLayout(false);
            TitlePanel.PerformLayout();
            base.ResumeLayout(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RelayFirstNotice(CadLabeling.CadLabelTag tag) {
            ProcessGroupFeatures(tag);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RelaySecondNotice(CadLabeling.CadLabelTag tag) {
            ProcessGroupFeatures(tag);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RelayThirdNotice(CadLabeling.CadLabelTag tag) {
            ProcessGroupFeatures(tag);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ExportForm() {
            Bootstrap3.StaticInitializer.Initialize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAppData() {
            return RalvoDor.AppHost.AppContext;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetChecked(object checkBox, bool value) {
            ((System.Windows.Forms.CheckBox)checkBox).Checked = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlText(object control) {
            return ((System.Windows.Forms.Control)control).Text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TrimText(object text) {
            return ((string)text).Trim();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatText(object first, object second) {
            return string.Concat((string)first, (string)second);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsVoidDirectory(object path) {
            return CoreSYS.OSEnvironment.GetDirectIsVoid((string)path);
        }

        internal static bool GetChecked(object checkBox) { return ((CheckBox)checkBox).Checked; }
        internal static void InvokeSave(object settings) { ((RalvoDor.序列化支持)settings).保存(); }
        internal static void CollectGarbage() { GC.Collect(); }
        internal static object GetDialogText(object dialog) { return ((Control)dialog).Text; }
        internal static void SetControlText(object control, object text) { ((Control)control).Text = (string)text; }
        internal static void OpenFileBrowser(object path) { CoreSYS.OSEnvironment.OpenFileBrow((string)path); }
        internal static void ProcessMessages(int ms) { CoreSYS.OS.DoEvents(ms); }
        internal static void WriteCommandLine(object text, object[] args) { RalvoDor.cad.sc((string)text, args); }
        internal static void SetControlEnabled(object control, bool value) { ((Control)control).Enabled = value; }
        internal static void CloseForm(object form) { ((Form)form).Close(); }
        internal static int GetEntryCount(object list) { return ((System.Collections.ICollection)list).Count; }
        internal static void AddCheckStateChanged(object checkBox, EventHandler handler) { ((CheckBox)checkBox).CheckStateChanged += handler; }
        internal static void RemoveCheckStateChanged(object checkBox, EventHandler handler) { ((CheckBox)checkBox).CheckStateChanged -= handler; }

        internal static void AddControl(object controls, object control) { ((Control.ControlCollection)controls).Add((Control)control); }
        internal static object GetControlControls(object control) { return ((Control)control).Controls; }
        internal static object GetControlChildren(object control) { return ((Control)control).Controls; }
        internal static void SetChildIndex8(object controls, object control, int index) { ((Control.ControlCollection)controls).SetChildIndex((Control)control, index); }
        internal static void SetControlLocation(object control, Point value) { ((Control)control).Location = value; }
        internal static void SetControlSize(object control, Size value) { ((Control)control).Size = value; }
        internal static void SetControlName(object control, object name) { ((Control)control).Name = (string)name; }
        internal static void SetControlTabIndex(object control, int value) { ((Control)control).TabIndex = value; }
        internal static void SetControlAutoSize(object control, bool value) { ((Control)control).AutoSize = value; }
        internal static void SetControlAnchor(object control, AnchorStyles value) { ((Control)control).Anchor = value; }
        internal static void SetControlForeColor(object control, Color value) { ((Control)control).ForeColor = value; }
        internal static void SetControlBackColor(object control, Color value) { ((Control)control).BackColor = value; }
        internal static Color MakeColorFromArgb(int red, int green, int blue) { return Color.FromArgb(red, green, blue); }
        internal static Color GetWhiteColor() { return Color.White; }
        internal static void SetUseVisualStyleBackColor(object button, bool value) { ((ButtonBase)button).UseVisualStyleBackColor = value; }
        internal static void SetTextBoxReadOnly(object textBox, bool value) { ((TextBoxBase)textBox).ReadOnly = value; }
        internal static void SetPanelBackColor(object panel, Color value) { ((CoreUI.SkyPanel)panel).ColorBK = value; }
        internal static void SetPanelContent(object panel, object control) { ((CoreUI.SkyTitlePanel)panel).AllCon = (Control)control; }
        internal static void SetTextColor(object bar, Color value) { ((CoreUI.ProgressBarControl)bar).TextColor = value; }
        internal static void SetTextFont(object bar, Font value) { ((CoreUI.ProgressBarControl)bar).TextFont = value; }
        internal static void SetDefaultName(object dialog, object name) { ((CoreUI.Cons.baseCon.SkyFileDialog)dialog).DefName = (string)name; }
        internal static void SetAutoScaleMode(object form, AutoScaleMode value) { ((ContainerControl)form).AutoScaleMode = value; }
        internal static void SetFormClientSize(object form, Size value) { ((Form)form).ClientSize = value; }
        internal static void SetFormTitle(object form, object title) { ((CoreUI.TitleCenForm)form).Title = (string)title; }
        internal static void AddLoadHandler(object form, EventHandler handler) { ((Form)form).Load += handler; }
        internal static void ApplyResumeLayout(object control, bool performLayout) { ((Control)control).ResumeLayout(performLayout); }
        internal static void ApplyPerformLayout(object control) { ((Control)control).PerformLayout(); }
    }
}
