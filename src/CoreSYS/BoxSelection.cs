using System.Windows.Forms;

namespace CoreSYS
{
	/// <summary>
	/// 下拉框选择校验：下拉框的文字须是它的一项。
	/// </summary>
	public static class BoxSelection
	{
		/// <summary>文字是下拉框的一项时为真；不是时，showHint 为真则在框下提示。</summary>
		public static bool isBoxSel(ComboBox box, bool showHint)
		{
			foreach (object item in box.Items)
			{
				if (item != null && item.ToString() == box.Text) return true;
			}
			if (showHint) Steep.SteepShowhd(box, "请从下拉列表中选择：" + box.Text + " 不是其中一项");
			return false;
		}

		/// <summary>同上，是其中一项时把文字写进 value。</summary>
		public static bool isBoxSel(ComboBox box, ref string value, bool showHint)
		{
			if (!isBoxSel(box, showHint)) return false;
			value = box.Text;
			return true;
		}

		/// <summary>文字是不小于 min 的整数时写进 value 并为真；不是时在框下提示。</summary>
		public static bool IsIntEdit(Control box, ref int value, int min)
		{
			if (!int.TryParse(box.Text, out int num))
			{
				Steep.SteepShowhd(box, "请输入整数：" + box.Text);
				return false;
			}
			if (num < min)
			{
				Steep.SteepShowhd(box, "不能小于 " + min);
				return false;
			}
			value = num;
			return true;
		}

		/// <summary>文字的半角长度：全角字符（汉字等）算 2，其余算 1</summary>
		public static int GetBJLeng(string text)
		{
			int n = 0;
			foreach (char c in text)
			{
				n += c > 0xFF ? 2 : 1;
			}
			return n;
		}
	}
}
