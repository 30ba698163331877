using System.Windows.Forms;

namespace LanriNex.Tool.Pols
{
	// 什么是环岛：hd、hdd、jshd 的说明
	public class HDForm : CoreUI.TitleCenForm
	{
		public const string Text说明 =
			"环岛（多面）：位置重叠的几个闭合图形组成一个“环岛”组，当作一个面。\r\n" +
			"外层的为外环，外环里直接包着的为内环（洞），洞里的又为外环；面的图形为外环减去内环。\r\n\r\n" +
			"创建环岛或多面（hd）：选择位置重叠的闭合图形，组成环岛；选中的图形已有一个环岛时，其余的加入那个环岛。\r\n" +
			"创建环岛面和环岛内地块（hdd）：同上，并把内环复制一份，作为环岛内的地块。\r\n" +
			"解散环岛或多面（jshd）：选中图形所在的环岛组删去，图形留着。";

		public HDForm()
		{
			Title = "什么是环岛";
			Text = Title;
			Width = 560;
			Height = 300;
			var text = new Label { Text = Text说明, Dock = DockStyle.Fill, Padding = new Padding(12) };
			Controls.Add(text);
			text.BringToFront();
		}
	}
}
