/*
 * Builds a fixed-size user control holding two titled panels, each with a check box and two
 * labels; every control name and caption comes from a StringTable lookup by token rather than a
 * literal.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CoreUI;

namespace SettingsPanels
{
    internal class SettingsPanel : UserControl
    {
        private IContainer components;

        public SettingsPanel()
        {
            InitializeComponent();
        }

        private CheckBox bottomCheckBox;

        private SkyTitlePanel bottomPanel;

        private Label bottomSecondLabel;

        private Label bottomFirstLabel;

        private SkyTitlePanel topPanel;

        private Label topSecondLabel;

        private Label topFirstLabel;

        private CheckBox topCheckBox;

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
            bottomCheckBox = new CheckBox();
            bottomPanel = new SkyTitlePanel();
            bottomFirstLabel = new Label();
            bottomSecondLabel = new Label();
            topPanel = new SkyTitlePanel();
            topCheckBox = new CheckBox();
            topFirstLabel = new Label();
            topSecondLabel = new Label();
            bottomPanel.SuspendLayout();
            topPanel.SuspendLayout();
            SuspendLayout();

            bottomCheckBox.AutoSize = true;
            bottomCheckBox.Location = new Point(9, 6);
            bottomCheckBox.Name = StringTable.StringTable.GetStringByToken(1414);
            bottomCheckBox.Size = new Size(84, 16);
            bottomCheckBox.TabIndex = 1;
            bottomCheckBox.Text = StringTable.StringTable.GetStringByToken(52256);
            bottomCheckBox.UseVisualStyleBackColor = true;

            bottomPanel.aliType = AliType.Center;
            bottomPanel.AllCon = null;
            bottomPanel.BodyNoBackColor = false;
            bottomPanel.Controls.Add(bottomSecondLabel);
            bottomPanel.Controls.Add(bottomFirstLabel);
            bottomPanel.Controls.Add(bottomCheckBox);
            bottomPanel.direction = Direction.LeftToRight;
            bottomPanel.Location = new Point(13, 121);
            bottomPanel.Name = StringTable.StringTable.GetStringByToken(2772);
            bottomPanel.Size = new Size(331, 111);
            bottomPanel.TabIndex = 2;
            bottomPanel.TitleHeight = 25;
            bottomPanel.TitleText = "";
            bottomPanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
            bottomPanel.字体颜色 = Color.FromArgb(0, 0, 0);
            bottomPanel.是否自动颜色 = false;
            bottomPanel.标题填充颜色 = Color.FromArgb(230, 230, 230);
            bottomPanel.边框颜色 = Color.FromArgb(180, 180, 180);

            bottomFirstLabel.AutoSize = true;
            bottomFirstLabel.Location = new Point(17, 38);
            bottomFirstLabel.Name = StringTable.StringTable.GetStringByToken(5864);
            bottomFirstLabel.Size = new Size(41, 12);
            bottomFirstLabel.TabIndex = 2;
            bottomFirstLabel.Text = StringTable.StringTable.GetStringByToken(52270);

            bottomSecondLabel.AutoSize = true;
            bottomSecondLabel.Location = new Point(17, 63);
            bottomSecondLabel.Name = StringTable.StringTable.GetStringByToken(6702);
            bottomSecondLabel.Size = new Size(41, 12);
            bottomSecondLabel.TabIndex = 3;
            bottomSecondLabel.Text = StringTable.StringTable.GetStringByToken(52280);

            topPanel.aliType = AliType.Center;
            topPanel.AllCon = null;
            topPanel.BodyNoBackColor = false;
            topPanel.Controls.Add(topSecondLabel);
            topPanel.Controls.Add(topFirstLabel);
            topPanel.Controls.Add(topCheckBox);
            topPanel.direction = Direction.LeftToRight;
            topPanel.Location = new Point(13, 10);
            topPanel.Name = StringTable.StringTable.GetStringByToken(3178);
            topPanel.Size = new Size(331, 95);
            topPanel.TabIndex = 3;
            topPanel.TitleHeight = 25;
            topPanel.TitleText = "";
            topPanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
            topPanel.字体颜色 = Color.FromArgb(0, 0, 0);
            topPanel.是否自动颜色 = false;
            topPanel.标题填充颜色 = Color.FromArgb(230, 230, 230);
            topPanel.边框颜色 = Color.FromArgb(180, 180, 180);

            topCheckBox.AutoSize = true;
            topCheckBox.Location = new Point(9, 6);
            topCheckBox.Name = StringTable.StringTable.GetStringByToken(7152);
            topCheckBox.Size = new Size(72, 16);
            topCheckBox.TabIndex = 1;
            topCheckBox.Text = StringTable.StringTable.GetStringByToken(52290);
            topCheckBox.UseVisualStyleBackColor = true;

            topFirstLabel.AutoSize = true;
            topFirstLabel.Location = new Point(17, 38);
            topFirstLabel.Name = StringTable.StringTable.GetStringByToken(7080);
            topFirstLabel.Size = new Size(41, 12);
            topFirstLabel.TabIndex = 2;
            topFirstLabel.Text = StringTable.StringTable.GetStringByToken(52270);

            topSecondLabel.AutoSize = true;
            topSecondLabel.Location = new Point(17, 63);
            topSecondLabel.Name = StringTable.StringTable.GetStringByToken(5902);
            topSecondLabel.Size = new Size(41, 12);
            topSecondLabel.TabIndex = 3;
            topSecondLabel.Text = StringTable.StringTable.GetStringByToken(52280);

            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(topPanel);
            Controls.Add(bottomPanel);
            Name = StringTable.StringTable.GetStringByToken(52302);
            Size = new Size(413, 246);
            bottomPanel.ResumeLayout(false);
            bottomPanel.PerformLayout();
            topPanel.ResumeLayout(false);
            topPanel.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// Runs Bootstrap3 initialization once, before the first instance is created or any static
        /// member is used.
        /// </summary>
        static SettingsPanel()
        {
            Bootstrap3.StaticInitializer.Initialize();
        }
    }
}
