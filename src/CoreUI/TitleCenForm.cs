using System.Drawing;
using System.Windows.Forms;

namespace CoreUI
{
	/// <summary>
	/// 带标题栏的居中窗体：窗体顶部是一条显示 Title 的标题栏，内容放在它下面。
	/// </summary>
	public class TitleCenForm : CenForm
	{
		private readonly Label titleLabel;

		public TitleCenForm()
		{
			titleLabel = new Label();
			titleLabel.Dock = DockStyle.Top;
			titleLabel.Height = 50;
			titleLabel.BackColor = Color.DodgerBlue;
			titleLabel.ForeColor = Color.White;
			titleLabel.Font = new Font(Font.FontFamily, 14f);
			titleLabel.Padding = new Padding(12, 0, 0, 0);
			titleLabel.TextAlign = ContentAlignment.MiddleLeft;
			Controls.Add(titleLabel);
		}

		/// <summary>标题栏上的文字</summary>
		public string Title
		{
			get { return titleLabel.Text; }
			set { titleLabel.Text = value; }
		}
	}
}
