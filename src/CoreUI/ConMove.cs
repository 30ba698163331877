using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CoreUI
{
	/// <summary>
	/// 控件的动画节拍：登记的控件在未释放期间，每个节拍调用一次其函数（如表格高亮行的闪烁）；控件释放后自动去掉。
	/// </summary>
	public class ConMove
	{
		public static ConMove m = new ConMove();

		private readonly List<KeyValuePair<Control, Action>> cons = new List<KeyValuePair<Control, Action>>();
		private readonly Timer timer = new Timer { Interval = 200 };

		public ConMove()
		{
			timer.Tick += (s, e) => Tick();
		}

		/// <summary>登记控件与其每个节拍要做的事（同一对只登记一次）</summary>
		public void AddCon(Control con, Action fun)
		{
			if (!cons.Exists(t => t.Key == con && t.Value == fun))
			{
				cons.Add(new KeyValuePair<Control, Action>(con, fun));
			}
			timer.Enabled = true;
		}

		private void Tick()
		{
			cons.RemoveAll(t => t.Key.IsDisposed);
			if (cons.Count == 0)
			{
				timer.Enabled = false;
				return;
			}
			foreach (var con in cons.ToArray())
			{
				con.Value();
			}
		}
	}
}
