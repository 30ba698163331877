/*
 * Shows the shared building collection as a tree grouped by each building's 四至类别, and lets the
 * user reassign that value from a right-click menu. Every menu handler passes a string, fixed or
 * typed, to add数据, which writes it to the selected buildings, saves, and rebuilds the tree.
 */
using RalvoDor;using System;using System.Linq;using System.Windows.Forms;using System.Collections.Generic;

namespace ParcelBrowser
{
    internal partial class ParcelBrowserForm : CoreUI.TitleCenForm
    {
        public ParcelBrowserForm()
        {
            InitializeForm(this);
            this.InitializeComponent();
            this.skyTree1.isSels = true;
            FromlistToTree();
            this.skyTree1.NodeMouseClick+= new TreeNodeMouseClickEventHandler(this.click);
        }
		void click(object o,TreeNodeMouseClickEventArgs e)
		{
			if(e.Button==MouseButtons.Right)
			{
				TreeNode node=skyTree1.SelectedNode;
				// The menu opens only on a leaf node, which carries a building in Tag.
				if(node!=null&&node.Nodes.Count==0)
					this.contextMenuStrip1.Show(System.Windows.Forms.Control.MousePosition.X,System.Windows.Forms.Control.MousePosition.Y+15);
			}
		}
		void FromlistToTree()
		{
			skyTree1.Nodes.Clear();
			TreeNode f=null;
			TreeNode tn=new TreeNode(StringTable.StringTable.GetStringByToken(4474),0,0);
			// Drops buildings whose lx类型 matches one token, then groups the rest by the delegate's
			// equal-category test; each group's first item names it.
			foreach (var item in AppHost.AppContext.jz建筑.qb全部.Where(t=>t.lx类型!=StringTable.StringTable.GetStringByToken(4654)) .ToList().fz分组(delegate(jzw建筑物 a,jzw建筑物 b){return a.四至类别==b.四至类别;}))
		    {
				
				// A blank or whitespace-only category gets a fallback label, shown with the
				// group's count.
				var		fz=item[0].四至类别;if(fz.Trim()==""){fz=StringTable.StringTable.GetStringByToken(4482);};var it=new TreeNode(fz+StringTable.StringTable.GetStringByToken(4492)+item.Count+ StringTable.StringTable.GetStringByToken(4498),0,0);
				
				foreach (var i in item)
				{TreeNode subtn=new TreeNode(i.mc名称+StringTable.StringTable.GetStringByToken(4492)+i.dm代码 + StringTable.StringTable.GetStringByToken(4498),1,1);subtn.Tag=i;
				it.Nodes.Add(subtn);}
				// Categories listed in deffz go at the top level; the fallback group is held back;
				// all others nest under tn.
				if(jzw建筑物.deffz.Where(t=>t==fz).Count()!=0)skyTree1.Nodes.Add(it);else
				if(fz==StringTable.StringTable.GetStringByToken(4482))f=it;else
				tn.Nodes.Add(it);
		    }
			// Adding the held group here puts it after every other group under tn.
			if(f!=null)
			tn.Nodes.Add(f);
			// Expands only top-level nodes whose first child uses image 0, meaning a group node;
			// building leaves use image 1.
			skyTree1.Nodes.Add(tn);foreach (TreeNode i in skyTree1.Nodes)if(i.Nodes.Count>0&&i.Nodes[0].ImageIndex==0)i.Expand();
		}
		void add数据(string data)
		{
			foreach (var item in skyTree1.SelectedNodes) 
				((jzw建筑物)item.Tag).四至类别=data; 
			AppHost.AppContext.保存();
			// Rebuilding moves each edited building into its new group.
			FromlistToTree();
		}
		void toolStripMenuItem1_Click(object sender, System.EventArgs e)
		{
			add数据(StringTable.StringTable.GetStringByToken(4504));
		}
		void toolStripMenuItemAll_Click(object sender, System.EventArgs e)
		{
			add数据(StringTable.StringTable.GetStringByToken(4512));
		}
		void toolStripMenuItemA_Click(object sender, System.EventArgs e)
		{
			add数据(StringTable.StringTable.GetStringByToken(4520));
		}
		void toolStripMenuItemB_Click(object sender, System.EventArgs e)
		{
			add数据(StringTable.StringTable.GetStringByToken(4528));
		}
		void toolStripMenuItemC_Click(object sender, System.EventArgs e)
		{
			add数据(StringTable.StringTable.GetStringByToken(4536));
		}
		void toolStripMenuItemD_Click(object sender, System.EventArgs e)
		{
			add数据(StringTable.StringTable.GetStringByToken(4544));
		}

		void toolStripMenuItemE_Click(object sender, EventArgs e)
		{
			var a = new InputDialogs.InputDialog();
			a.ShowDialog(this);
			// A cancelled dialog leaves the data unchanged.
			if (a.Confirmed)
			{
				add数据(a.EnteredText);
			}
		}
	}
}
