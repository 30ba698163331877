using System.Drawing;
using System.Windows.Forms;

namespace SuperExcel
{
	/// <summary>
	/// 带标题的图层多选列表：上方一行写 Title，下面是 LaySelsView 的复选框。
	/// </summary>
	public class LaySelsViewTitle : LaySelsView
	{
		private readonly Label titleLabel;

		public LaySelsViewTitle()
		{
			titleLabel = new Label();
			titleLabel.Dock = DockStyle.Top;
			titleLabel.Height = 24;
			titleLabel.TextAlign = ContentAlignment.MiddleLeft;
			titleLabel.BackColor = Color.FromArgb(240, 240, 240);
			Controls.Add(titleLabel);
		}

		/// <summary>标题</summary>
		public string Title
		{
			get { return titleLabel.Text; }
			set { titleLabel.Text = value; }
		}
	}
}
