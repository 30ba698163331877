using System.Drawing;
using System.Windows.Forms;

namespace LanriNex.CADBase.Tool.ZJDraw.MapForm
{
	/// <summary>
	/// 标签浏览窗：一个标签视图 labView1，调用处开在自己的窗旁，显示后 labView1.LoadLab 列出标签集的项。
	/// </summary>
	public class LabBrowseForm : Form
	{
		public LabView labView1;

		public LabBrowseForm()
		{
			labView1 = new LabView { Dock = DockStyle.Fill };
			Controls.Add(labView1);
			Text = "标签浏览";
			Size = new Size(340, 500);
			ShowInTaskbar = false;
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			StartPosition = FormStartPosition.Manual;
		}
	}
}
