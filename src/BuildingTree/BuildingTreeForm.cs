/*
 * A dialog that shows non-vegetation buildings in a checkable tree, grouped by their 四至类别, and
 * ticks those whose dm代码 appears in the code string passed in. Groups whose category is listed in
 * jzw建筑物.deffz go at the top level. The others go under a "仅考虑所选四至情况" node, and the blank-category
 * group comes last there. Pressing OK collects the checked codes into SelectedCodes and sets
 * Accepted. Checking a node pushes its state down two levels and recomputes every ancestor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CoreSYS;
using CoreUI;
using RalvoDor;

namespace BuildingTree
{
	internal class BuildingTreeForm : CenForm
	{
		/// <param name="codes">已选的代码（":" 或 "," 隔开），打开时勾上</param>
		public BuildingTreeForm(string codes)
		{
			this.InitializeComponent();
			this.InitTree();
			var selected = codes.Split(new[] { ':', ',' }, StringSplitOptions.RemoveEmptyEntries);
			// Find with searchAllChildren returns the group nodes named "用作父用地" at any depth, and
			// the buildings are their direct children.
			foreach (TreeNode top in this.tv.Nodes.Find("用作父用地", true))
			{
				foreach (TreeNode child in top.Nodes)
				{
					if (child.Tag is jzw建筑物 building && selected.Contains(building.dm代码))
					{
						child.Checked = true;
					}
				}
			}
		}

		private void InitTree()
		{
			List<List<jzw建筑物>> list = DatServices.fz分组<jzw建筑物>((from t in AppHost.AppContext.jz建筑.qb全部
			where t.lx类型 != "植被"
			select t).ToList<jzw建筑物>(), (jzw建筑物 a, jzw建筑物 b) => a.四至类别 == b.四至类别);
			// Groups are ordered by the 优先级 of each group's first building.
			list.SortSky((List<jzw建筑物> a, List<jzw建筑物> b) => jzw建筑物.优先级(a[0]) > jzw建筑物.优先级(b[0]));
			this.tv.Nodes.Clear();
			TreeNode treeNode = null;
			TreeNode treeNode2 = new TreeNode("仅考虑所选四至情况", 0, 0);
			foreach (List<jzw建筑物> list2 in list)
			{
				string text = list2[0].四至类别;
				// A blank or whitespace-only category is relabelled, and the branch below then
				// uses that new label to hold the group back.
				if (text.Trim() == "")
				{
					text = "按总面积选取";
				}
				TreeNode treeNode3 = new TreeNode(text + " - " + list2.Count.ToString() + "个图班", 0, 0);
				treeNode3.Name = "用作父用地";
				foreach (jzw建筑物 building in list2)
				{
					TreeNode treeNode4 = building.GetTreeNode(1, null, true);
					treeNode4.Tag = building;
					treeNode3.Name = "用作父用地";
					treeNode3.Nodes.Add(treeNode4);
				}
				if (jzw建筑物.deffz.Where((string t) => t == text).Count<string>() != 0)
				{
					this.tv.Nodes.Add(treeNode3);
				}
				else if (text == "按总面积选取")
				{
					treeNode = treeNode3;
				}
				else
				{
					treeNode2.Nodes.Add(treeNode3);
				}
			}
			// The blank group is added only after the loop, so it always ends up as the last child
			// of treeNode2.
			if (treeNode != null)
			{
				treeNode2.Nodes.Add(treeNode);
			}
			this.tv.Nodes.Add(treeNode2);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			this.SelectedCodes = "";
			foreach (TreeNode treeNode in this.tv.Nodes.Find("用作父用地", true))
			{
				// A checked group contributes every one of its buildings, whatever their own check
				// state.
				if (treeNode.Checked)
				{
					foreach (TreeNode child in treeNode.Nodes)
					{
						jzw建筑物 building = child.Tag as jzw建筑物;
						this.SelectedCodes = this.SelectedCodes + building.dm代码 + ":";
					}
					continue;
				}
				foreach (TreeNode treeNode2 in treeNode.Nodes)
				{
					if (treeNode2.Checked)
					{
						jzw建筑物 building2 = treeNode2.Tag as jzw建筑物;
						this.SelectedCodes = this.SelectedCodes + building2.dm代码 + ":";
					}
				}
			}
			// Drops the trailing ":", so codes A and B give "A:B:" and then "A:B". With nothing
			// checked the result stays "".
			if (this.SelectedCodes != "")
			{
				this.SelectedCodes = this.SelectedCodes.Substring(0, this.SelectedCodes.Length - 1);
			}
			this.Accepted = true;
			base.Close();
		}

		private void tv_AfterCheck(object sender, TreeViewEventArgs e)
		{
			TreeNode node = e.Node;
			// Detaching the handler stops each Checked assignment below from firing this handler
			// again, which would recurse.
			this.tv.AfterCheck -= new TreeViewEventHandler(this.tv_AfterCheck);
			for (TreeNode parent = node.Parent; parent != null; parent = parent.Parent)
			{
				// A parent ends up checked only when every one of its children is checked, so
				// unchecking one building clears the mark on all of its ancestors.
				bool flag = true;
				foreach (TreeNode sibling in parent.Nodes)
				{
					if (!sibling.Checked)
					{
						flag = false;
					}
				}
				parent.Checked = flag;
			}
			// Only children and grandchildren are set, which covers the deepest case: the root
			// node, its groups and their buildings.
			foreach (TreeNode child in node.Nodes)
			{
				child.Checked = node.Checked;
				foreach (TreeNode grandchild in child.Nodes)
				{
					grandchild.Checked = node.Checked;
				}
			}
			this.tv.AfterCheck += new TreeViewEventHandler(this.tv_AfterCheck);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.btnOK = new Button();
			this.tv = new SkyTree();
			this.imageList1 = new ImageList(this.components);
			base.SuspendLayout();
			this.btnOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.btnOK.Location = new Point(230, 376);
			this.btnOK.Name = "btn确定";
			this.btnOK.Size = new Size(59, 35);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "确定";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.tv.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.tv.BseSelectedNode = null;
			this.tv.ImageIndex = 0;
			this.tv.ImageList = this.imageList1;
			this.tv.Location = new Point(12, 12);
			this.tv.Name = "tv";
			this.tv.SelectedImageIndex = 0;
			this.tv.Size = new Size(277, 357);
			this.tv.TabIndex = 1;
			this.tv.AfterCheck += new TreeViewEventHandler(this.tv_AfterCheck);
			this.imageList1.TransparentColor = Color.Transparent;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(301, 422);
			base.Controls.Add(this.tv);
			base.Controls.Add(this.btnOK);
			base.Name = "frmSingleSelectCheng";
			this.Text = "选择用作父用地的建筑物";
			base.ResumeLayout(false);
		}

		public string SelectedCodes;

		/// <summary>
		/// This is set only by OK, so closing the dialog any other way leaves it false.
		/// </summary>
		public bool Accepted;

		private IContainer components;

		private Button btnOK;

		private SkyTree tv;

		private ImageList imageList1;
	}
}
