using System.Windows.Forms;
using CoreUI.TabMenu;

namespace SkyGIS.MainUI
{
	/// <summary>
	/// 底部的选项卡窗（属性表等）：第一次 AddTab 时建窗（非模态），贴在屏幕下边；关窗前问各页的 TabCloseEvent，
	/// 有一页不允许就不关。关窗后 tabView 为 null，下次再建。
	/// </summary>
	public static class TabOpBottom
	{
		public delegate bool TabCloseHandler(int index, TabPar tab);

		public static TabView tabView;

		/// <summary>关一页前问：返回 false 则不关</summary>
		public static event TabCloseHandler TabCloseEvent;

		/// <summary>加一页并选到它；已有同名的页时只选到它，返回 false</summary>
		public static bool AddTab(string name, Control con)
		{
			if (tabView == null || tabView.IsDisposed)
			{
				tabView = new TabView { Text = "属性表" };
				var area = Screen.PrimaryScreen.WorkingArea;
				tabView.SetBounds(area.Left, area.Bottom - 320, area.Width, 320);
				tabView.FormClosing += OnClosing;
				tabView.FormClosed += (s, e) => tabView = null;
			}
			bool added = !tabView.SelectTab(name);
			if (added)
			{
				tabView.tabConX1.AddTab(name, con);
			}
			if (!tabView.Visible)
			{
				tabView.Show();
			}
			tabView.Activate();
			return added;
		}

		private static void OnClosing(object sender, FormClosingEventArgs e)
		{
			if (TabCloseEvent == null)
			{
				return;
			}
			var tabs = tabView.tabConX1.TabList;
			for (int i = 0; i < tabs.Count; i++)
			{
				foreach (TabCloseHandler ask in TabCloseEvent.GetInvocationList())
				{
					if (!ask(i, tabs[i]))
					{
						e.Cancel = true;
						return;
					}
				}
			}
		}
	}
}
