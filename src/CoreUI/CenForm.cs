using System.Windows.Forms;

namespace CoreUI
{
	/// <summary>
	/// 居中窗体：产品对话框的基类，在父窗体中间打开；isOK 记下用户是否确认。
	/// </summary>
	public class CenForm : Form
	{
		/// <summary>用户是否确认</summary>
		public bool isOK;

		public CenForm()
		{
			InitializeForm(this);
		}

		/// <summary>
		/// 初始化对话框的样式：在父窗体中间打开，不显示图标，不进任务栏。
		/// </summary>
		public static void InitializeForm(Form form)
		{
			form.StartPosition = FormStartPosition.CenterParent;
			form.ShowIcon = false;
			form.ShowInTaskbar = false;
		}
	}
}
