/*
 * Builds a fixed-layout settings dialog. InitializeComponent creates two label and combo box rows,
 * each with a help button, inside a titled panel. It also adds a read-only info box in a coloured
 * panel, plus action buttons and a status label at the bottom right, and takes every visible
 * string from the string table by numeric token. Most assignments go through the static helpers at
 * the end of the class, which cast an object argument to the needed type and set one property, so
 * a wrong argument type fails with an invalid cast at run time. Layout is suspended before
 * configuration and resumed at the end.
 */
namespace Dialogs2 {
    
    
    internal class SettingsForm : CoreUI.TitleCenForm {
        
        /// <summary>
        /// Holds components for Dispose to release; it may be null, which Dispose checks first.
        /// </summary>
        private System.ComponentModel.IContainer components;
        
        private System.Windows.Forms.RichTextBox infoTextBox;
        
        private System.Windows.Forms.Button confirmButton;
        
        private System.Windows.Forms.Panel headerPanel;
        
        private CoreUI.SkyPanel infoPanel;
        
        private System.Windows.Forms.ComboBox firstComboBox;
        
        private System.Windows.Forms.Label firstLabel;
        
        private CoreUI.SkyTitlePanel parameterPanel;
        
        private CoreUI.Cons.baseCon.HelpButtion firstHelpButton;
        
        private System.Windows.Forms.ComboBox secondComboBox;
        
        private System.Windows.Forms.Label secondLabel;
        
        private CoreUI.Cons.baseCon.HelpButtion secondHelpButton;
        
        private System.Windows.Forms.Button manageButton;
        
        private System.Windows.Forms.Label statusLabel;
        
        private System.Windows.Forms.Button clearButton;
        
        private void ConfirmButton_Click(object sender, System.EventArgs e) {
        }

        private void ManageButton_Click(object sender, System.EventArgs e) {
            // Opens the building manager modally, so this handler returns only after that form
            // closes; its DialogResult is discarded.
            ShowDialogForm(new ParcelBuildingEditor.BuildingManagerForm());
        }

        private void ClearButton_Click(object sender, System.EventArgs e) {
            // Resets both combo boxes to string-table texts: the first by direct assignment, the
            // second through SetControlText, which performs the same Text assignment after casts.
            firstComboBox.Text = StringTable.StringTable.GetStringByToken(12910);
            SetControlText(secondComboBox, StringTable.StringTable.GetStringByToken(12920));
        }

        protected override void Dispose(bool disposing) {
            // The null check matters because DisposeObject calls Dispose unconditionally, which
            // would throw a NullReferenceException on a null container.
            if ((disposing && (this.components != null))) {
                DisposeObject(this.components);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Pixel positions assume the 6x12 design font. In the bottom row, manageButton spans x 338
        /// to 428, statusLabel 430 to 476, and confirmButton starts at 476; all are anchored
        /// bottom-right, so their gaps hold when the form grows. In the parameter panel the combo
        /// boxes span 124 to 511, the help buttons sit at 517, and each label is 4 px lower than
        /// its combo box (50 vs 46, 79 vs 75). Each SetChildIndex(x, 0) moves x to the front, so
        /// the final order is manageButton, confirmButton, infoPanel, parameterPanel, statusLabel.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(ResolveType(typeof(SettingsForm).TypeHandle));
            this.infoTextBox = new System.Windows.Forms.RichTextBox();
            this.confirmButton = new System.Windows.Forms.Button();
            this.headerPanel = new System.Windows.Forms.Panel();
            this.infoPanel = new CoreUI.SkyPanel();
            this.firstLabel = new System.Windows.Forms.Label();
            this.firstComboBox = new System.Windows.Forms.ComboBox();
            this.parameterPanel = new CoreUI.SkyTitlePanel();
            this.clearButton = new System.Windows.Forms.Button();
            this.secondHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            this.secondComboBox = new System.Windows.Forms.ComboBox();
            this.secondLabel = new System.Windows.Forms.Label();
            this.firstHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            this.manageButton = new System.Windows.Forms.Button();
            this.statusLabel = new System.Windows.Forms.Label();
            this.infoPanel.SuspendLayout();
            SuspendControlLayout(this.parameterPanel);
            SuspendFormLayout(this);
            this.infoTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right));
            SetBackColor(this.infoTextBox, System.Drawing.Color.FromArgb(192, 255, 192));
            SetBorderStyle(this.infoTextBox, System.Windows.Forms.BorderStyle.None);
            this.infoTextBox.ForeColor = System.Drawing.Color.Green;
            this.infoTextBox.Location = new System.Drawing.Point(25, 6);
            this.infoTextBox.Name = StringTable.StringTable.GetStringByToken(800);
            SetReadOnly(this.infoTextBox, true);
            SetScrollBars(this.infoTextBox, System.Windows.Forms.RichTextBoxScrollBars.None);
            this.infoTextBox.Size = new System.Drawing.Size(602, 49);
            this.infoTextBox.TabIndex = 27;
            this.infoTextBox.Text = StringTable.StringTable.GetStringByToken(12936);
            this.confirmButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.confirmButton.Location = new System.Drawing.Point(476, 247);
            SetControlName(this.confirmButton, StringTable.StringTable.GetStringByToken(1462));
            this.confirmButton.Size = new System.Drawing.Size(83, 43);
            SetTabIndex(this.confirmButton, 15);
            this.confirmButton.Text = StringTable.StringTable.GetStringByToken(13074);
            this.confirmButton.UseVisualStyleBackColor = true;
            AddClickHandler(this.confirmButton, new System.EventHandler(this.ConfirmButton_Click));
            this.headerPanel.BackColor = GetHeaderColor();
            this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            SetLocation(this.headerPanel, new System.Drawing.Point(0, 56));
            SetControlName(this.headerPanel, StringTable.StringTable.GetStringByToken(9128));
            this.headerPanel.Size = new System.Drawing.Size(655, 56);
            this.headerPanel.TabIndex = 16;
            this.infoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.infoPanel.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.infoPanel.ColorBK = MakeColor(180, 180, 180);
            this.infoPanel.Controls.Add(this.infoTextBox);
            this.infoPanel.Location = new System.Drawing.Point(-16, 55);
            this.infoPanel.Name = StringTable.StringTable.GetStringByToken(778);
            this.infoPanel.Size = new System.Drawing.Size(593, 62);
            this.infoPanel.TabIndex = 17;
            SetAutoSize(this.firstLabel, true);
            SetLocation(this.firstLabel, new System.Drawing.Point(19, 50));
            SetControlName(this.firstLabel, StringTable.StringTable.GetStringByToken(5902));
            this.firstLabel.Size = new System.Drawing.Size(101, 12);
            SetTabIndex(this.firstLabel, 18);
            this.firstLabel.Text = StringTable.StringTable.GetStringByToken(13086);
            this.firstComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            SetFormattingEnabled(this.firstComboBox, true);
            this.firstComboBox.Location = new System.Drawing.Point(124, 46);
            SetControlName(this.firstComboBox, StringTable.StringTable.GetStringByToken(5842));
            SetSize(this.firstComboBox, new System.Drawing.Size(387, 20));
            SetTabIndex(this.firstComboBox, 19);
            SetPanelType(this.parameterPanel, CoreUI.AliType.Center);
            SetContentControl(this.parameterPanel, null);
            this.parameterPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.parameterPanel.BodyNoBackColor = false;
            this.parameterPanel.Controls.Add(this.clearButton);
            AddControl(this.parameterPanel.Controls, this.secondHelpButton);
            this.parameterPanel.Controls.Add(this.secondComboBox);
            this.parameterPanel.Controls.Add(this.secondLabel);
            ((System.Windows.Forms.Control.ControlCollection)(GetControls(this.parameterPanel))).Add(this.firstHelpButton);
            this.parameterPanel.Controls.Add(this.firstComboBox);
            AddControl(this.parameterPanel.Controls, this.firstLabel);
            this.parameterPanel.direction = CoreUI.Direction.Top;
            this.parameterPanel.Location = new System.Drawing.Point(11, 127);
            this.parameterPanel.Name = StringTable.StringTable.GetStringByToken(2772);
            SetSize(this.parameterPanel, new System.Drawing.Size(548, 111));
            SetTabIndex(this.parameterPanel, 0);
            SetTitleHeight(this.parameterPanel, 32);
            this.parameterPanel.TitleText = StringTable.StringTable.GetStringByToken(13110);
            this.parameterPanel.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
            this.parameterPanel.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
            this.parameterPanel.是否自动颜色 = false;
            SetTitleFillColor(this.parameterPanel, MakeColor(240, 240, 240));
            this.parameterPanel.边框颜色 = MakeColor(180, 180, 180);
            this.clearButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            SetLocation(this.clearButton, new System.Drawing.Point(0, 0));
            this.clearButton.Name = StringTable.StringTable.GetStringByToken(358);
            SetSize(this.clearButton, new System.Drawing.Size(37, 33));
            this.clearButton.TabIndex = 28;
            this.clearButton.Text = StringTable.StringTable.GetStringByToken(11666);
            this.clearButton.UseVisualStyleBackColor = true;
            this.clearButton.Click += new System.EventHandler(this.ClearButton_Click);
            SetAnchor(this.secondHelpButton, System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.secondHelpButton.BackgroundImage = ((System.Drawing.Image)(GetResourceObject(resources, StringTable.StringTable.GetStringByToken(13118))));
            this.secondHelpButton.HelpCon = this.secondComboBox;
            this.secondHelpButton.HelpText = StringTable.StringTable.GetStringByToken(13178);
            this.secondHelpButton.Location = new System.Drawing.Point(517, 73);
            this.secondHelpButton.Name = StringTable.StringTable.GetStringByToken(8214);
            SetSize(this.secondHelpButton, new System.Drawing.Size(24, 24));
            SetTabIndex(this.secondHelpButton, 27);
            this.secondHelpButton.Text = StringTable.StringTable.GetStringByToken(8214);
            this.secondComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            SetFormattingEnabled(this.secondComboBox, true);
            this.secondComboBox.Location = new System.Drawing.Point(124, 75);
            this.secondComboBox.Name = StringTable.StringTable.GetStringByToken(7044);
            this.secondComboBox.Size = new System.Drawing.Size(387, 20);
            SetTabIndex(this.secondComboBox, 26);
            this.secondLabel.AutoSize = true;
            SetLocation(this.secondLabel, new System.Drawing.Point(19, 79));
            this.secondLabel.Name = StringTable.StringTable.GetStringByToken(5864);
            this.secondLabel.Size = new System.Drawing.Size(101, 12);
            SetTabIndex(this.secondLabel, 25);
            this.secondLabel.Text = StringTable.StringTable.GetStringByToken(13354);
            SetAnchor(this.firstHelpButton, System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            SetBackgroundImage(this.firstHelpButton, ((System.Drawing.Image)(GetResourceObject(resources, StringTable.StringTable.GetStringByToken(12250)))));
            SetHelpControl(this.firstHelpButton, this.firstComboBox);
            this.firstHelpButton.HelpText = StringTable.StringTable.GetStringByToken(13378);
            this.firstHelpButton.Location = new System.Drawing.Point(517, 45);
            this.firstHelpButton.Name = StringTable.StringTable.GetStringByToken(8444);
            this.firstHelpButton.Size = new System.Drawing.Size(24, 24);
            this.firstHelpButton.TabIndex = 24;
            SetControlText(this.firstHelpButton, StringTable.StringTable.GetStringByToken(8444));
            this.manageButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            SetLocation(this.manageButton, new System.Drawing.Point(338, 247));
            SetControlName(this.manageButton, StringTable.StringTable.GetStringByToken(384));
            this.manageButton.Size = new System.Drawing.Size(90, 43);
            this.manageButton.TabIndex = 18;
            this.manageButton.Text = StringTable.StringTable.GetStringByToken(13478);
            this.manageButton.UseVisualStyleBackColor = true;
            this.manageButton.Click += new System.EventHandler(this.ManageButton_Click);
            SetAnchor(this.statusLabel, System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.statusLabel.AutoSize = true;
            SetFont(this.statusLabel, new System.Drawing.Font(StringTable.StringTable.GetStringByToken(13492), 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134))));
            this.statusLabel.ForeColor = MakeColor(0, 192, 0);
            this.statusLabel.Location = new System.Drawing.Point(430, 250);
            this.statusLabel.Name = StringTable.StringTable.GetStringByToken(6702);
            SetSize(this.statusLabel, new System.Drawing.Size(46, 38));
            SetTabIndex(this.statusLabel, 19);
            this.statusLabel.Text = StringTable.StringTable.GetStringByToken(13504);
            SetAutoScaleDimensions(this, new System.Drawing.SizeF(6F, 12F));
            SetAutoScaleMode(this, System.Windows.Forms.AutoScaleMode.Font);
            this.BackColor = MakeColor(250, 250, 250);
            SetClientSize(this, new System.Drawing.Size(569, 300));
            ((System.Windows.Forms.Control.ControlCollection)(GetFormControls(this))).Add(this.manageButton);
            this.Controls.Add(this.confirmButton);
            ((System.Windows.Forms.Control.ControlCollection)(GetFormControls(this))).Add(this.infoPanel);
            ((System.Windows.Forms.Control.ControlCollection)(GetFormControls(this))).Add(this.parameterPanel);
            ((System.Windows.Forms.Control.ControlCollection)(GetFormControls(this))).Add(this.statusLabel);
            this.Name = StringTable.StringTable.GetStringByToken(13510);
            this.Text = StringTable.StringTable.GetStringByToken(13526);
            SetTitle(this, StringTable.StringTable.GetStringByToken(13526));
            this.Controls.SetChildIndex(this.statusLabel, 0);
            this.Controls.SetChildIndex(this.parameterPanel, 0);
            this.Controls.SetChildIndex(this.infoPanel, 0);
            this.Controls.SetChildIndex(this.confirmButton, 0);
            this.Controls.SetChildIndex(this.manageButton, 0);
            ResumeControlLayout(this.infoPanel, false);
            this.parameterPanel.ResumeLayout(false);
            PerformControlLayout(this.parameterPanel);
            ResumeFormLayout(this, false);
            this.PerformLayout();
        }

        /// <summary>
        /// Runs Bootstrap3.StaticInitializer.Initialize once, before any instance or static member
        /// of this form is first used.
        /// </summary>
        static SettingsForm() {
            Bootstrap3.StaticInitializer.Initialize();
        }

        /// <summary>
        /// Returns the item collection, not the combo box; pass this result as the target of
        /// AddComboItems.
        /// </summary>
        internal static object GetComboItems(object target) {
            return ((System.Windows.Forms.ComboBox)(target)).Items;
        }

        /// <summary>
        /// Appends an object[] to an item collection in one AddRange call; any other array type
        /// fails the cast, and a null array throws.
        /// </summary>
        internal static void AddComboItems(object target, object items) {
            ((System.Windows.Forms.ComboBox.ObjectCollection)(target)).AddRange(((object[])(items)));
        }

        /// <summary>
        /// Blocks the caller until the form closes, then reports how it was closed.
        /// </summary>
        internal static System.Windows.Forms.DialogResult ShowDialogForm(object form) {
            return ((System.Windows.Forms.Form)(form)).ShowDialog();
        }

        internal static void SetControlText(object target, object value) {
            ((System.Windows.Forms.Control)(target)).Text = ((string)(value));
        }

        internal static void DisposeObject(object target) {
            ((System.IDisposable)(target)).Dispose();
        }

        /// <summary>
        /// Turns the handle back into its Type so the resource manager looks up resources named
        /// after SettingsForm.
        /// </summary>
        internal static System.Type ResolveType(System.RuntimeTypeHandle handle) {
            return System.Type.GetTypeFromHandle(handle);
        }

        /// <summary>
        /// Identical to SuspendFormLayout; both only suspend layout on the given control.
        /// </summary>
        internal static void SuspendControlLayout(object target) {
            ((System.Windows.Forms.Control)(target)).SuspendLayout();
        }

        internal static void SuspendFormLayout(object target) {
            ((System.Windows.Forms.Control)(target)).SuspendLayout();
        }

        internal static void SetBackColor(object target, System.Drawing.Color value) {
            ((System.Windows.Forms.Control)(target)).BackColor = value;
        }

        /// <summary>
        /// Casting to TextBoxBase lets this serve both TextBox and RichTextBox.
        /// </summary>
        internal static void SetBorderStyle(object target, System.Windows.Forms.BorderStyle value) {
            ((System.Windows.Forms.TextBoxBase)(target)).BorderStyle = value;
        }

        internal static void SetReadOnly(object target, bool value) {
            ((System.Windows.Forms.TextBoxBase)(target)).ReadOnly = value;
        }

        internal static void SetScrollBars(object target, System.Windows.Forms.RichTextBoxScrollBars value) {
            ((System.Windows.Forms.RichTextBox)(target)).ScrollBars = value;
        }

        internal static void SetControlName(object target, object value) {
            ((System.Windows.Forms.Control)(target)).Name = ((string)(value));
        }

        internal static void SetTabIndex(object target, int value) {
            ((System.Windows.Forms.Control)(target)).TabIndex = value;
        }

        internal static void AddClickHandler(object target, object handler) {
            ((System.Windows.Forms.Control)(target)).Click += ((System.EventHandler)(handler));
        }

        /// <summary>
        /// Fixed background colour for headerPanel.
        /// </summary>
        internal static System.Drawing.Color GetHeaderColor() {
            return System.Drawing.Color.DodgerBlue;
        }

        internal static void SetLocation(object target, System.Drawing.Point value) {
            ((System.Windows.Forms.Control)(target)).Location = value;
        }

        /// <summary>
        /// Alpha is always 255, and each component must be 0 to 255 or FromArgb throws
        /// ArgumentException; MakeColor(180, 180, 180) gives the opaque grey used for panel
        /// borders.
        /// </summary>
        internal static System.Drawing.Color MakeColor(int red, int green, int blue) {
            return System.Drawing.Color.FromArgb(red ,green ,blue);
        }

        internal static void SetAutoSize(object target, bool value) {
            ((System.Windows.Forms.Control)(target)).AutoSize = value;
        }

        internal static void SetFormattingEnabled(object target, bool value) {
            ((System.Windows.Forms.ListControl)(target)).FormattingEnabled = value;
        }

        internal static void SetSize(object target, System.Drawing.Size value) {
            ((System.Windows.Forms.Control)(target)).Size = value;
        }

        /// <summary>
        /// Like the other SkyTitlePanel helpers, this throws on any other control type.
        /// </summary>
        internal static void SetPanelType(object target, CoreUI.AliType value) {
            ((CoreUI.SkyTitlePanel)(target)).aliType = value;
        }

        /// <summary>
        /// Passing null, as InitializeComponent does, leaves AllCon empty; casting null to Control
        /// succeeds.
        /// </summary>
        internal static void SetContentControl(object target, object value) {
            ((CoreUI.SkyTitlePanel)(target)).AllCon = ((System.Windows.Forms.Control)(value));
        }

        /// <summary>
        /// The first argument must be a ControlCollection, such as the result of GetControls, not
        /// the parent control.
        /// </summary>
        internal static void AddControl(object collection, object control) {
            ((System.Windows.Forms.Control.ControlCollection)(collection)).Add(((System.Windows.Forms.Control)(control)));
        }

        internal static object GetControls(object target) {
            return ((System.Windows.Forms.Control)(target)).Controls;
        }

        internal static void SetTitleHeight(object target, int value) {
            ((CoreUI.SkyTitlePanel)(target)).TitleHeight = value;
        }

        internal static void SetTitleFillColor(object target, System.Drawing.Color value) {
            ((CoreUI.SkyTitlePanel)(target)).标题填充颜色 = value;
        }

        internal static void SetAnchor(object target, System.Windows.Forms.AnchorStyles value) {
            ((System.Windows.Forms.Control)(target)).Anchor = value;
        }

        internal static object GetResourceObject(object manager, object key) {
            // Returns null when the key is absent from an existing resource set, so the image cast
            // in InitializeComponent yields no background image instead of throwing.
            return ((System.Resources.ResourceManager)(manager)).GetObject(((string)(key)));
        }

        internal static void SetBackgroundImage(object target, object value) {
            ((System.Windows.Forms.Control)(target)).BackgroundImage = ((System.Drawing.Image)(value));
        }

        /// <summary>
        /// Pairs a help button with the control it describes; InitializeComponent links each help
        /// button to the combo box in its row.
        /// </summary>
        internal static void SetHelpControl(object target, object value) {
            ((CoreUI.Cons.baseCon.HelpButtion)(target)).HelpCon = ((System.Windows.Forms.Control)(value));
        }

        internal static void SetFont(object target, object value) {
            ((System.Windows.Forms.Control)(target)).Font = ((System.Drawing.Font)(value));
        }

        /// <summary>
        /// With AutoScaleMode.Font, this value records the font size the layout was designed at, so
        /// sizes scale when the actual font differs.
        /// </summary>
        internal static void SetAutoScaleDimensions(object target, System.Drawing.SizeF value) {
            ((System.Windows.Forms.ContainerControl)(target)).AutoScaleDimensions = value;
        }

        internal static void SetAutoScaleMode(object target, System.Windows.Forms.AutoScaleMode value) {
            ((System.Windows.Forms.ContainerControl)(target)).AutoScaleMode = value;
        }

        internal static void SetClientSize(object target, System.Drawing.Size value) {
            ((System.Windows.Forms.Form)(target)).ClientSize = value;
        }

        internal static object GetFormControls(object target) {
            return ((System.Windows.Forms.Control)(target)).Controls;
        }

        /// <summary>
        /// Sets the TitleCenForm caption, separate from Form.Text; InitializeComponent gives both
        /// the same string.
        /// </summary>
        internal static void SetTitle(object target, object value) {
            ((CoreUI.TitleCenForm)(target)).Title = ((string)(value));
        }

        /// <summary>
        /// With false, layout only resumes; for parameterPanel, InitializeComponent follows this
        /// with PerformControlLayout so one pass runs after all children are added.
        /// </summary>
        internal static void ResumeControlLayout(object target, bool performLayout) {
            ((System.Windows.Forms.Control)(target)).ResumeLayout(performLayout);
        }

        internal static void PerformControlLayout(object target) {
            ((System.Windows.Forms.Control)(target)).PerformLayout();
        }

        internal static void ResumeFormLayout(object target, bool performLayout) {
            ((System.Windows.Forms.Control)(target)).ResumeLayout(performLayout);
        }
    }
}
