using System.Windows.Forms;
using CoreSYS2;

namespace LanriNex.CADBase.Tool.ZJDraw.MapForm
{
	/// <summary>
	/// 标签视图：列出一个标签集的项（名称、值），下面是标签文本框 textBox1；
	/// 双击一项把它的引用 [名称] 插到文本框的光标处。
	/// </summary>
	public class LabView : UserControl
	{
		public TextBox textBox1;
		private readonly ListView list;

		public LabView()
		{
			list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
			list.Columns.Add("名称", 120);
			list.Columns.Add("值", 200);
			list.DoubleClick += (s, e) =>
			{
				if (list.SelectedItems.Count > 0)
				{
					string text = "[" + list.SelectedItems[0].Text + "]";
					int at = textBox1.SelectionStart;
					textBox1.Text = textBox1.Text.Insert(at, text);
					textBox1.SelectionStart = at + text.Length;
				}
			};
			textBox1 = new TextBox { Dock = DockStyle.Bottom, Multiline = true, Height = 120, ScrollBars = ScrollBars.Vertical };
			Controls.Add(list);
			Controls.Add(textBox1);
		}

		/// <summary>列出标签集 lab 的项</summary>
		public void LoadLab(AreaReport3 lab)
		{
			list.Items.Clear();
			foreach (DataLabel dat in lab.dats)
			{
				list.Items.Add(new ListViewItem(new[] { dat.name, dat.value }));
			}
		}
	}
}
