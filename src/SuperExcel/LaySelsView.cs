using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SuperExcel
{
	/// <summary>
	/// 图层多选列表：每个名称（namesText）一个复选框，每行 Xnum 个；SelCheck 勾选，GetSelNamesText 取勾选的名称。
	/// </summary>
	public class LaySelsView : UserControl
	{
		/// <summary>放复选框的区域</summary>
		protected readonly Panel 列表;

		private readonly List<CheckBox> boxes = new List<CheckBox>();

		private List<string> texts = new List<string>();

		private int xnum = 5;

		/// <summary>与 namesText 一一对应的对象</summary>
		public List<object> names = new List<object>();

		public LaySelsView()
		{
			列表 = new Panel();
			列表.Dock = DockStyle.Fill;
			列表.AutoScroll = true;
			列表.Resize += (s, e) => 排列();
			Controls.Add(列表);
		}

		/// <summary>每行的个数</summary>
		public int Xnum
		{
			get { return xnum; }
			set { xnum = value < 1 ? 1 : value; 排列(); }
		}

		/// <summary>列出的名称；设置时重建复选框，原来的勾选清除</summary>
		public List<string> namesText
		{
			get { return texts; }
			set
			{
				texts = value ?? new List<string>();
				列表.SuspendLayout();
				列表.Controls.Clear();
				boxes.Clear();
				foreach (string text in texts)
				{
					CheckBox box = new CheckBox();
					box.Text = text;
					box.AutoEllipsis = true;
					boxes.Add(box);
					列表.Controls.Add(box);
				}
				排列();
				列表.ResumeLayout();
			}
		}

		/// <summary>
		/// 把名称在 names 中的复选框设为 check。
		/// </summary>
		public void SelCheck(bool check, string[] names)
		{
			foreach (CheckBox box in boxes.Where(b => names.Contains(b.Text)))
			{
				box.Checked = check;
			}
		}

		/// <summary>
		/// 勾选的名称，按列出的顺序。
		/// </summary>
		public List<string> GetSelNamesText()
		{
			return boxes.Where(b => b.Checked).Select(b => b.Text).ToList();
		}

		private void 排列()
		{
			int width = (列表.ClientSize.Width - 8) / xnum;
			for (int i = 0; i < boxes.Count; i++)
			{
				boxes[i].SetBounds(4 + i % xnum * width, 4 + i / xnum * 22 + 列表.AutoScrollPosition.Y, width, 20);
			}
		}
	}
}
