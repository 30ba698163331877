/*
 * Provides a settings panel for the TFH values: X and Y sheet size, digits and kept digits, X and
 * Y prefix counts, a swap-XY flag and a maximum count, with a live preview of the sheet number
 * those values give at the screen center. Values move one way. ValidateInputs parses the boxes
 * into RalvoDor.AppHost.AppContext, ApplySettings copies them into LanriNex.EngineContext.d, and
 * the preview and TrySaveSettings then read or save that object. Calling LoadSettings before
 * BindEvents fills the boxes without firing any preview. The many small static helpers each do one
 * cast and one call or assignment on behalf of the other methods and the layout code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CoreSYS;
using CoreUI;
using RalvoDor;
using LanriNex;
using SkyGIS.Engine;
using SkyGe;
using SkyGe.GisBase;
using SkyGIS.Engine.CadDatOp;
using SkyGIS;

namespace ConfigPanels
{
	/// <summary>
	/// Keeps no TFH state of its own. Every value lives in the text boxes, in AppContext or in the
	/// engine object, and the methods below move values between these three in a fixed order.
	/// </summary>
	internal class SplitSettingsPanel : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Read only by Dispose, which disposes it when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private CoreUI.SkyTitlePanel resultTitlePanel;
		private System.Windows.Forms.TextBox deleteYPrefixTextBox;
		private System.Windows.Forms.Label deleteYPrefixLabel;
		private System.Windows.Forms.TextBox deleteXPrefixTextBox;
		private System.Windows.Forms.Label deleteXPrefixLabel;
		/// <summary>
		/// Shows the text built by UpdatePreview. It keeps its previous text whenever validation
		/// fails.
		/// </summary>
		private System.Windows.Forms.Label previewLabel;
		private CoreUI.SkyTitlePanel splitTitlePanel;
		/// <summary>
		/// Its state reaches AppContext only at the last step of ValidateInputs, after every other
		/// check has passed.
		/// </summary>
		private System.Windows.Forms.CheckBox swapXYCheckBox;
		private System.Windows.Forms.Button defaultButton;
		private CoreUI.SkyPanel yPanel;
		private System.Windows.Forms.TextBox yKeepDigitsTextBox;
		private System.Windows.Forms.Label yKeepDigitsLabel;
		private System.Windows.Forms.TextBox yDigitsTextBox;
		private System.Windows.Forms.Label yDigitsLabel;
		private System.Windows.Forms.TextBox ySheetSizeTextBox;
		private System.Windows.Forms.Label ySheetSizeLabel;
		private CoreUI.SkyPanel xPanel;
		private System.Windows.Forms.TextBox xKeepDigitsTextBox;
		private System.Windows.Forms.Label xKeepDigitsLabel;
		private System.Windows.Forms.TextBox xDigitsTextBox;
		private System.Windows.Forms.Label xDigitsLabel;
		private System.Windows.Forms.TextBox xSheetSizeTextBox;
		private System.Windows.Forms.Label xSheetSizeLabel;
		private CoreUI.SkyPanel mainPanel;
		private System.Windows.Forms.PictureBox diagramPictureBox;
		private System.Windows.Forms.Label maxCountLabel;
		/// <summary>
		/// Parsed inline by ValidateInputs rather than through ValidateIntInput, and it reports its
		/// own error token.
		/// </summary>
		private System.Windows.Forms.TextBox maxCountTextBox;
		private CoreUI.SkyPanel maxCountPanel;

		/// <summary>
		/// Builds the controls only. No text handler runs until BindEvents attaches them.
		/// </summary>
		public SplitSettingsPanel()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Writes each stored value into its box with ToString. Before BindEvents no text handler
        /// is attached, so these writes fire no preview. After BindEvents, each box whose text
        /// actually changes runs UpdatePreview.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LoadSettings(RalvoDor.记忆 settings)
		{
            xSheetSizeTextBox.Text = settings.TFH分幅大小X.ToString();
            xDigitsTextBox.Text = settings.TFH小数点位X.ToString();
            xKeepDigitsTextBox.Text = settings.TFH保留小数点X.ToString();
            ySheetSizeTextBox.Text = settings.TFH分幅大小Y.ToString();
            yDigitsTextBox.Text = settings.TFH小数点位Y.ToString();
            yKeepDigitsTextBox.Text = settings.TFH保留小数点Y.ToString();
            SetCheckedValue(swapXYCheckBox, settings.TFH颠倒XY);
            deleteXPrefixTextBox.Text = settings.TFH删除X前缀.ToString();
            SetTextValue(deleteYPrefixTextBox, settings.TFH删除Y前缀.ToString());
            maxCountTextBox.Text = settings.TFH最大保留数量.ToString();
        }

        /// <summary>
        /// Attaches a handler to each of the eight boxes and to the swap checkbox, and each handler
        /// calls UpdatePreview. It then runs one preview so the label reflects the loaded values
        /// immediately. Calling it twice attaches every handler twice, so each edit would then
        /// recompute twice.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void BindEvents()
        {
            AddTextChangedHandler(xSheetSizeTextBox, new System.EventHandler(XSheetSizeTextBox_TextChanged));
            AddTextChangedHandler(xDigitsTextBox, new System.EventHandler(XDigitsTextBox_TextChanged));
            xKeepDigitsTextBox.TextChanged += new System.EventHandler(XKeepDigitsTextBox_TextChanged);
            ySheetSizeTextBox.TextChanged += new System.EventHandler(YSheetSizeTextBox_TextChanged);
            yDigitsTextBox.TextChanged += new System.EventHandler(YDigitsTextBox_TextChanged);
            yKeepDigitsTextBox.TextChanged += new System.EventHandler(YKeepDigitsTextBox_TextChanged);
            deleteXPrefixTextBox.TextChanged += new System.EventHandler(DeleteXPrefixTextBox_TextChanged);
            AddTextChangedHandler(deleteYPrefixTextBox, new System.EventHandler(DeleteYPrefixTextBox_TextChanged));
            swapXYCheckBox.CheckedChanged += new System.EventHandler(SwapXYCheckBox_CheckedChanged);
            UpdatePreview();
        }

        /// <summary>
        /// Copies the ten TFH values from AppContext to the engine object one field at a time.
        /// GetAppSettings and GetEngineConfig return the same objects that the direct references
        /// name, so the cast form and the direct form write to the same place. Only values that
        /// ValidateInputs has stored are copied, so run it after a successful validation.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ApplySettings()
		{
            ((SkyGIS.o.设置)GetEngineConfig()).TFH分幅大小X = RalvoDor.AppHost.AppContext.TFH分幅大小X;
            LanriNex.EngineContext.d.TFH小数点位X = RalvoDor.AppHost.AppContext.TFH小数点位X;
            LanriNex.EngineContext.d.TFH保留小数点X = RalvoDor.AppHost.AppContext.TFH保留小数点X;
            LanriNex.EngineContext.d.TFH分幅大小Y = RalvoDor.AppHost.AppContext.TFH分幅大小Y;
            ((SkyGIS.o.设置)GetEngineConfig()).TFH小数点位Y = ((RalvoDor.记忆)GetAppSettings()).TFH小数点位Y;
            LanriNex.EngineContext.d.TFH保留小数点Y = RalvoDor.AppHost.AppContext.TFH保留小数点Y;
            ((SkyGIS.o.设置)GetEngineConfig()).TFH颠倒XY = ((RalvoDor.记忆)GetAppSettings()).TFH颠倒XY;
            LanriNex.EngineContext.d.TFH删除X前缀 = RalvoDor.AppHost.AppContext.TFH删除X前缀;
            LanriNex.EngineContext.d.TFH删除Y前缀 = RalvoDor.AppHost.AppContext.TFH删除Y前缀;
            LanriNex.EngineContext.d.TFH最大保留数量 = RalvoDor.AppHost.AppContext.TFH最大保留数量;
        }

        /// <summary>
        /// Recomputes the preview from the current boxes. The screen center is read before the try
        /// block, so a failure there reaches the caller instead of showing the fallback text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UpdatePreview()
		{
            string sheetNumber = default;
            SkyGe.GisBase.BoundaryPoint center = (SkyGe.GisBase.BoundaryPoint)GetScreenCenter(SkyGIS.o.e.sv);
            try
            {
                // On a failed validation nothing is applied and the label is left as it was.
                // ValidateInputs has already reported the offending box.
                if (ValidateInputs())
                {
                    // Must come before ComputeTfh, because the sheet number is computed from the
                    // engine object and not from AppContext.
                    ApplySettings();
                    // Builds a small box from the center to a point 0.1 up and to the right; for
                    // example, center (500.0, 300.0) gives corners (500.0, 300.0) and (500.1,
                    // 300.1). The arguments follow GetTFH's order: the swap flag, then X size,
                    // digits and kept digits, then the same three for Y, then the X and Y prefix
                    // counts, the maximum count and a separator from the string table.
                    sheetNumber = (string)ComputeTfh(new SkyGIS.Engine.CadDatOp.SortBox(new System.Collections.Generic.List<SkyGe.GisBase.BoundaryPoint>() { center, new SkyGe.GisBase.BoundaryPoint(center.x + 0.1, center.y + 0.1) }), LanriNex.EngineContext.d.TFH颠倒XY, LanriNex.EngineContext.d.TFH分幅大小X, ((SkyGIS.o.设置)GetEngineConfig()).TFH小数点位X, ((SkyGIS.o.设置)GetEngineConfig()).TFH保留小数点X, LanriNex.EngineContext.d.TFH分幅大小Y, LanriNex.EngineContext.d.TFH小数点位Y, LanriNex.EngineContext.d.TFH保留小数点Y, LanriNex.EngineContext.d.TFH删除X前缀, ((SkyGIS.o.设置)GetEngineConfig()).TFH删除Y前缀, ((SkyGIS.o.设置)GetEngineConfig()).TFH最大保留数量, StringTable.StringTable.GetStringByToken(3448));
                    // The format receives x, y and the sheet number as items 0, 1 and 2.
                    previewLabel.Text = (string)FormatString(StringTable.StringTable.GetStringByToken(3454), center.x, center.y, sheetNumber);
                }
            }
            catch (System.Exception)
            {
                // Any exception from validating, applying or computing lands here. The same format
                // is used, with a string-table message in place of the sheet number.
                previewLabel.Text = string.Format(StringTable.StringTable.GetStringByToken(3454), center.x, center.y, StringTable.StringTable.GetStringByToken(3526));
            }
        }

        /// <summary>
        /// Accepts only text that parses as an int greater than zero, and writes target only in
        /// that case, so a rejected entry leaves the previous value in place. For example, "12"
        /// stores 12 and returns true; "0" or "-3" reports token 3428; "abc" or an empty box
        /// reports token 3412.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool ValidateIntInput(System.Windows.Forms.Control control, ref int target)
		{
            int value = 0;
            if (!int.TryParse(control.Text, out value))
            {
                CoreSYS.Steep.SteepShowhd(control, StringTable.StringTable.GetStringByToken(3412));
                return false;
            }
            if (value > 0)
            {
                target = value;
                return true;
            }
            ShowError(control, StringTable.StringTable.GetStringByToken(3428));
            return false;
        }

        /// <summary>
        /// Checks the boxes in a fixed order and returns false at the first failure. Each step
        /// writes into AppContext as it passes, so a failure partway through leaves the earlier
        /// fields updated and the later ones unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool ValidateInputs()
		{
            if (!ValidateIntInput(xSheetSizeTextBox, ref ((RalvoDor.记忆)GetAppSettings()).TFH分幅大小X))
            {
                return false;
            }
            if (!ValidateIntInput(xDigitsTextBox, ref RalvoDor.AppHost.AppContext.TFH小数点位X))
            {
                return false;
            }
            if (!ValidateIntInput(xKeepDigitsTextBox, ref RalvoDor.AppHost.AppContext.TFH保留小数点X))
            {
                return false;
            }
            if (!ValidateIntInput(ySheetSizeTextBox, ref ((RalvoDor.记忆)GetAppSettings()).TFH分幅大小Y))
            {
                return false;
            }
            if (!ValidateIntInput(yDigitsTextBox, ref ((RalvoDor.记忆)GetAppSettings()).TFH小数点位Y))
            {
                return false;
            }
            if (!ValidateIntInput(yKeepDigitsTextBox, ref ((RalvoDor.记忆)GetAppSettings()).TFH保留小数点Y))
            {
                return false;
            }
            // Kept digits may not exceed digits. Both sides are the values just stored, because
            // GetAppSettings returns AppContext. With digits 3 and kept digits 5, the stored kept
            // digits becomes 3 and false is returned, while the box itself still shows 5.
            if (((RalvoDor.记忆)GetAppSettings()).TFH保留小数点X > RalvoDor.AppHost.AppContext.TFH小数点位X)
            {
                ShowError(xKeepDigitsTextBox, StringTable.StringTable.GetStringByToken(3386));
                RalvoDor.AppHost.AppContext.TFH保留小数点X = RalvoDor.AppHost.AppContext.TFH小数点位X;
                return false;
            }
            // Applies the same rule and the same clamping to the Y values.
            if (((RalvoDor.记忆)GetAppSettings()).TFH保留小数点Y > ((RalvoDor.记忆)GetAppSettings()).TFH小数点位Y)
            {
                CoreSYS.Steep.SteepShowhd(yKeepDigitsTextBox, StringTable.StringTable.GetStringByToken(3386));
                RalvoDor.AppHost.AppContext.TFH保留小数点Y = RalvoDor.AppHost.AppContext.TFH小数点位Y;
                return false;
            }
            // Follows the same rule as ValidateIntInput: text that is not numeric or not positive
            // fails with token 72044 and leaves the stored maximum unchanged.
            int maxCount = 1;
            if (!int.TryParse((string)GetControlText(maxCountTextBox), out maxCount))
            {
                ShowError(maxCountTextBox, StringTable.StringTable.GetStringByToken(72044));
                return false;
            }
            if (maxCount <= 0)
            {
                CoreSYS.Steep.SteepShowhd(maxCountTextBox, StringTable.StringTable.GetStringByToken(72044));
                return false;
            }
            // Stored only after both checks above have passed.
            RalvoDor.AppHost.AppContext.TFH最大保留数量 = maxCount;
            // Passes the box, the field by reference and 0 to CoreSYS.BoxSelection.IsIntEdit. A
            // false result ends validation before the swap flag is read.
            if (!CoreSYS.BoxSelection.IsIntEdit(deleteXPrefixTextBox, ref RalvoDor.AppHost.AppContext.TFH删除X前缀, 0))
            {
                return false;
            }
            if (!CoreSYS.BoxSelection.IsIntEdit(deleteYPrefixTextBox, ref RalvoDor.AppHost.AppContext.TFH删除Y前缀, 0))
            {
                return false;
            }
            // Reached only when every check has passed, so a failed validation never updates the
            // stored swap flag.
            RalvoDor.AppHost.AppContext.TFH颠倒XY = IsChecked(swapXYCheckBox);
            return true;
        }

        /// <summary>
        /// Validates, copies to the engine object and saves it, in that order. On invalid input it
        /// returns false before anything is applied or saved. An exception from the save reaches
        /// the caller, since SaveConfig returns true only after Save has returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool TrySaveSettings()
		{
            if (!ValidateInputs())
            {
                return false;
            }
            ApplySettings();
            SaveConfig(LanriNex.EngineContext.d);
            return true;
        }

        /// <summary>
        /// Resets the X and Y size, digit and kept-digit boxes to string-table values and checks
        /// the swap box. The prefix and maximum boxes are left unchanged. After BindEvents, each
        /// changed box runs UpdatePreview, so one click can run several previews, and the early
        /// ones see a mix of old and new values.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
            xSheetSizeTextBox.Text = StringTable.StringTable.GetStringByToken(72070);
            xDigitsTextBox.Text = StringTable.StringTable.GetStringByToken(27190);
            xKeepDigitsTextBox.Text = StringTable.StringTable.GetStringByToken(3550);
            ySheetSizeTextBox.Text = StringTable.StringTable.GetStringByToken(72070);
            yDigitsTextBox.Text = StringTable.StringTable.GetStringByToken(27190);
            yKeepDigitsTextBox.Text = StringTable.StringTable.GetStringByToken(3550);
            swapXYCheckBox.Checked = true;
        }

        /// <summary>
        /// Disposes the component container when managed resources are being released. The base
        /// class then disposes the child controls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. mainPanel fills the control and holds three 512-wide blocks stacked
        /// at y 0, 298 and 338. These are the split panel (299 high, holding the diagram, swap box,
        /// default button and the X and Y rows at y 218 and 258), the maximum-count row (41 high)
        /// and the result panel (87 high, holding the preview and the prefix boxes). Layout is
        /// suspended on each container first and resumed at the end, so the property sets don't
        /// each trigger a layout pass. Only the default button's click is wired here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			resultTitlePanel = new CoreUI.SkyTitlePanel();
			deleteYPrefixTextBox = new System.Windows.Forms.TextBox();
			deleteYPrefixLabel = new System.Windows.Forms.Label();
			deleteXPrefixTextBox = new System.Windows.Forms.TextBox();
			deleteXPrefixLabel = new System.Windows.Forms.Label();
			previewLabel = new System.Windows.Forms.Label();
			splitTitlePanel = new CoreUI.SkyTitlePanel();
			diagramPictureBox = new System.Windows.Forms.PictureBox();
			swapXYCheckBox = new System.Windows.Forms.CheckBox();
			defaultButton = new System.Windows.Forms.Button();
			yPanel = new CoreUI.SkyPanel();
			yKeepDigitsTextBox = new System.Windows.Forms.TextBox();
			yKeepDigitsLabel = new System.Windows.Forms.Label();
			yDigitsTextBox = new System.Windows.Forms.TextBox();
			yDigitsLabel = new System.Windows.Forms.Label();
			ySheetSizeTextBox = new System.Windows.Forms.TextBox();
			ySheetSizeLabel = new System.Windows.Forms.Label();
			xPanel = new CoreUI.SkyPanel();
			xKeepDigitsTextBox = new System.Windows.Forms.TextBox();
			xKeepDigitsLabel = new System.Windows.Forms.Label();
			xDigitsTextBox = new System.Windows.Forms.TextBox();
			xDigitsLabel = new System.Windows.Forms.Label();
			xSheetSizeTextBox = new System.Windows.Forms.TextBox();
			xSheetSizeLabel = new System.Windows.Forms.Label();
			mainPanel = new CoreUI.SkyPanel();
			maxCountLabel = new System.Windows.Forms.Label();
			maxCountTextBox = new System.Windows.Forms.TextBox();
			maxCountPanel = new CoreUI.SkyPanel();
			SuspendControlLayout(resultTitlePanel);
			splitTitlePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)diagramPictureBox).BeginInit();
			yPanel.SuspendLayout();
			xPanel.SuspendLayout();
			mainPanel.SuspendLayout();
			maxCountPanel.SuspendLayout();
			this.SuspendLayout();
			resultTitlePanel.aliType = CoreUI.AliType.Center;
			resultTitlePanel.AllCon = null;
			resultTitlePanel.Anchor = System.Windows.Forms.AnchorStyles.Top;
			resultTitlePanel.BodyNoBackColor = false;
			((System.Windows.Forms.Control.ControlCollection)GetControls(resultTitlePanel)).Add(deleteYPrefixTextBox);
			AddControl(resultTitlePanel.Controls, deleteYPrefixLabel);
			resultTitlePanel.Controls.Add(deleteXPrefixTextBox);
			resultTitlePanel.Controls.Add(deleteXPrefixLabel);
			resultTitlePanel.Controls.Add(previewLabel);
			resultTitlePanel.direction = CoreUI.Direction.Top;
			SetLocation(resultTitlePanel, new System.Drawing.Point(129, 338));
			resultTitlePanel.Name = StringTable.StringTable.GetStringByToken(3568);
			resultTitlePanel.Size = new System.Drawing.Size(512, 87);
			SetTabIndex(resultTitlePanel, 36);
			SetTitleHeight(resultTitlePanel, 25);
			SetTitleText(resultTitlePanel, StringTable.StringTable.GetStringByToken(3600));
			SetContentFillColor(resultTitlePanel, System.Drawing.Color.FromArgb(250, 250, 250));
			SetFontColor(resultTitlePanel, System.Drawing.Color.FromArgb(0, 0, 0));
			resultTitlePanel.是否自动颜色 = false;
			resultTitlePanel.标题填充颜色 = System.Drawing.Color.FromArgb(230, 230, 230);
			SetBorderColor(resultTitlePanel, System.Drawing.Color.FromArgb(180, 180, 180));
			SetBackColor(deleteYPrefixTextBox, MakeColor(250, 250, 250));
			deleteYPrefixTextBox.Location = new System.Drawing.Point(283, 55);
			deleteYPrefixTextBox.Name = StringTable.StringTable.GetStringByToken(3658);
			deleteYPrefixTextBox.Size = new System.Drawing.Size(52, 21);
			deleteYPrefixTextBox.TabIndex = 10;
			SetTextValue(deleteYPrefixTextBox, StringTable.StringTable.GetStringByToken(3680));
			deleteYPrefixLabel.AutoSize = true;
			deleteYPrefixLabel.BackColor = MakeColor(250, 250, 250);
			SetLocation(deleteYPrefixLabel, new System.Drawing.Point(202, 59));
			SetName(deleteYPrefixLabel, StringTable.StringTable.GetStringByToken(3686));
			SetSize(deleteYPrefixLabel, new System.Drawing.Size(179, 12));
			deleteYPrefixLabel.TabIndex = 9;
			deleteYPrefixLabel.Text = StringTable.StringTable.GetStringByToken(3704);
			deleteXPrefixTextBox.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			deleteXPrefixTextBox.Location = new System.Drawing.Point(89, 55);
			SetName(deleteXPrefixTextBox, StringTable.StringTable.GetStringByToken(3748));
			deleteXPrefixTextBox.Size = new System.Drawing.Size(52, 21);
			deleteXPrefixTextBox.TabIndex = 8;
			SetTextValue(deleteXPrefixTextBox, StringTable.StringTable.GetStringByToken(3680));
			SetAutoSize(deleteXPrefixLabel, true);
			deleteXPrefixLabel.BackColor = MakeColor(250, 250, 250);
			deleteXPrefixLabel.Location = new System.Drawing.Point(8, 59);
			SetName(deleteXPrefixLabel, StringTable.StringTable.GetStringByToken(3768));
			deleteXPrefixLabel.Size = new System.Drawing.Size(179, 12);
			SetTabIndex(deleteXPrefixLabel, 7);
			deleteXPrefixLabel.Text = StringTable.StringTable.GetStringByToken(3786);
			SetAutoSize(previewLabel, true);
			previewLabel.BackColor = MakeColor(250, 250, 250);
			SetForeColor(previewLabel, System.Drawing.Color.FromArgb(192, 0, 0));
			previewLabel.Location = new System.Drawing.Point(8, 34);
			previewLabel.Name = StringTable.StringTable.GetStringByToken(3830);
			SetSize(previewLabel, new System.Drawing.Size(365, 12));
			SetTabIndex(previewLabel, 0);
			previewLabel.Text = StringTable.StringTable.GetStringByToken(3848);
			splitTitlePanel.aliType = CoreUI.AliType.Center;
			splitTitlePanel.AllCon = null;
			SetAnchor(splitTitlePanel, System.Windows.Forms.AnchorStyles.Top);
			splitTitlePanel.BodyNoBackColor = false;
			AddControl(GetControls(splitTitlePanel), diagramPictureBox);
			AddControl(splitTitlePanel.Controls, swapXYCheckBox);
			splitTitlePanel.Controls.Add(defaultButton);
			AddControl(splitTitlePanel.Controls, yPanel);
			splitTitlePanel.Controls.Add(xPanel);
			splitTitlePanel.direction = CoreUI.Direction.Top;
			splitTitlePanel.Location = new System.Drawing.Point(129, 0);
			SetName(splitTitlePanel, StringTable.StringTable.GetStringByToken(3938));
			splitTitlePanel.Size = new System.Drawing.Size(512, 299);
			SetTabIndex(splitTitlePanel, 35);
			splitTitlePanel.TitleHeight = 25;
			splitTitlePanel.TitleText = StringTable.StringTable.GetStringByToken(72080);
			splitTitlePanel.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
			splitTitlePanel.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
			splitTitlePanel.是否自动颜色 = false;
			splitTitlePanel.标题填充颜色 = MakeColor(230, 230, 230);
			SetBorderColor(splitTitlePanel, System.Drawing.Color.FromArgb(180, 180, 180));
			SetBackColor(diagramPictureBox, MakeColor(250, 250, 250));
			diagramPictureBox.Location = new System.Drawing.Point(6, 32);
			diagramPictureBox.Name = StringTable.StringTable.GetStringByToken(4398);
			SetSize(diagramPictureBox, new System.Drawing.Size(501, 178));
			diagramPictureBox.TabIndex = 35;
			diagramPictureBox.TabStop = false;
			SetAutoSize(swapXYCheckBox, true);
			swapXYCheckBox.BackColor = System.Drawing.Color.FromArgb(230, 230, 230);
			swapXYCheckBox.ForeColor = MakeColor(192, 0, 0);
			swapXYCheckBox.Location = new System.Drawing.Point(61, 5);
			swapXYCheckBox.Name = StringTable.StringTable.GetStringByToken(3990);
			swapXYCheckBox.Size = new System.Drawing.Size(120, 16);
			SetTabIndex(swapXYCheckBox, 1);
			swapXYCheckBox.Tag = StringTable.StringTable.GetStringByToken(4012);
			SetTextValue(swapXYCheckBox, StringTable.StringTable.GetStringByToken(4018));
			swapXYCheckBox.UseVisualStyleBackColor = false;
			SetBackColor(defaultButton, System.Drawing.Color.FromArgb(250, 250, 250));
			defaultButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			defaultButton.ForeColor = GetGreen();
			SetLocation(defaultButton, new System.Drawing.Point(0, 0));
			SetName(defaultButton, StringTable.StringTable.GetStringByToken(332));
			SetSize(defaultButton, new System.Drawing.Size(51, 26));
			SetTabIndex(defaultButton, 34);
			defaultButton.Text = StringTable.StringTable.GetStringByToken(4040);
			defaultButton.UseVisualStyleBackColor = false;
			AddClickHandler(defaultButton, new System.EventHandler(DefaultButton_Click));
			SetBackColor(yPanel, System.Drawing.Color.FromArgb(250, 250, 250));
			SetPanelColor(yPanel, System.Drawing.Color.FromArgb(180, 180, 180));
			yPanel.Controls.Add(yKeepDigitsTextBox);
			yPanel.Controls.Add(yKeepDigitsLabel);
			AddControl(yPanel.Controls, yDigitsTextBox);
			AddControl(yPanel.Controls, yDigitsLabel);
			((System.Windows.Forms.Control.ControlCollection)GetControls(yPanel)).Add(ySheetSizeTextBox);
			AddControl(yPanel.Controls, ySheetSizeLabel);
			SetLocation(yPanel, new System.Drawing.Point(0, 258));
			SetName(yPanel, StringTable.StringTable.GetStringByToken(778));
			yPanel.Size = new System.Drawing.Size(512, 41);
			yPanel.TabIndex = 7;
			yKeepDigitsTextBox.Location = new System.Drawing.Point(422, 11);
			SetName(yKeepDigitsTextBox, StringTable.StringTable.GetStringByToken(4050));
			yKeepDigitsTextBox.Size = new System.Drawing.Size(70, 21);
			yKeepDigitsTextBox.TabIndex = 6;
			yKeepDigitsLabel.AutoSize = true;
			SetLocation(yKeepDigitsLabel, new System.Drawing.Point(327, 15));
			yKeepDigitsLabel.Name = StringTable.StringTable.GetStringByToken(4070);
			SetSize(yKeepDigitsLabel, new System.Drawing.Size(101, 12));
			yKeepDigitsLabel.TabIndex = 5;
			yKeepDigitsLabel.Text = StringTable.StringTable.GetStringByToken(4086);
			yDigitsTextBox.Location = new System.Drawing.Point(241, 11);
			yDigitsTextBox.Name = StringTable.StringTable.GetStringByToken(4106);
			yDigitsTextBox.Size = new System.Drawing.Size(69, 21);
			yDigitsTextBox.TabIndex = 4;
			SetAutoSize(yDigitsLabel, true);
			yDigitsLabel.Location = new System.Drawing.Point(181, 15);
			yDigitsLabel.Name = StringTable.StringTable.GetStringByToken(4126);
			SetSize(yDigitsLabel, new System.Drawing.Size(65, 12));
			yDigitsLabel.TabIndex = 3;
			yDigitsLabel.Text = StringTable.StringTable.GetStringByToken(4142);
			ySheetSizeTextBox.Location = new System.Drawing.Point(92, 11);
			ySheetSizeTextBox.Name = StringTable.StringTable.GetStringByToken(4156);
			ySheetSizeTextBox.Size = new System.Drawing.Size(70, 21);
			ySheetSizeTextBox.TabIndex = 2;
			SetAutoSize(ySheetSizeLabel, true);
			SetLocation(ySheetSizeLabel, new System.Drawing.Point(7, 15));
			SetName(ySheetSizeLabel, StringTable.StringTable.GetStringByToken(4176));
			SetSize(ySheetSizeLabel, new System.Drawing.Size(89, 12));
			SetTabIndex(ySheetSizeLabel, 1);
			ySheetSizeLabel.Text = StringTable.StringTable.GetStringByToken(4192);
			SetBackColor(xPanel, System.Drawing.Color.FromArgb(250, 250, 250));
			xPanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
			AddControl(xPanel.Controls, xKeepDigitsTextBox);
			((System.Windows.Forms.Control.ControlCollection)GetControls(xPanel)).Add(xKeepDigitsLabel);
			AddControl(xPanel.Controls, xDigitsTextBox);
			xPanel.Controls.Add(xDigitsLabel);
			AddControl(GetControls(xPanel), xSheetSizeTextBox);
			((System.Windows.Forms.Control.ControlCollection)GetControls(xPanel)).Add(xSheetSizeLabel);
			xPanel.Location = new System.Drawing.Point(0, 218);
			xPanel.Name = StringTable.StringTable.GetStringByToken(4210);
			SetSize(xPanel, new System.Drawing.Size(512, 41));
			SetTabIndex(xPanel, 6);
			xKeepDigitsTextBox.Location = new System.Drawing.Point(422, 11);
			xKeepDigitsTextBox.Name = StringTable.StringTable.GetStringByToken(4232);
			xKeepDigitsTextBox.Size = new System.Drawing.Size(70, 21);
			SetTabIndex(xKeepDigitsTextBox, 6);
			xKeepDigitsLabel.AutoSize = true;
			xKeepDigitsLabel.Location = new System.Drawing.Point(327, 15);
			xKeepDigitsLabel.Name = StringTable.StringTable.GetStringByToken(4252);
			xKeepDigitsLabel.Size = new System.Drawing.Size(101, 12);
			xKeepDigitsLabel.TabIndex = 5;
			xKeepDigitsLabel.Text = StringTable.StringTable.GetStringByToken(4086);
			SetLocation(xDigitsTextBox, new System.Drawing.Point(241, 11));
			SetName(xDigitsTextBox, StringTable.StringTable.GetStringByToken(4268));
			xDigitsTextBox.Size = new System.Drawing.Size(69, 21);
			xDigitsTextBox.TabIndex = 4;
			SetAutoSize(xDigitsLabel, true);
			SetLocation(xDigitsLabel, new System.Drawing.Point(181, 15));
			xDigitsLabel.Name = StringTable.StringTable.GetStringByToken(4288);
			SetSize(xDigitsLabel, new System.Drawing.Size(65, 12));
			xDigitsLabel.TabIndex = 3;
			xDigitsLabel.Text = StringTable.StringTable.GetStringByToken(4142);
			xSheetSizeTextBox.Location = new System.Drawing.Point(92, 11);
			xSheetSizeTextBox.Name = StringTable.StringTable.GetStringByToken(4304);
			xSheetSizeTextBox.Size = new System.Drawing.Size(70, 21);
			xSheetSizeTextBox.TabIndex = 2;
			xSheetSizeLabel.AutoSize = true;
			xSheetSizeLabel.Location = new System.Drawing.Point(7, 15);
			SetName(xSheetSizeLabel, StringTable.StringTable.GetStringByToken(4324));
			SetSize(xSheetSizeLabel, new System.Drawing.Size(89, 12));
			SetTabIndex(xSheetSizeLabel, 1);
			SetTextValue(xSheetSizeLabel, StringTable.StringTable.GetStringByToken(4342));
			SetBackColor(mainPanel, System.Drawing.Color.FromArgb(250, 250, 250));
			mainPanel.ColorBK = MakeColor(180, 180, 180);
			((System.Windows.Forms.Control.ControlCollection)GetControls(mainPanel)).Add(maxCountPanel);
			((System.Windows.Forms.Control.ControlCollection)GetControls(mainPanel)).Add(splitTitlePanel);
			mainPanel.Controls.Add(resultTitlePanel);
			SetDock(mainPanel, System.Windows.Forms.DockStyle.Fill);
			mainPanel.Location = new System.Drawing.Point(0, 0);
			mainPanel.Name = StringTable.StringTable.GetStringByToken(8490);
			SetSize(mainPanel, new System.Drawing.Size(761, 500));
			mainPanel.TabIndex = 37;
			SetAutoSize(maxCountLabel, true);
			maxCountLabel.BackColor = MakeColor(250, 250, 250);
			maxCountLabel.Location = new System.Drawing.Point(8, 15);
			maxCountLabel.Name = StringTable.StringTable.GetStringByToken(5902);
			maxCountLabel.Size = new System.Drawing.Size(329, 12);
			maxCountLabel.TabIndex = 11;
			maxCountLabel.Text = StringTable.StringTable.GetStringByToken(72098);
			maxCountTextBox.BackColor = System.Drawing.Color.White;
			maxCountTextBox.Location = new System.Drawing.Point(174, 11);
			maxCountTextBox.Name = StringTable.StringTable.GetStringByToken(5812);
			maxCountTextBox.Size = new System.Drawing.Size(91, 21);
			SetTabIndex(maxCountTextBox, 12);
			maxCountTextBox.Tag = StringTable.StringTable.GetStringByToken(72174);
			maxCountTextBox.Text = StringTable.StringTable.GetStringByToken(3680);
			maxCountPanel.Anchor = System.Windows.Forms.AnchorStyles.Top;
			SetBackColor(maxCountPanel, System.Drawing.Color.FromArgb(250, 250, 250));
			maxCountPanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
			maxCountPanel.Controls.Add(maxCountTextBox);
			maxCountPanel.Controls.Add(maxCountLabel);
			maxCountPanel.Location = new System.Drawing.Point(129, 298);
			maxCountPanel.Name = StringTable.StringTable.GetStringByToken(11468);
			SetSize(maxCountPanel, new System.Drawing.Size(512, 41));
			SetTabIndex(maxCountPanel, 37);
			SetAutoScaleDimensions(this, new System.Drawing.SizeF(6f, 12f));
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(mainPanel);
			this.Name = StringTable.StringTable.GetStringByToken(72180);
			SetFormSize(this, new System.Drawing.Size(761, 500));
			ResumeControlLayout(resultTitlePanel, false);
			resultTitlePanel.PerformLayout();
			splitTitlePanel.ResumeLayout(false);
			splitTitlePanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)diagramPictureBox).EndInit();
			ResumeControlLayout(yPanel, false);
			yPanel.PerformLayout();
			ResumeControlLayout(xPanel, false);
			ApplyControlLayout(xPanel);
			mainPanel.ResumeLayout(false);
			ResumeControlLayout(maxCountPanel, false);
			maxCountPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// This handler and the eight below only refresh the preview. BindEvents attaches them.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void XSheetSizeTextBox_TextChanged(object sender, System.EventArgs e)
		{
            UpdatePreview();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void XDigitsTextBox_TextChanged(object sender, System.EventArgs e)
		{
            UpdatePreview();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void XKeepDigitsTextBox_TextChanged(object sender, System.EventArgs e)
		{
            UpdatePreview();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void YSheetSizeTextBox_TextChanged(object sender, System.EventArgs e)
		{
            UpdatePreview();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void YDigitsTextBox_TextChanged(object sender, System.EventArgs e)
		{
            UpdatePreview();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void YKeepDigitsTextBox_TextChanged(object sender, System.EventArgs e)
		{
            UpdatePreview();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DeleteXPrefixTextBox_TextChanged(object sender, System.EventArgs e)
		{
            UpdatePreview();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DeleteYPrefixTextBox_TextChanged(object sender, System.EventArgs e)
		{
            UpdatePreview();
        }

        /// <summary>
        /// Raised only when the checked state actually changes, so DefaultButton_Click raises it
        /// only if the box was unchecked.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SwapXYCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
            UpdatePreview();
        }

        /// <summary>
        /// Runs once, before the first instance is created or any static member is used, and calls
        /// Bootstrap3.StaticInitializer.Initialize at that point.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static SplitSettingsPanel()
		{
            Bootstrap3.StaticInitializer.Initialize();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void StartApp()
		{
            Bootstrap2.Bootstrapper.Flush();
        }

        /// <summary>
        /// Each helper from here down takes object parameters and casts them. A value of the wrong
        /// type throws InvalidCastException at the cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetCheckedValue(object control, bool value)
		{
			((System.Windows.Forms.CheckBox)control).Checked = value;
		}

		/// <summary>
		/// A text argument that is not a string fails the cast. LoadSettings passes ToString
		/// results, so its calls match.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetTextValue(object control, object text)
		{
			((System.Windows.Forms.Control)control).Text = (string)text;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void AddTextChangedHandler(object control, object handler)
		{
			((System.Windows.Forms.Control)control).TextChanged += (System.EventHandler)handler;
		}

		/// <summary>
		/// Returns the object that LanriNex.EngineContext.d names. Writes made through this cast
		/// therefore land on the object that SaveConfig later saves.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetEngineConfig()
		{
			return LanriNex.EngineContext.d;
		}

		/// <summary>
		/// Returns RalvoDor.AppHost.AppContext itself. This is why ValidateInputs can pass fields
		/// by ref through the cast and have its writes persist.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetAppSettings()
		{
			return RalvoDor.AppHost.AppContext;
		}

		/// <summary>
		/// Casts its argument to LanriNex.Engine.Exp.SysVar and returns the 屏幕中心点 member as object,
		/// which UpdatePreview then casts to BoundaryPoint.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetScreenCenter(object sysVar)
		{
            return ((LanriNex.Engine.Exp.SysVar)sysVar).屏幕中心点;
        }

		/// <summary>
		/// Passes all eleven values straight to SortBox.GetTFH in the same order. Swapping two int
		/// arguments still compiles, so the order used in UpdatePreview must match this signature.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ComputeTfh(object box, bool swapXY, int sheetSizeX, int digitsX, int keepDigitsX, int sheetSizeY, int digitsY, int keepDigitsY, int deleteXPrefix, int deleteYPrefix, int maxCount, object separator)
		{
			return ((SkyGIS.Engine.CadDatOp.SortBox)box).GetTFH(swapXY, sheetSizeX, digitsX, keepDigitsX, sheetSizeY, digitsY, keepDigitsY, deleteXPrefix, deleteYPrefix, maxCount, (string)separator);
		}

		/// <summary>
		/// Calls string.Format with three arguments. A format item beyond {2} throws
		/// FormatException, which the try block in UpdatePreview catches.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object FormatString(object format, object arg0, object arg1, object arg2)
		{
			return string.Format((string)format, arg0, arg1, arg2);
		}

		/// <summary>
		/// Makes the same CoreSYS.Steep.SteepShowhd call that ValidateInputs sometimes makes
		/// directly, so both forms report the same way.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ShowError(object control, object message)
		{
			CoreSYS.Steep.SteepShowhd((System.Windows.Forms.Control)control, (string)message);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetControlText(object control)
		{
			return ((System.Windows.Forms.Control)control).Text;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool IsChecked(object checkBox)
		{
			return ((System.Windows.Forms.CheckBox)checkBox).Checked;
		}

		/// <summary>
		/// Casts to SkyGIS.o.设置 and saves. The true result carries no failure information, so a
		/// failing save shows up only as an exception.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool SaveConfig(object config)
		{
			((SkyGIS.o.设置)config).Save();
			return true;
		}

		/// <summary>
		/// Wraps Type.GetTypeFromHandle, which returns the Type for a runtime type handle.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static System.Type ResolveType(System.RuntimeTypeHandle handle)
		{
			return System.Type.GetTypeFromHandle(handle);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SuspendControlLayout(object control)
		{
			((System.Windows.Forms.Control)control).SuspendLayout();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetControls(object control)
		{
			return ((System.Windows.Forms.Control)control).Controls;
		}

		/// <summary>
		/// Adding a control to a collection makes that collection's owner the control's parent,
		/// which is how InitializeComponent nests the rows inside their panels.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void AddControl(object controls, object control)
		{
			((System.Windows.Forms.Control.ControlCollection)controls).Add((System.Windows.Forms.Control)control);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetLocation(object control, System.Drawing.Point location)
		{
			((System.Windows.Forms.Control)control).Location = location;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetTabIndex(object control, int tabIndex)
		{
			((System.Windows.Forms.Control)control).TabIndex = tabIndex;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetTitleHeight(object panel, int height)
		{
			((CoreUI.SkyTitlePanel)panel).TitleHeight = height;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetTitleText(object panel, object text)
		{
			((CoreUI.SkyTitlePanel)panel).TitleText = (string)text;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetContentFillColor(object panel, System.Drawing.Color color)
		{
			((CoreUI.SkyTitlePanel)panel).内容填充颜色 = color;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetFontColor(object panel, System.Drawing.Color color)
		{
			((CoreUI.SkyTitlePanel)panel).字体颜色 = color;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetBorderColor(object panel, System.Drawing.Color color)
		{
			((CoreUI.SkyTitlePanel)panel).边框颜色 = color;
		}

		/// <summary>
		/// Builds an opaque color. Each component must lie in 0 to 255, or Color.FromArgb throws
		/// ArgumentException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static System.Drawing.Color MakeColor(int red, int green, int blue)
		{
			return System.Drawing.Color.FromArgb(red, green, blue);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetBackColor(object control, System.Drawing.Color color)
		{
			((System.Windows.Forms.Control)control).BackColor = color;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetName(object control, object name)
		{
			((System.Windows.Forms.Control)control).Name = (string)name;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetSize(object control, System.Drawing.Size size)
		{
			((System.Windows.Forms.Control)control).Size = size;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetAutoSize(object control, bool autoSize)
		{
			((System.Windows.Forms.Control)control).AutoSize = autoSize;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetForeColor(object control, System.Drawing.Color color)
		{
			((System.Windows.Forms.Control)control).ForeColor = color;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetAnchor(object control, System.Windows.Forms.AnchorStyles anchor)
		{
			((System.Windows.Forms.Control)control).Anchor = anchor;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetImage(object pictureBox, object image)
		{
			((System.Windows.Forms.PictureBox)pictureBox).Image = (System.Drawing.Image)image;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static System.Drawing.Color GetGreen()
		{
			return System.Drawing.Color.Green;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void AddClickHandler(object control, object handler)
		{
			((System.Windows.Forms.Control)control).Click += (System.EventHandler)handler;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetPanelColor(object panel, System.Drawing.Color color)
		{
			((CoreUI.SkyPanel)panel).ColorBK = color;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetDock(object control, System.Windows.Forms.DockStyle dock)
		{
			((System.Windows.Forms.Control)control).Dock = dock;
		}

		/// <summary>
		/// Casts to ContainerControl, which a UserControl is, so InitializeComponent can pass this.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetAutoScaleDimensions(object control, System.Drawing.SizeF dimensions)
		{
			((System.Windows.Forms.ContainerControl)control).AutoScaleDimensions = dimensions;
		}

		/// <summary>
		/// Performs the same Size assignment as SetSize. InitializeComponent uses it for the
		/// panel's own 761 by 500 size.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetFormSize(object control, System.Drawing.Size size)
		{
			((System.Windows.Forms.Control)control).Size = size;
		}

		/// <summary>
		/// With false, resuming does not lay out at once. InitializeComponent follows most of these
		/// calls with PerformLayout.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ResumeControlLayout(object control, bool performLayout)
		{
			((System.Windows.Forms.Control)control).ResumeLayout(performLayout);
		}

		/// <summary>
		/// Forces a layout pass on the control after its layout has been resumed.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ApplyControlLayout(object control)
		{
			((System.Windows.Forms.Control)control).PerformLayout();
		}

	}
}
