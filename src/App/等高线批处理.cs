using System.Drawing;
using System.Windows.Forms;
using CoreUI;

namespace App
{
	/// <summary>
	/// 替身：等高线标高批处理的对话框。它的做法（怎样取等高线、按什么次序赋标高）在检出的代码里没有，
	/// 这里只说明这一点
	/// </summary>
	public class 等高线批处理 : TitleCenForm
	{
		public 等高线批处理()
		{
			Text = Title = "等高线标高批处理";
			Size = new Size(420, 180);
			Controls.Add(new Label { Text = "等高线标高批处理的做法已经丢失，此功能不可用。", Location = new Point(12, 64), Size = new Size(390, 60) });
		}
	}
}
