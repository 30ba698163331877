using System.Drawing;
using System.Windows.Forms;
using CoreUI;

namespace LanriNex.Tool
{
	/// <summary>
	/// 替身：Excel分摊构面(按图层) 的对话框。它读的 Excel 分摊表的格式已经丢失，这里只说明这一点，
	/// 并指向按文字分摊的 CAD分摊构面(框选)（cadftgm，同一个 ApportionPolygon）
	/// </summary>
	public partial class FenDiForm : TitleCenForm
	{
		public FenDiForm()
		{
			Text = Title = "Excel分摊构面";
			Size = new Size(420, 200);
			Controls.Add(new Label
			{
				Text = "Excel 分摊表的格式已经丢失，此功能不可用。\n请在面内写“图层-面积”文字后用 CAD分摊构面(框选)（cadftgm）。",
				Location = new Point(12, 64),
				Size = new Size(390, 80)
			});
		}
	}
}
