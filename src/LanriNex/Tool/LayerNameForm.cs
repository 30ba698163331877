using System.Collections.Generic;
using System.Windows.Forms;

namespace LanriNex.Tool
{
	// 文本按距离拓扑到扩展属性：选写入的字段，及是否同时写文本、中心、引线的坐标
	public class LayerNameForm : FieldForm
	{
		public bool Confirmed;   // 确定
		public string FieldName; // 字段
		public bool WriteTextPosition;   // 写文本位置 X/Y
		public bool WriteTextCentre;   // 写文本中心 X/Y
		public bool WriteLeaderPoint;   // 写引线点 X/Y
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
			FieldName = fieldBox.Text.Trim();
			if (FieldName == "")
			{
				return false;
			}
			WriteTextPosition = textBox.Checked;
			WriteTextCentre = centreBox.Checked;
			WriteLeaderPoint = leaderBox.Checked;
			return Confirmed = true;
		}
	}
}
