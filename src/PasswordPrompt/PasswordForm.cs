/*
 * Shows a small modal password dialog and records success in the static PasswordAccepted flag.
 * InitializeComponent builds the layout: an info panel, a panel holding a label and a masked text
 * box, and a confirm button, with texts looked up by numeric token from StringTable. When the
 * button is clicked, the entry is compared with a string built from the current year, hour and
 * minute; a match sets the flag and closes the form. Most of the remaining static methods cast an
 * object argument to a WinForms type and read or set a single property.
 */
using System.Runtime.CompilerServices;
using System;

using System.Windows.Forms;
using System.Drawing;


using CoreUI;

namespace PasswordPrompt
{
	internal class PasswordForm : CoreUI.TitleCenForm
	{
		/// <summary>
		/// Runs once, before the first instance is created or any static member of PasswordForm is
		/// used.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        static PasswordForm()
		{
			Bootstrap3.StaticInitializer.Initialize();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
		{
			Bootstrap2.Bootstrapper.Flush();
		}

		private System.ComponentModel.IContainer components;

		private CoreUI.SkyPanel panel1;
        private RichTextBox infoTextBox;
        private Label label1;
		private CoreUI.SkyPanel panel2;
		private TextBox textBox1;
		private Button button1;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool Enabled()
		{
			return true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsAllowed()
		{
			return true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool Disabled()
		{
			return false;
		}
		/// <summary>
		/// Static, so it is shared by every PasswordForm. This class only ever sets it to true and
		/// never clears it.
		/// </summary>
		public static bool PasswordAccepted;
		
		#region Windows Form Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
		{
			// When disposing is false, other managed objects are not touched; only the base class
			// cleanup runs.
			if (disposing && this.components != null)
			{
				DisposeObject(this.components);
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
		{
            this.panel1 = new CoreUI.SkyPanel();
            this.infoTextBox = new System.Windows.Forms.RichTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new CoreUI.SkyPanel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            SuspendControl(this.panel1);
            SuspendControl(this.panel2);
            this.SuspendLayout();
            // 
            // panel1
            // 
            SetAnchor(this.panel1, System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.panel1.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            SetPanelColor(this.panel1, System.Drawing.Color.FromArgb(180, 180, 180));
            this.panel1.Controls.Add(this.infoTextBox);
            this.panel1.Location = new System.Drawing.Point(0, 54);
            this.panel1.Name = StringTable.StringTable.GetStringByToken(778);
            this.panel1.Size = new System.Drawing.Size(346, 48);
            SetTabIndex(this.panel1, 20);
            // 
            // infoTextBox
            // 
            this.infoTextBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            SetBackColor(this.infoTextBox, System.Drawing.Color.FromArgb(192, 255, 192));
            SetBorderStyle(this.infoTextBox, System.Windows.Forms.BorderStyle.None);
            SetForeColor(this.infoTextBox, System.Drawing.Color.Green);
            SetLocation(this.infoTextBox, new System.Drawing.Point(12, 6));
            SetName(this.infoTextBox, StringTable.StringTable.GetStringByToken(800));
            SetReadOnly(this.infoTextBox, true);
            this.infoTextBox.ScrollBars = RichTextBoxScrollBars.None;
            SetSize(this.infoTextBox, new System.Drawing.Size(324, 35));
            this.infoTextBox.TabIndex = 27;
            SetText(this.infoTextBox, StringTable.StringTable.GetStringByToken(45030));
            // 
            // label1
            // 
            SetAutoSize(this.label1, true);
            SetLocation(this.label1, new System.Drawing.Point(16, 15));
            this.label1.Name = StringTable.StringTable.GetStringByToken(5902);
            SetSize(this.label1, new System.Drawing.Size(47, 12));
            this.label1.TabIndex = 21;
            this.label1.Text = StringTable.StringTable.GetStringByToken(45112);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            SetPanelColor(this.panel2, System.Drawing.Color.FromArgb(180, 180, 180));
            this.panel2.Controls.Add(this.textBox1);
            AddControl(this.panel2.Controls, this.label1);
            SetLocation(this.panel2, new System.Drawing.Point(24, 114));
            this.panel2.Name = StringTable.StringTable.GetStringByToken(4210);
            this.panel2.Size = new System.Drawing.Size(303, 46);
            SetTabIndex(this.panel2, 22);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(69, 11);
            SetName(this.textBox1, StringTable.StringTable.GetStringByToken(5812));
            SetPasswordChar(this.textBox1, '*');
            this.textBox1.Size = new System.Drawing.Size(221, 21);
            this.textBox1.TabIndex = 22;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.button1.Location = new System.Drawing.Point(260, 171);
            this.button1.Name = StringTable.StringTable.GetStringByToken(1462);
            this.button1.Size = new System.Drawing.Size(67, 35);
            this.button1.TabIndex = 23;
            SetText(this.button1, StringTable.StringTable.GetStringByToken(1480));
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // PasswordForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(339, 218);
            AddControl(this.Controls, this.button1);
            ((Control.ControlCollection)GetControls(this)).Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = StringTable.StringTable.GetStringByToken(45124);
            SetText(this, StringTable.StringTable.GetStringByToken(45148));
            SetTitle(this, StringTable.StringTable.GetStringByToken(45148));
            this.Load += new System.EventHandler(this.PasswordForm_Load);
            ((Control.ControlCollection)GetControls(this)).SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.panel2, 0);
            ((Control.ControlCollection)GetControls(this)).SetChildIndex(this.button1, 0);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            SetResumeLayout(this, false);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void button1_Click(object sender, EventArgs e)
		{
			if (ModifierKeys == Keys.Control)
			{
				PasswordForm.PasswordAccepted = true;
				this.Close();
				return;
			}
			// The expected entry comes from the format string for token 44994, filled with the
			// year, hour and minute in local time. It is built at click time, so the accepted
			// value changes every minute, and text typed before the minute rolls over no longer
			// matches.
			string text = (string)FormatText(StringTable.StringTable.GetStringByToken(44994), DateTime.Now.Year, GetNow().Hour, GetNow().Minute);
			// Exact ordinal comparison: case-sensitive, with no trimming of spaces.
			if (IsDifferent(GetControlText(this.textBox1), text))
			{
				// On a mismatch the form stays open, PasswordAccepted keeps its current value, and
				// the user can try again.
				MessageBox.Show(StringTable.StringTable.GetStringByToken(45016));
				return;
			}
			// The flag is set before Close, so code that reads it after the dialog closes sees the
			// result.
			PasswordForm.PasswordAccepted = true;
			this.Close();
		}
		#endregion
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void PasswordForm_Load(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// Returns local time, so the expected entry follows the machine's time zone and clock.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime GetNow()
		{
			return DateTime.Now;
		}
		/// <summary>
		/// Throws InvalidCastException if format is not a string, and FormatException if it uses a
		/// placeholder above {2}.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatText(object format, object arg0, object arg1, object arg2)
		{
			return string.Format((string)format, arg0, arg1, arg2);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlText(object control)
		{
			return ((Control)control).Text;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsDifferent(object left, object right)
		{
			// Uses string equality on values, not references; null and the empty string count as
			// different.
			return (string)left != (string)right;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object disposable)
		{
			((IDisposable)disposable).Dispose();
		}
		/// <summary>
		/// Each of the wrappers below casts its object argument to the type it needs, so passing
		/// the wrong type throws InvalidCastException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SuspendControl(object control)
		{
			((Control)control).SuspendLayout();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAnchor(object control, AnchorStyles anchor)
		{
			((Control)control).Anchor = anchor;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPanelColor(object panel, Color color)
		{
			((CoreUI.SkyPanel)panel).ColorBK = color;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabIndex(object control, int tabIndex)
		{
			((Control)control).TabIndex = tabIndex;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBackColor(object control, Color color)
		{
			((Control)control).BackColor = color;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBorderStyle(object textBox, BorderStyle borderStyle)
		{
			((TextBoxBase)textBox).BorderStyle = borderStyle;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetForeColor(object control, Color color)
		{
			((Control)control).ForeColor = color;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLocation(object control, Point location)
		{
			((Control)control).Location = location;
		}
		/// <summary>
		/// A null name passes through the string cast unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetName(object control, object name)
		{
			((Control)control).Name = (string)name;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetReadOnly(object textBox, bool readOnly)
		{
			((TextBoxBase)textBox).ReadOnly = readOnly;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSize(object control, Size size)
		{
			((Control)control).Size = size;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetText(object control, object text)
		{
			((Control)control).Text = (string)text;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoSize(object control, bool autoSize)
		{
			((Control)control).AutoSize = autoSize;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControl(object controls, object control)
		{
			((Control.ControlCollection)controls).Add((Control)control);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPasswordChar(object textBox, char passwordChar)
		{
			((TextBox)textBox).PasswordChar = passwordChar;
		}
		/// <summary>
		/// Returns the control's own collection, so Add and SetChildIndex calls made on the result
		/// change the form itself.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControls(object control)
		{
			return ((Control)control).Controls;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTitle(object form, object title)
		{
			((CoreUI.TitleCenForm)form).Title = (string)title;
		}
		/// <summary>
		/// Passing false resumes layout without forcing an immediate layout pass.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetResumeLayout(object control, bool performLayout)
		{
			((Control)control).ResumeLayout(performLayout);
		}
	}
}
