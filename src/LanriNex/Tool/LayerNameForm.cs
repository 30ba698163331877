using System.Collections.Generic;
using System.Windows.Forms;

namespace LanriNex.Tool
{
	// 文本按距离拓扑到扩展属性：选写入的字段，及是否同时写文本、中心、引线的坐标
	public class LayerNameForm : FieldForm
	{
		public bool x0NaasPPlO;   // 确定
		public string Pxmay6HaR8; // 字段
		public bool ur2aU21gTi;   // 写文本位置 X/Y
		public bool BaIaJGyVic;   // 写文本中心 X/Y
		public bool mKXar9jfLX;   // 写引线点 X/Y
		public readonly ComboBox fieldBox;
		public readonly CheckBox textBox, centreBox, leaderBox;

		public LayerNameForm(List<string> names) : base("选择写入的字段")
		{
			fieldBox = AddCombo("字段", names);
			textBox = AddCheck("写入文本位置坐标");
			centreBox = AddCheck("写入文本中心坐标");
			leaderBox = AddCheck("写入引线坐标");
		}

		protected override bool Accept()
		{
			Pxmay6HaR8 = fieldBox.Text.Trim();
			if (Pxmay6HaR8 == "")
			{
				return false;
			}
			ur2aU21gTi = textBox.Checked;
			BaIaJGyVic = centreBox.Checked;
			mKXar9jfLX = leaderBox.Checked;
			return x0NaasPPlO = true;
		}
	}
}
