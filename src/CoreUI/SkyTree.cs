using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CoreUI
{
	/// <summary>
	/// 树控件：isSels 为 true 时可按住 Ctrl 点选多个节点，SelectedNodes 是选中的节点。
	/// </summary>
	public class SkyTree : TreeView
	{
		/// <summary>是否允许多选</summary>
		public bool isSels;

		private readonly List<TreeNode> selectedNodes = new List<TreeNode>();

		public SkyTree()
		{
			HideSelection = false;
		}

		/// <summary>选中的节点（单选时是当前节点）</summary>
		public List<TreeNode> SelectedNodes
		{
			get
			{
				if (!isSels)
				{
					return SelectedNode == null ? new List<TreeNode>() : new List<TreeNode> { SelectedNode };
				}
				selectedNodes.RemoveAll(t => t.TreeView != this);
				return new List<TreeNode>(selectedNodes);
			}
		}

		/// <summary>当前节点</summary>
		public TreeNode BseSelectedNode
		{
			get { return SelectedNode; }
			set { SelectedNode = value; }
		}

		protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
		{
			if (isSels && e.Button == MouseButtons.Left)
			{
				if ((ModifierKeys & Keys.Control) == 0)
				{
					foreach (TreeNode node in selectedNodes)
					{
						Mark(node, false);
					}
					selectedNodes.Clear();
				}
				if (selectedNodes.Remove(e.Node))
				{
					Mark(e.Node, false);
				}
				else
				{
					selectedNodes.Add(e.Node);
					Mark(e.Node, true);
				}
			}
			base.OnNodeMouseClick(e);
		}

		private static void Mark(TreeNode node, bool selected)
		{
			node.BackColor = selected ? SystemColors.Highlight : Color.Empty;
			node.ForeColor = selected ? SystemColors.HighlightText : Color.Empty;
		}

		private bool checkLinked;

		/// <summary>勾选联动：勾选或取消一个节点时，其下各级节点随之</summary>
		public void 控制复选框()
		{
			if (checkLinked)
			{
				return;
			}
			checkLinked = true;
			AfterCheck += (s, e) =>
			{
				if (e.Action != TreeViewAction.Unknown)
				{
					SetChecked(e.Node.Nodes, e.Node.Checked);
				}
			};
		}

		/// <summary>全部节点勾选（或全部取消）</summary>
		public void AllCheck(bool check)
		{
			SetChecked(Nodes, check);
		}

		private static void SetChecked(TreeNodeCollection nodes, bool check)
		{
			foreach (TreeNode node in nodes)
			{
				node.Checked = check;
				SetChecked(node.Nodes, check);
			}
		}
	}
}
