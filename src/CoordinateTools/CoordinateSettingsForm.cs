/*
 * A settings dialog for per-axis integer options and an XY swap flag, all stored on the shared
 * LanriNex.EngineContext.d object. Edits to the value controls and the swap checkbox, as well as
 * the Shown event, call UpdatePreview. UpdatePreview writes the entered values into the shared
 * object through ValidateInputs, builds a sample string from the current screen centre, then
 * restores the saved values in a finally block. The shared settings only keep the entered values
 * when OK succeeds: ValidateInputs runs again and Save is called on the shared object.
 */
namespace CoordinateTools
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using SkyGe.GisBase;
    using SkyGIS.Engine.CadDatOp;

    internal class CoordinateSettingsForm : Form
    {
        /// <summary>
        /// Set to true by OkButton_Click only after SaveSettings succeeds, just before the form
        /// closes, so a caller can read it afterwards to learn whether anything was saved.
        /// </summary>
        public bool SaveAccepted;
        private IContainer components;
        private CoreUI.SkyTitlePanel settingsTitlePanel;
        private CoreUI.SkyPanel yPanel;
        private TextBox keepDecimalsYTextBox;
        private Label keepDecimalsYLabel;
        private TextBox decimalPlacesYTextBox;
        private Label decimalPlacesYLabel;
        private TextBox sheetSizeYTextBox;
        private Label sheetSizeYLabel;
        private CoreUI.SkyPanel xPanel;
        private TextBox keepDecimalsXTextBox;
        private Label keepDecimalsXLabel;
        private TextBox decimalPlacesXTextBox;
        private Label decimalPlacesXLabel;
        private TextBox sheetSizeXTextBox;
        private Label sheetSizeXLabel;
        private PictureBox diagramPictureBox;
        private Label previewLabel;
        private Button defaultsButton;
        private CoreUI.SkyTitlePanel optionsTitlePanel;
        private CheckBox swapXYCheckBox;
        private TextBox removeYPrefixTextBox;
        private Label removeYPrefixLabel;
        private TextBox removeXPrefixTextBox;
        private Label removeXPrefixLabel;
        private Button okButton;

        private bool SaveSettings()
        {
            // If validation fails, Save is skipped, but fields that passed before the failing one
            // have already been written into the shared object.
            if (!ValidateInputs())
            {
                return false;
            }
            LanriNex.EngineContext.d.Save();
            return true;
        }

        /// <summary>
        /// Writes each field into the shared settings as soon as it parses, and stops at the first
        /// failure. The six size and decimal fields must be positive integers. After that, each
        /// axis's keep value may not exceed its decimal-places value. For example, with places X =
        /// 3 and keep X = 5, it shows a message, clamps the stored keep X to 3 and returns false.
        /// The swap flag is copied only when everything else passes.
        /// </summary>
        private bool ValidateInputs()
        {
            if (!ReadIntField(sheetSizeXTextBox, ref LanriNex.EngineContext.d.TFH分幅大小X))
            {
                return false;
            }
            if (!ReadIntField(decimalPlacesXTextBox, ref LanriNex.EngineContext.d.TFH小数点位X))
            {
                return false;
            }
            if (!ReadIntField(keepDecimalsXTextBox, ref LanriNex.EngineContext.d.TFH保留小数点X))
            {
                return false;
            }
            if (!ReadIntField(sheetSizeYTextBox, ref LanriNex.EngineContext.d.TFH分幅大小Y))
            {
                return false;
            }
            if (!ReadIntField(decimalPlacesYTextBox, ref LanriNex.EngineContext.d.TFH小数点位Y))
            {
                return false;
            }
            if (!ReadIntField(keepDecimalsYTextBox, ref LanriNex.EngineContext.d.TFH保留小数点Y))
            {
                return false;
            }
            if (LanriNex.EngineContext.d.TFH保留小数点X > LanriNex.EngineContext.d.TFH小数点位X)
            {
                CoreSYS.Steep.SteepShowhd(keepDecimalsXTextBox, StringTable.StringTable.GetStringByToken(3386));
                LanriNex.EngineContext.d.TFH保留小数点X = LanriNex.EngineContext.d.TFH小数点位X;
                return false;
            }
            if (LanriNex.EngineContext.d.TFH保留小数点Y > LanriNex.EngineContext.d.TFH小数点位Y)
            {
                CoreSYS.Steep.SteepShowhd(keepDecimalsYTextBox, StringTable.StringTable.GetStringByToken(3386));
                LanriNex.EngineContext.d.TFH保留小数点Y = LanriNex.EngineContext.d.TFH小数点位Y;
                return false;
            }
            // The prefix fields go through IsIntEdit with a third argument of 0 rather than
            // ReadIntField, so they are not held to the positive-only rule above.
            if (!CoreSYS.BoxSelection.IsIntEdit(removeXPrefixTextBox, ref LanriNex.EngineContext.d.TFH删除X前缀, 0))
            {
                return false;
            }
            if (!CoreSYS.BoxSelection.IsIntEdit(removeYPrefixTextBox, ref LanriNex.EngineContext.d.TFH删除Y前缀, 0))
            {
                return false;
            }
            LanriNex.EngineContext.d.TFH颠倒XY = swapXYCheckBox.Checked;
            return true;
        }

        /// <summary>
        /// Parses the control's text as an int. Text that is not an integer, or a value of zero or
        /// below, shows a message at that control and leaves value unchanged. For example, "abc",
        /// "0" and "-2" are rejected and "5" is stored.
        /// </summary>
        public static bool ReadIntField(Control control, ref int value)
        {
            int num;
            if (!int.TryParse(control.Text, out num))
            {
                CoreSYS.Steep.SteepShowhd(control, StringTable.StringTable.GetStringByToken(3412));
                return false;
            }
            if (num <= 0)
            {
                CoreSYS.Steep.SteepShowhd(control, StringTable.StringTable.GetStringByToken(3428));
                return false;
            }
            value = num;
            return true;
        }

        public CoordinateSettingsForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// ValidateInputs writes into shared state, so every value it can change is captured first
        /// and put back in finally. This means previewing never alters the live settings, even when
        /// validation stops partway, clamps a keep value, or GetTFH throws.
        /// </summary>
        private void UpdatePreview()
        {
            string str = null;
            BoundaryPoint center = SkyGIS.o.e.sv.屏幕中心点;
            var sizeX = LanriNex.EngineContext.d.TFH分幅大小X;
            var placesX = LanriNex.EngineContext.d.TFH小数点位X;
            var keepX = LanriNex.EngineContext.d.TFH保留小数点X;
            var sizeY = LanriNex.EngineContext.d.TFH分幅大小Y;
            var placesY = LanriNex.EngineContext.d.TFH小数点位Y;
            var keepY = LanriNex.EngineContext.d.TFH保留小数点Y;
            var prefixX = LanriNex.EngineContext.d.TFH删除X前缀;
            var prefixY = LanriNex.EngineContext.d.TFH删除Y前缀;
            var swapXY = LanriNex.EngineContext.d.TFH颠倒XY;
            try
            {
                // When validation fails, the label keeps its previous text; the failing field has
                // already shown its own message.
                if (this.ValidateInputs())
                {
                    // The sample area is a two-point list: the screen centre and a point offset by
                    // 0.1 in both x and y. It is passed with every setting, including TFH最大保留数量,
                    // which this form neither edits nor restores.
                    str = new SortBox(new List<BoundaryPoint> { center, new BoundaryPoint(center.x + 0.1, center.y + 0.1) }).GetTFH(LanriNex.EngineContext.d.TFH颠倒XY, LanriNex.EngineContext.d.TFH分幅大小X, LanriNex.EngineContext.d.TFH小数点位X, LanriNex.EngineContext.d.TFH保留小数点X, LanriNex.EngineContext.d.TFH分幅大小Y, LanriNex.EngineContext.d.TFH小数点位Y, LanriNex.EngineContext.d.TFH保留小数点Y, LanriNex.EngineContext.d.TFH删除X前缀, LanriNex.EngineContext.d.TFH删除Y前缀, LanriNex.EngineContext.d.TFH最大保留数量, StringTable.StringTable.GetStringByToken(3448));
                    this.previewLabel.Text = string.Format(StringTable.StringTable.GetStringByToken(3454), center.x, center.y, str);
                }
            }
            catch (Exception)
            {
                // Any exception from building the preview replaces only the result part of the
                // label with a fixed string; the centre coordinates are still shown.
                this.previewLabel.Text = string.Format(StringTable.StringTable.GetStringByToken(3454), center.x, center.y, StringTable.StringTable.GetStringByToken(3526));
            }
            finally
            {
                LanriNex.EngineContext.d.TFH分幅大小X = sizeX;
                LanriNex.EngineContext.d.TFH小数点位X = placesX;
                LanriNex.EngineContext.d.TFH保留小数点X = keepX;
                LanriNex.EngineContext.d.TFH分幅大小Y = sizeY;
                LanriNex.EngineContext.d.TFH小数点位Y = placesY;
                LanriNex.EngineContext.d.TFH保留小数点Y = keepY;
                LanriNex.EngineContext.d.TFH删除X前缀 = prefixX;
                LanriNex.EngineContext.d.TFH删除Y前缀 = prefixY;
                LanriNex.EngineContext.d.TFH颠倒XY = swapXY;
            }
        }

        private void SheetSizeXTextBox_TextChanged(object sender, EventArgs e)
        {
            this.UpdatePreview();
        }

        private void DecimalPlacesXTextBox_TextChanged(object sender, EventArgs e)
        {
            this.UpdatePreview();
        }

        private void KeepDecimalsXTextBox_TextChanged(object sender, EventArgs e)
        {
            this.UpdatePreview();
        }

        private void SheetSizeYTextBox_TextChanged(object sender, EventArgs e)
        {
            this.UpdatePreview();
        }

        private void DecimalPlacesYTextBox_TextChanged(object sender, EventArgs e)
        {
            this.UpdatePreview();
        }

        private void KeepDecimalsYTextBox_TextChanged(object sender, EventArgs e)
        {
            this.UpdatePreview();
        }

        private void SwapXYCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdatePreview();
        }

        /// <summary>
        /// Each assignment that changes a box's Text raises TextChanged and rebuilds the preview,
        /// while later boxes still hold their old values. Intermediate combinations can therefore
        /// trigger validation messages. The two prefix boxes are not reset here.
        /// </summary>
        private void DefaultsButton_Click(object sender, EventArgs e)
        {
            sheetSizeXTextBox.Text = StringTable.StringTable.GetStringByToken(3538);
            decimalPlacesXTextBox.Text = StringTable.StringTable.GetStringByToken(3550);
            keepDecimalsXTextBox.Text = StringTable.StringTable.GetStringByToken(3556);
            sheetSizeYTextBox.Text = StringTable.StringTable.GetStringByToken(3538);
            decimalPlacesYTextBox.Text = StringTable.StringTable.GetStringByToken(3562);
            keepDecimalsYTextBox.Text = StringTable.StringTable.GetStringByToken(3556);
            swapXYCheckBox.Checked = true;
        }

        /// <summary>
        /// Builds the first preview once the form is visible, using whatever text the boxes hold at
        /// that point.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
        {
            this.UpdatePreview();
        }

        private void RemoveXPrefixTextBox_TextChanged(object sender, EventArgs e)
        {
            this.UpdatePreview();
        }

        private void RemoveYPrefixTextBox_TextChanged(object sender, EventArgs e)
        {
            this.UpdatePreview();
        }

        /// <summary>
        /// If saving fails, the form stays open so the user can correct the field that showed the
        /// message.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            if (this.SaveSettings())
            {
                this.SaveAccepted = true;
                this.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and positions the controls with layout suspended, then resumes layout at the
        /// end. This is where every TextChanged, CheckedChanged, Click and Shown handler above is
        /// attached. Only the two prefix boxes and the preview label get initial text here; the six
        /// size and decimal boxes start empty.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CoordinateSettingsForm));
            this.optionsTitlePanel = new CoreUI.SkyTitlePanel();
            this.removeYPrefixTextBox = new TextBox();
            this.removeYPrefixLabel = new Label();
            this.removeXPrefixTextBox = new TextBox();
            this.removeXPrefixLabel = new Label();
            this.previewLabel = new Label();
            this.settingsTitlePanel = new CoreUI.SkyTitlePanel();
            this.swapXYCheckBox = new CheckBox();
            this.defaultsButton = new Button();
            this.yPanel = new CoreUI.SkyPanel();
            this.keepDecimalsYTextBox = new TextBox();
            this.keepDecimalsYLabel = new Label();
            this.decimalPlacesYTextBox = new TextBox();
            this.decimalPlacesYLabel = new Label();
            this.sheetSizeYTextBox = new TextBox();
            this.sheetSizeYLabel = new Label();
            this.xPanel = new CoreUI.SkyPanel();
            this.keepDecimalsXTextBox = new TextBox();
            this.keepDecimalsXLabel = new Label();
            this.decimalPlacesXTextBox = new TextBox();
            this.decimalPlacesXLabel = new Label();
            this.sheetSizeXTextBox = new TextBox();
            this.sheetSizeXLabel = new Label();
            this.diagramPictureBox = new PictureBox();
            this.okButton = new Button();
            this.optionsTitlePanel.SuspendLayout();
            this.settingsTitlePanel.SuspendLayout();
            this.yPanel.SuspendLayout();
            this.xPanel.SuspendLayout();
            ((ISupportInitialize) this.diagramPictureBox).BeginInit();
            base.SuspendLayout();
            this.optionsTitlePanel.aliType = CoreUI.AliType.Center;
            this.optionsTitlePanel.AllCon = null;
            this.optionsTitlePanel.BodyNoBackColor = false;
            this.optionsTitlePanel.Controls.Add(this.removeYPrefixTextBox);
            this.optionsTitlePanel.Controls.Add(this.removeYPrefixLabel);
            this.optionsTitlePanel.Controls.Add(this.removeXPrefixTextBox);
            this.optionsTitlePanel.Controls.Add(this.removeXPrefixLabel);
            this.optionsTitlePanel.Controls.Add(this.previewLabel);
            this.optionsTitlePanel.direction = CoreUI.Direction.Left;
            this.optionsTitlePanel.Location = new Point(12, 317);
            this.optionsTitlePanel.Name = StringTable.StringTable.GetStringByToken(3568);
            this.optionsTitlePanel.Size = new Size(512, 83);
            this.optionsTitlePanel.TabIndex = 34;
            this.optionsTitlePanel.TitleHeight = 25;
            this.optionsTitlePanel.TitleText = StringTable.StringTable.GetStringByToken(3600);
            this.optionsTitlePanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
            this.optionsTitlePanel.字体颜色 = Color.FromArgb(0, 0, 0);
            this.optionsTitlePanel.是否自动颜色 = false;
            this.optionsTitlePanel.标题填充颜色 = Color.FromArgb(192, 255, 192);
            this.optionsTitlePanel.边框颜色 = Color.FromArgb(180, 180, 180);
            this.removeYPrefixTextBox.BackColor = Color.FromArgb(250, 250, 250);
            this.removeYPrefixTextBox.Location = new Point(283, 55);
            this.removeYPrefixTextBox.Name = StringTable.StringTable.GetStringByToken(3658);
            this.removeYPrefixTextBox.Size = new Size(52, 21);
            this.removeYPrefixTextBox.TabIndex = 10;
            this.removeYPrefixTextBox.Text = StringTable.StringTable.GetStringByToken(3680);
            this.removeYPrefixTextBox.TextChanged += new EventHandler(this.RemoveYPrefixTextBox_TextChanged);
            this.removeYPrefixLabel.AutoSize = true;
            this.removeYPrefixLabel.BackColor = Color.FromArgb(250, 250, 250);
            this.removeYPrefixLabel.Location = new Point(202, 59);
            this.removeYPrefixLabel.Name = StringTable.StringTable.GetStringByToken(3686);
            this.removeYPrefixLabel.Size = new Size(179, 12);
            this.removeYPrefixLabel.TabIndex = 9;
            this.removeYPrefixLabel.Text = StringTable.StringTable.GetStringByToken(3704);
            this.removeXPrefixTextBox.BackColor = Color.FromArgb(250, 250, 250);
            this.removeXPrefixTextBox.Location = new Point(89, 55);
            this.removeXPrefixTextBox.Name = StringTable.StringTable.GetStringByToken(3748);
            this.removeXPrefixTextBox.Size = new Size(52, 21);
            this.removeXPrefixTextBox.TabIndex = 8;
            this.removeXPrefixTextBox.Text = StringTable.StringTable.GetStringByToken(3680);
            this.removeXPrefixTextBox.TextChanged += new EventHandler(this.RemoveXPrefixTextBox_TextChanged);
            this.removeXPrefixLabel.AutoSize = true;
            this.removeXPrefixLabel.BackColor = Color.FromArgb(250, 250, 250);
            this.removeXPrefixLabel.Location = new Point(8, 59);
            this.removeXPrefixLabel.Name = StringTable.StringTable.GetStringByToken(3768);
            this.removeXPrefixLabel.Size = new Size(179, 12);
            this.removeXPrefixLabel.TabIndex = 7;
            this.removeXPrefixLabel.Text = StringTable.StringTable.GetStringByToken(3786);
            this.previewLabel.AutoSize = true;
            this.previewLabel.BackColor = Color.FromArgb(250, 250, 250);
            this.previewLabel.ForeColor = Color.FromArgb(192, 0, 0);
            this.previewLabel.Location = new Point(8, 34);
            this.previewLabel.Name = StringTable.StringTable.GetStringByToken(3830);
            this.previewLabel.Size = new Size(365, 12);
            this.previewLabel.TabIndex = 0;
            this.previewLabel.Text = StringTable.StringTable.GetStringByToken(3848);
            this.settingsTitlePanel.aliType = CoreUI.AliType.Center;
            this.settingsTitlePanel.AllCon = null;
            this.settingsTitlePanel.BodyNoBackColor = false;
            this.settingsTitlePanel.Controls.Add(this.swapXYCheckBox);
            this.settingsTitlePanel.Controls.Add(this.defaultsButton);
            this.settingsTitlePanel.Controls.Add(this.yPanel);
            this.settingsTitlePanel.Controls.Add(this.xPanel);
            this.settingsTitlePanel.Controls.Add(this.diagramPictureBox);
            this.settingsTitlePanel.direction = CoreUI.Direction.Left;
            this.settingsTitlePanel.Location = new Point(12, 12);
            this.settingsTitlePanel.Name = StringTable.StringTable.GetStringByToken(3938);
            this.settingsTitlePanel.Size = new Size(512, 299);
            this.settingsTitlePanel.TabIndex = 33;
            this.settingsTitlePanel.TitleHeight = 25;
            this.settingsTitlePanel.TitleText = StringTable.StringTable.GetStringByToken(3970);
            this.settingsTitlePanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
            this.settingsTitlePanel.字体颜色 = Color.FromArgb(0, 0, 0);
            this.settingsTitlePanel.是否自动颜色 = false;
            this.settingsTitlePanel.标题填充颜色 = Color.FromArgb(192, 255, 192);
            this.settingsTitlePanel.边框颜色 = Color.FromArgb(180, 180, 180);
            this.swapXYCheckBox.AutoSize = true;
            this.swapXYCheckBox.BackColor = Color.FromArgb(250, 250, 250);
            this.swapXYCheckBox.ForeColor = Color.Red;
            this.swapXYCheckBox.Location = new Point(61, 5);
            this.swapXYCheckBox.Name = StringTable.StringTable.GetStringByToken(3990);
            this.swapXYCheckBox.Size = new Size(120, 16);
            this.swapXYCheckBox.TabIndex = 1;
            this.swapXYCheckBox.Tag = StringTable.StringTable.GetStringByToken(4012);
            this.swapXYCheckBox.Text = StringTable.StringTable.GetStringByToken(4018);
            this.swapXYCheckBox.UseVisualStyleBackColor = false;
            this.swapXYCheckBox.CheckedChanged += new EventHandler(this.SwapXYCheckBox_CheckedChanged);
            this.defaultsButton.BackColor = Color.FromArgb(250, 250, 250);
            this.defaultsButton.ForeColor = Color.Green;
            this.defaultsButton.Location = new Point(4, 2);
            this.defaultsButton.Name = StringTable.StringTable.GetStringByToken(332);
            this.defaultsButton.Size = new Size(51, 22);
            this.defaultsButton.TabIndex = 34;
            this.defaultsButton.Text = StringTable.StringTable.GetStringByToken(4040);
            this.defaultsButton.UseVisualStyleBackColor = false;
            this.defaultsButton.Click += new EventHandler(this.DefaultsButton_Click);
            this.yPanel.BackColor = Color.FromArgb(250, 250, 250);
            this.yPanel.ColorBK = Color.FromArgb(180, 180, 180);
            this.yPanel.Controls.Add(this.keepDecimalsYTextBox);
            this.yPanel.Controls.Add(this.keepDecimalsYLabel);
            this.yPanel.Controls.Add(this.decimalPlacesYTextBox);
            this.yPanel.Controls.Add(this.decimalPlacesYLabel);
            this.yPanel.Controls.Add(this.sheetSizeYTextBox);
            this.yPanel.Controls.Add(this.sheetSizeYLabel);
            this.yPanel.Location = new Point(0, 258);
            this.yPanel.Name = StringTable.StringTable.GetStringByToken(778);
            this.yPanel.Size = new Size(512, 41);
            this.yPanel.TabIndex = 7;
            this.keepDecimalsYTextBox.Location = new Point(422, 11);
            this.keepDecimalsYTextBox.Name = StringTable.StringTable.GetStringByToken(4050);
            this.keepDecimalsYTextBox.Size = new Size(70, 21);
            this.keepDecimalsYTextBox.TabIndex = 6;
            this.keepDecimalsYTextBox.TextChanged += new EventHandler(this.KeepDecimalsYTextBox_TextChanged);
            this.keepDecimalsYLabel.AutoSize = true;
            this.keepDecimalsYLabel.Location = new Point(327, 15);
            this.keepDecimalsYLabel.Name = StringTable.StringTable.GetStringByToken(4070);
            this.keepDecimalsYLabel.Size = new Size(101, 12);
            this.keepDecimalsYLabel.TabIndex = 5;
            this.keepDecimalsYLabel.Text = StringTable.StringTable.GetStringByToken(4086);
            this.decimalPlacesYTextBox.Location = new Point(241, 11);
            this.decimalPlacesYTextBox.Name = StringTable.StringTable.GetStringByToken(4106);
            this.decimalPlacesYTextBox.Size = new Size(69, 21);
            this.decimalPlacesYTextBox.TabIndex = 4;
            this.decimalPlacesYTextBox.TextChanged += new EventHandler(this.DecimalPlacesYTextBox_TextChanged);
            this.decimalPlacesYLabel.AutoSize = true;
            this.decimalPlacesYLabel.Location = new Point(181, 15);
            this.decimalPlacesYLabel.Name = StringTable.StringTable.GetStringByToken(4126);
            this.decimalPlacesYLabel.Size = new Size(65, 12);
            this.decimalPlacesYLabel.TabIndex = 3;
            this.decimalPlacesYLabel.Text = StringTable.StringTable.GetStringByToken(4142);
            this.sheetSizeYTextBox.Location = new Point(92, 11);
            this.sheetSizeYTextBox.Name = StringTable.StringTable.GetStringByToken(4156);
            this.sheetSizeYTextBox.Size = new Size(70, 21);
            this.sheetSizeYTextBox.TabIndex = 2;
            this.sheetSizeYTextBox.TextChanged += new EventHandler(this.SheetSizeYTextBox_TextChanged);
            this.sheetSizeYLabel.AutoSize = true;
            this.sheetSizeYLabel.Location = new Point(7, 15);
            this.sheetSizeYLabel.Name = StringTable.StringTable.GetStringByToken(4176);
            this.sheetSizeYLabel.Size = new Size(89, 12);
            this.sheetSizeYLabel.TabIndex = 1;
            this.sheetSizeYLabel.Text = StringTable.StringTable.GetStringByToken(4192);
            this.xPanel.BackColor = Color.FromArgb(250, 250, 250);
            this.xPanel.ColorBK = Color.FromArgb(180, 180, 180);
            this.xPanel.Controls.Add(this.keepDecimalsXTextBox);
            this.xPanel.Controls.Add(this.keepDecimalsXLabel);
            this.xPanel.Controls.Add(this.decimalPlacesXTextBox);
            this.xPanel.Controls.Add(this.decimalPlacesXLabel);
            this.xPanel.Controls.Add(this.sheetSizeXTextBox);
            this.xPanel.Controls.Add(this.sheetSizeXLabel);
            this.xPanel.Location = new Point(0, 218);
            this.xPanel.Name = StringTable.StringTable.GetStringByToken(4210);
            this.xPanel.Size = new Size(512, 41);
            this.xPanel.TabIndex = 6;
            this.keepDecimalsXTextBox.Location = new Point(422, 11);
            this.keepDecimalsXTextBox.Name = StringTable.StringTable.GetStringByToken(4232);
            this.keepDecimalsXTextBox.Size = new Size(70, 21);
            this.keepDecimalsXTextBox.TabIndex = 6;
            this.keepDecimalsXTextBox.TextChanged += new EventHandler(this.KeepDecimalsXTextBox_TextChanged);
            this.keepDecimalsXLabel.AutoSize = true;
            this.keepDecimalsXLabel.Location = new Point(327, 15);
            this.keepDecimalsXLabel.Name = StringTable.StringTable.GetStringByToken(4252);
            this.keepDecimalsXLabel.Size = new Size(101, 12);
            this.keepDecimalsXLabel.TabIndex = 5;
            this.keepDecimalsXLabel.Text = StringTable.StringTable.GetStringByToken(4086);
            this.decimalPlacesXTextBox.Location = new Point(241, 11);
            this.decimalPlacesXTextBox.Name = StringTable.StringTable.GetStringByToken(4268);
            this.decimalPlacesXTextBox.Size = new Size(69, 21);
            this.decimalPlacesXTextBox.TabIndex = 4;
            this.decimalPlacesXTextBox.TextChanged += new EventHandler(this.DecimalPlacesXTextBox_TextChanged);
            this.decimalPlacesXLabel.AutoSize = true;
            this.decimalPlacesXLabel.Location = new Point(181, 15);
            this.decimalPlacesXLabel.Name = StringTable.StringTable.GetStringByToken(4288);
            this.decimalPlacesXLabel.Size = new Size(65, 12);
            this.decimalPlacesXLabel.TabIndex = 3;
            this.decimalPlacesXLabel.Text = StringTable.StringTable.GetStringByToken(4142);
            this.sheetSizeXTextBox.Location = new Point(92, 11);
            this.sheetSizeXTextBox.Name = StringTable.StringTable.GetStringByToken(4304);
            this.sheetSizeXTextBox.Size = new Size(70, 21);
            this.sheetSizeXTextBox.TabIndex = 2;
            this.sheetSizeXTextBox.TextChanged += new EventHandler(this.SheetSizeXTextBox_TextChanged);
            this.sheetSizeXLabel.AutoSize = true;
            this.sheetSizeXLabel.Location = new Point(7, 15);
            this.sheetSizeXLabel.Name = StringTable.StringTable.GetStringByToken(4324);
            this.sheetSizeXLabel.Size = new Size(89, 12);
            this.sheetSizeXLabel.TabIndex = 1;
            this.sheetSizeXLabel.Text = StringTable.StringTable.GetStringByToken(4342);
            this.diagramPictureBox.BackColor = Color.FromArgb(250, 250, 250);
            this.diagramPictureBox.Image = (Image) resources.GetObject(StringTable.StringTable.GetStringByToken(4360));
            this.diagramPictureBox.Location = new Point(4, 33);
            this.diagramPictureBox.Name = StringTable.StringTable.GetStringByToken(4398);
            this.diagramPictureBox.Size = new Size(501, 178);
            this.diagramPictureBox.TabIndex = 5;
            this.diagramPictureBox.TabStop = false;
            this.okButton.Location = new Point(449, 408);
            this.okButton.Name = StringTable.StringTable.GetStringByToken(1462);
            this.okButton.Size = new Size(75, 35);
            this.okButton.TabIndex = 35;
            this.okButton.Text = StringTable.StringTable.GetStringByToken(1480);
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.OkButton_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(542, 454);
            base.Controls.Add(this.okButton);
            base.Controls.Add(this.optionsTitlePanel);
            base.Controls.Add(this.settingsTitlePanel);
            base.Name = StringTable.StringTable.GetStringByToken(4424);
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = StringTable.StringTable.GetStringByToken(4452);
            base.Shown += new EventHandler(this.Form_Shown);
            this.optionsTitlePanel.ResumeLayout(false);
            this.optionsTitlePanel.PerformLayout();
            this.settingsTitlePanel.ResumeLayout(false);
            this.settingsTitlePanel.PerformLayout();
            this.yPanel.ResumeLayout(false);
            this.yPanel.PerformLayout();
            this.xPanel.ResumeLayout(false);
            this.xPanel.PerformLayout();
            ((ISupportInitialize) this.diagramPictureBox).EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Calls Bootstrap3.StaticInitializer.Initialize once, before the type is first used.
        /// </summary>
        static CoordinateSettingsForm()
        {
            Bootstrap3.StaticInitializer.Initialize();
        }
    }
}
