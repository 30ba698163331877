using System.Windows.Forms;
using CoreUI.TabMenu;

namespace SkyGIS.MainUI
{
	/// <summary>
	/// 右侧的选项卡窗：第一次 AddTab 时建窗（非模态），关窗后 tabView 为 null，下次再建。
	/// </summary>
	public static class TabOpRight
	{
		public static TabView tabView;

		/// <summary>加一页并选到它</summary>
		public static void AddTab(string name, Control con)
		{
			if (tabView == null || tabView.IsDisposed)
			{
				tabView = new TabView();
				tabView.FormClosed += (s, e) => tabView = null;
			}
			tabView.tabConX1.AddTab(name, con);
			if (!tabView.Visible)
			{
				tabView.Show();
			}
			tabView.Activate();
		}
	}

	/// <summary>右侧选项卡窗：贴在屏幕右边</summary>
	public class TabView : Form
	{
		public readonly TabConX tabConX1 = new TabConX { Dock = DockStyle.Fill };

		public TabView()
		{
			Text = "属性";
			StartPosition = FormStartPosition.Manual;
			ShowInTaskbar = false;
			var area = Screen.PrimaryScreen.WorkingArea;
			SetBounds(area.Right - 520, area.Top, 520, area.Height);
			Controls.Add(tabConX1);
		}

		public bool SelectTab(string name)
		{
			return tabConX1.SelectTab(name);
		}

		public void CloseTab(string name)
		{
			tabConX1.CloseTab(name);
		}

		/// <summary>选到放着 con 的页</summary>
		public bool SelectTab(Control con)
		{
			TabPar tab = tabConX1.TabList.Find(t => t.con == con);
			return tab != null && tabConX1.SelectTab(tab.name);
		}

		/// <summary>关掉放着 con 的页</summary>
		public void CloseTab(Control con)
		{
			TabPar tab = tabConX1.TabList.Find(t => t.con == con);
			if (tab != null)
			{
				tabConX1.CloseTab(tab.name);
			}
		}

		/// <summary>关掉所有页</summary>
		public void CloseTabAll()
		{
			while (tabConX1.TabList.Count > 0)
			{
				tabConX1.CloseTab(tabConX1.TabList[0].name);
			}
		}
	}
}
