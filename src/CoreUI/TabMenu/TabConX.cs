using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CoreUI.TabMenu
{
	/// <summary>一页：名称和页上的控件</summary>
	public class TabPar
	{
		public string name;
		public Control con;
	}

	/// <summary>
	/// 多页的选项卡：TabList 与各页一一对应（同一顺序）。
	/// </summary>
	public class TabConX : TabControl
	{
		public readonly List<TabPar> TabList = new List<TabPar>();

		public void AddTab(string name, Control con)
		{
			TabList.Add(new TabPar { name = name, con = con });
			var page = new TabPage(name) { Name = name };
			con.Dock = DockStyle.Fill;
			page.Controls.Add(con);
			TabPages.Add(page);
			SelectedTab = page;
		}

		/// <summary>选到名为 name 的页；没有这页时返回 false</summary>
		public bool SelectTab(string name)
		{
			int i = TabList.FindIndex(t => t.name == name);
			if (i < 0)
			{
				return false;
			}
			SelectedIndex = i;
			return true;
		}

		/// <summary>关掉名为 name 的页；没有这页时返回 false</summary>
		public bool CloseTab(string name)
		{
			int i = TabList.FindIndex(t => t.name == name);
			if (i < 0)
			{
				return false;
			}
			TabList.RemoveAt(i);
			TabPage page = TabPages[i];
			// 活动控件在要关的页中时先移到选项卡上（Mono 关这页时另找活动控件，读到已关的页而出错）
			ContainerControl container = GetContainerControl() as ContainerControl;
			if (container != null && page.Contains(container.ActiveControl))
			{
				container.ActiveControl = this;
			}
			TabPages.RemoveAt(i);
			page.Dispose();
			return true;
		}

		/// <summary>选到某页时（序号、页）</summary>
		public event Action<int, TabPar> SelectTabEvent;

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (SelectTabEvent != null && SelectedIndex >= 0 && SelectedIndex < TabList.Count)
			{
				SelectTabEvent(SelectedIndex, TabList[SelectedIndex]);
			}
		}
	}
}
