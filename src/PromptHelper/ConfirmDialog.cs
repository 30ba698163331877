using System;
using System.Windows.Forms;

namespace PromptHelper
{
	/// <summary>
	/// 检查未通过时的确认框：显示错误数，用户选“忽略错误继续”则 IsClosing 为 true，选“返回修改”则为 false。
	/// </summary>
	class ConfirmDialog : CoreUI.CenForm{
		public bool IsClosing;

		public ConfirmDialog(int errorCount){
			Text = "检查未通过";
			Width = 360;
			Height = 160;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;

			Label message = new Label();
			message.Text = string.Format("检查结果中还有{0}处错误，是否忽略错误继续？", errorCount);
			message.SetBounds(12, 12, 320, 40);

			Button continueButton = new Button();
			continueButton.Text = "忽略错误继续";
			continueButton.SetBounds(100, 70, 110, 28);
			continueButton.Click += (s, e) => { IsClosing = true; isOK = true; Close(); };

			Button backButton = new Button();
			backButton.Text = "返回修改";
			backButton.SetBounds(220, 70, 110, 28);
			backButton.Click += (s, e) => { IsClosing = false; Close(); };

			Controls.Add(message);
			Controls.Add(continueButton);
			Controls.Add(backButton);
			CancelButton = backButton;
		}
	}
}
