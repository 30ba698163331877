using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LanriNex.Engine.DatError
{
	/// <summary>错误树右键菜单的修复：对选中的节点跑修复函数</summary>
	public static class ErrorStatic
	{
		public delegate void xfFunction(NodeItem node);

		/// <summary>
		/// 对树上选中的节点（没有选中时是 node 自己）跑 fun；isXF 为 true 时把它们标为已修复。
		/// </summary>
		public static void xf修复选中项目(NodeItem node, xfFunction fun, bool isXF)
		{
			List<NodeItem> nodes = SelectedNodes(node);
			foreach (NodeItem item in nodes)
			{
				if (item.isFixed && isXF)
				{
					continue;
				}
				fun(item);
				if (isXF)
				{
					item.isFixed = true;
					item.Refresh();
				}
			}
		}

		// 一个菜单可能被几个节点共用：以树上选中的节点为准
		private static List<NodeItem> SelectedNodes(NodeItem node)
		{
			TreeView tree = node == null || node.treeNode == null ? null : node.treeNode.TreeView;
			var selected = new List<TreeNode>();
			if (tree is CoreUI.SkyTree sky)
			{
				selected = sky.SelectedNodes;
			}
			else if (tree != null && tree.SelectedNode != null)
			{
				selected.Add(tree.SelectedNode);
			}
			List<NodeItem> items = selected.Select(t => t.Tag as NodeItem).Where(t => t != null).ToList();
			if (items.Count == 0 && node != null)
			{
				items.Add(node);
			}
			return items;
		}
	}
}
