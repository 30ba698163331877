using System;
using System.Drawing;
using System.Windows.Forms;
using CoreUI;

namespace InputDialogs
{
	/// <summary>
	/// 输入一行文字（自定义的四至类别）：确定后 Confirmed 为 true，EnteredText 是输入的文字。
	/// </summary>
	public class InputDialog : CenForm
	{
		public bool Confirmed;

		public string EnteredText = "";

		public readonly TextBox TextBox = new TextBox();

		public readonly Button OkButton = new Button();

		public InputDialog()
		{
			var cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(222, 44), Size = new Size(70, 26) };
			TextBox.Location = new Point(12, 12);
			TextBox.Size = new Size(280, 21);
			OkButton.Text = "确定";
			OkButton.Location = new Point(146, 44);
			OkButton.Size = new Size(70, 26);
			OkButton.Click += OkButton_Click;
			Text = "输入";
			ClientSize = new Size(304, 80);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			AcceptButton = OkButton;
			CancelButton = cancel;
			Controls.AddRange(new Control[] { TextBox, OkButton, cancel });
		}

		void OkButton_Click(object sender, EventArgs e)
		{
			EnteredText = TextBox.Text.Trim();
			Confirmed = true;
			Close();
		}
	}
}
