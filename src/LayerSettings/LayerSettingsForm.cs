/*
 * A dialog that edits two values on RalvoDor.AppHost.AppContext: the text held in zrz绘制图层 and the
 * flag zrz绘制前清空. On Load, the form copies both into the combo box and the checkbox. If the stored
 * text is blank, it shows a default string from the string table instead. On OK, a blank entry is
 * refused with a message; otherwise the trimmed text and the checkbox state are written back,
 * accepted is set, the settings are saved with 保存, and the form closes. Each small static helper
 * wraps one property or call on a control passed as object, and InitializeComponent builds the
 * layout through them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CoreUI;
using CoreSYS;
namespace LayerSettings
{
	internal class LayerSettingsForm : CenForm
	{
		/// <summary>
		/// Starts false and becomes true only after OK passes validation, so a caller can tell
		/// acceptance from any other way of closing.
		/// </summary>
		public bool accepted;

		private IContainer components;

		private Button okButton;

		private SkyTitlePanel titlePanel;

		private ComboBox layerComboBox;

		private Label hintLabel;

		private CheckBox clearCheckBox;

		private SkyPanel tipPanel;

		private RichTextBox tipTextBox;

		[MethodImpl(MethodImplOptions.NoInlining)]
		static LayerSettingsForm()
		{
			// The static constructor runs this before the first instance is created or any static
			// member is used.
			Bootstrap3.StaticInitializer.Initialize();
		}

		public LayerSettingsForm()
		{
			InitializeComponent();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnOkButtonClick(object sender, EventArgs e)
		{
			// Trimming makes a whitespace-only entry such as "   " count as empty; the message is
			// shown against the combo box, and the early return leaves accepted false and the form
			// open.
			if (((string)LayerSettingsForm.GetText(this.layerComboBox)).Trim() == "")
			{
				CoreSYS.Steep.SteepShowhd(this.layerComboBox, StringTable.StringTable.GetStringByToken(79998));
				return;
			}
			((RalvoDor.记忆)LayerSettingsForm.GetAppSettings()).zrz绘制图层 = (string)LayerSettingsForm.TrimText(this.layerComboBox.Text);
			// Both values are assigned before the save below, so 保存 persists them together.
			RalvoDor.AppHost.AppContext.zrz绘制前清空 = LayerSettingsForm.IsChecked(this.clearCheckBox);
			this.accepted = true;
			((RalvoDor.序列化支持)LayerSettingsForm.GetAppSettings()).保存();
			base.Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFormLoad(object sender, EventArgs e)
		{
			// The stored text is shown untrimmed; only the blank check below trims it.
			this.layerComboBox.Text = RalvoDor.AppHost.AppContext.zrz绘制图层;
			LayerSettingsForm.SetChecked(this.clearCheckBox, RalvoDor.AppHost.AppContext.zrz绘制前清空);
			// The default put into the box here is not stored until the user presses OK.
			if ((string)LayerSettingsForm.TrimText(this.layerComboBox.Text) == "")
			{
				this.layerComboBox.Text = StringTable.StringTable.GetStringByToken(574);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			// InitializeComponent never assigns components, so this check is what skips the
			// Dispose call.
			if (disposing && this.components != null)
			{
				LayerSettingsForm.DisposeObject(this.components);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout is suspended on the title panel, tip panel and form before any control is
		/// configured. It is resumed in that same order, with a PerformLayout after the panel and
		/// after the form, so positions are computed once at the end.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.okButton = new Button();
			this.titlePanel = new SkyTitlePanel();
			this.hintLabel = new Label();
			this.layerComboBox = new ComboBox();
			this.clearCheckBox = new CheckBox();
			this.tipPanel = new SkyPanel();
			this.tipTextBox = new RichTextBox();
			this.titlePanel.SuspendLayout();
			LayerSettingsForm.SuspendPanelLayout(this.tipPanel);
			LayerSettingsForm.SuspendFormLayout(this);
			this.okButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			LayerSettingsForm.SetLocation(this.okButton, new Point(323, 147));
			this.okButton.Name = StringTable.StringTable.GetStringByToken(1462);
			this.okButton.Size = new Size(76, 41);
			this.okButton.TabIndex = 1;
			this.okButton.Text = StringTable.StringTable.GetStringByToken(80028);
			LayerSettingsForm.SetVisualStyleBackColor(this.okButton, true);
			this.okButton.Click += new EventHandler(this.OnOkButtonClick);
			LayerSettingsForm.SetAliType(this.titlePanel, AliType.Right);
			this.titlePanel.AllCon = null;
			this.titlePanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.titlePanel.BodyNoBackColor = false;
			this.titlePanel.Controls.Add(this.hintLabel);
			this.titlePanel.Controls.Add(this.layerComboBox);
			this.titlePanel.direction = Direction.Up;
			this.titlePanel.Location = new Point(12, 41);
			LayerSettingsForm.SetControlName(this.titlePanel, StringTable.StringTable.GetStringByToken(2772));
			this.titlePanel.Size = new Size(387, 93);
			this.titlePanel.TabIndex = 2;
			this.titlePanel.TitleHeight = 25;
			LayerSettingsForm.SetTitleText(this.titlePanel, StringTable.StringTable.GetStringByToken(80040));
			this.titlePanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
			this.titlePanel.字体颜色 = Color.FromArgb(0, 0, 0);
			this.titlePanel.是否自动颜色 = false;
			this.titlePanel.标题填充颜色 = Color.FromArgb(230, 230, 230);
			LayerSettingsForm.SetBorderColor(this.titlePanel, Color.FromArgb(180, 180, 180));
			this.hintLabel.AutoSize = true;
			this.hintLabel.ForeColor = Color.Gray;
			this.hintLabel.Location = new Point(21, 33);
			LayerSettingsForm.SetControlName(this.hintLabel, StringTable.StringTable.GetStringByToken(5902));
			LayerSettingsForm.SetSize(this.hintLabel, new Size(209, 12));
			LayerSettingsForm.SetTabIndex(this.hintLabel, 1);
			this.hintLabel.Text = StringTable.StringTable.GetStringByToken(80068);
			this.layerComboBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			LayerSettingsForm.SetFormattingEnabled(this.layerComboBox, true);
			this.layerComboBox.Location = new Point(21, 56);
			LayerSettingsForm.SetControlName(this.layerComboBox, StringTable.StringTable.GetStringByToken(5842));
			LayerSettingsForm.SetSize(this.layerComboBox, new Size(344, 20));
			this.layerComboBox.TabIndex = 0;
			this.clearCheckBox.AutoSize = true;
			LayerSettingsForm.SetLocation(this.clearCheckBox, new Point(15, 153));
			LayerSettingsForm.SetControlName(this.clearCheckBox, StringTable.StringTable.GetStringByToken(1414));
			this.clearCheckBox.Size = new Size(132, 16);
			LayerSettingsForm.SetTabIndex(this.clearCheckBox, 3);
			this.clearCheckBox.Text = StringTable.StringTable.GetStringByToken(80106);
			LayerSettingsForm.SetVisualStyleBackColor(this.clearCheckBox, true);
			this.tipPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			LayerSettingsForm.SetBackColor(this.tipPanel, LayerSettingsForm.MakeColor(255, 255, 128));
			this.tipPanel.ColorBK = Color.FromArgb(180, 180, 180);
			((Control.ControlCollection)LayerSettingsForm.GetControlCollection(this.tipPanel)).Add(this.tipTextBox);
			this.tipPanel.Location = new Point(-4, -1);
			this.tipPanel.Name = StringTable.StringTable.GetStringByToken(778);
			this.tipPanel.Size = new Size(416, 29);
			this.tipPanel.TabIndex = 40;
			this.tipTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.tipTextBox.BackColor = Color.FromArgb(255, 255, 192);
			this.tipTextBox.BorderStyle = BorderStyle.None;
			this.tipTextBox.ForeColor = Color.Red;
			this.tipTextBox.Location = new Point(12, 6);
			LayerSettingsForm.SetControlName(this.tipTextBox, StringTable.StringTable.GetStringByToken(800));
			this.tipTextBox.ReadOnly = true;
			this.tipTextBox.ScrollBars = RichTextBoxScrollBars.None;
			this.tipTextBox.Size = new Size(394, 16);
			this.tipTextBox.TabIndex = 27;
			LayerSettingsForm.SetText(this.tipTextBox, StringTable.StringTable.GetStringByToken(80128));
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(411, 197);
			LayerSettingsForm.AddControl(LayerSettingsForm.GetFormControls(this), this.tipPanel);
			base.Controls.Add(this.clearCheckBox);
			((Control.ControlCollection)LayerSettingsForm.GetFormControls(this)).Add(this.titlePanel);
			base.Controls.Add(this.okButton);
			base.Name = StringTable.StringTable.GetStringByToken(80206);
			this.Text = StringTable.StringTable.GetStringByToken(80224);
			LayerSettingsForm.AddLoadHandler(this, new EventHandler(this.OnFormLoad));
			LayerSettingsForm.ResumeControlLayout(this.titlePanel, false);
			this.titlePanel.PerformLayout();
			this.tipPanel.ResumeLayout(false);
			base.ResumeLayout(false);
			LayerSettingsForm.PerformControlLayout(this);
		}

		/// <summary>
		/// Both casts throw InvalidCastException if a is not a combo box item collection or b is
		/// not an object array.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddItems(object a, object b)
		{
			((ComboBox.ObjectCollection)a).AddRange((object[])b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetChecked(object a, bool b)
		{
			((CheckBox)a).Checked = b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetText(object a)
		{
			return ((Control)a).Text;
		}

		/// <summary>
		/// Returns the settings object as object; callers cast it to 记忆 or 序列化支持 depending on the
		/// member they need.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAppSettings()
		{
			return RalvoDor.AppHost.AppContext;
		}

		/// <summary>
		/// A null argument becomes a null string and throws NullReferenceException on Trim.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object TrimText(object a)
		{
			return ((string)a).Trim();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsChecked(object a)
		{
			return ((CheckBox)a).Checked;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DisposeObject(object a)
		{
			((IDisposable)a).Dispose();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SuspendPanelLayout(object a)
		{
			((Control)a).SuspendLayout();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SuspendFormLayout(object a)
		{
			((Control)a).SuspendLayout();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLocation(object a, Point b)
		{
			((Control)a).Location = b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetVisualStyleBackColor(object a, bool b)
		{
			((ButtonBase)a).UseVisualStyleBackColor = b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAliType(object a, AliType b)
		{
			((SkyTitlePanel)a).aliType = b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlName(object a, object b)
		{
			((Control)a).Name = (string)b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTitleText(object a, object b)
		{
			((SkyTitlePanel)a).TitleText = (string)b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetBorderColor(object a, Color b)
		{
			((SkyTitlePanel)a).边框颜色 = b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSize(object a, Size b)
		{
			((Control)a).Size = b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTabIndex(object a, int b)
		{
			((Control)a).TabIndex = b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFormattingEnabled(object a, bool b)
		{
			((ListControl)a).FormattingEnabled = b;
		}

		/// <summary>
		/// Uses the three-argument overload, so alpha is always 255 (opaque).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color MakeColor(int a, int b, int c)
		{
			return Color.FromArgb(a, b, c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetBackColor(object a, Color b)
		{
			((Control)a).BackColor = b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetControlCollection(object a)
		{
			return ((Control)a).Controls;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetText(object a, object b)
		{
			((Control)a).Text = (string)b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetFormControls(object a)
		{
			return ((Control)a).Controls;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddControl(object a, object b)
		{
			((Control.ControlCollection)a).Add((Control)b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddLoadHandler(object a, object b)
		{
			((Form)a).Load += (EventHandler)b;
		}

		/// <summary>
		/// Passing false defers layout, which is why InitializeComponent follows it with an
		/// explicit PerformLayout.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ResumeControlLayout(object a, bool b)
		{
			((Control)a).ResumeLayout(b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PerformControlLayout(object a)
		{
			((Control)a).PerformLayout();
		}
	}
}
