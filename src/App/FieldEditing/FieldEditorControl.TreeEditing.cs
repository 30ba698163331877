/*
 * Edits a tree of field items: it reorders nodes, adds uniquely named fields, changes the group or
 * type of selected items, saves the table to a file or loads one from a file, and finds a value in
 * a combo box. Edits to items are followed by CollectFieldItems, and changes that alter the tree's
 * shape by RebuildTree. Every handler acts on the current selection, so a node must be selected
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CoreSYS;
using ItemPicker;
using RalvoDor;

namespace App.FieldEditing
{
	internal partial class FieldEditorControl : UserControl
	{
		private void RemoveSelectedNodes(object sender, EventArgs e)
		{
			// The selected nodes are detached and appended again in reverse order, which moves
			// them to the end of their parent. For children A,B,C,D with B and D selected, the
			// result is A,C,D,B. Nothing happens if the parent has only one child.
			List<TreeNode> selected = fieldTree.SelectedNodes.ToList();
			TreeNode parent = selected[0].Parent;
			if (parent.Nodes.Count <= 1)
			{
				return;
			}
			foreach (TreeNode node in selected)
			{
				parent.Nodes.Remove(node);
			}
			for (int index = selected.Count - 1; index >= 0; index--)
			{
				parent.Nodes.Add(selected[index]);
			}
			fieldTree.SelectedNode = selected[0];
		}

		private void AddField(object sender, EventArgs e)
		{
			TreeNode groupNode = fieldTree.SelectedNode;
			string groupName = groupNode.Text;
			// Numbering starts at 1 and goes up until no item in fieldTable.dats has that 字段名. If
			// the names ending in 1 and 2 are taken, the new field ends in 3.
			int number = 1;
			string name = StringTable.StringTable.GetStringByToken(40920) + number.ToString();
			while (fieldTable.dats.Where(x => x.字段名 == name).Count() != 0)
			{
				number++;
				name = StringTable.StringTable.GetStringByToken(40920) + number.ToString();
			}
			字段项 item = new 字段项(groupName, name, "", "", "", autoType.挂接修改字段, "");
			TreeNode fieldNode = (TreeNode)GetFieldNode(item);
			fieldNode.ContextMenuStrip = treeContextMenu;
			// The new field node goes under the selected node. RebuildTree gets the new name.
			groupNode.Nodes.Add(fieldNode);
			CollectFieldItems();
			RebuildTree(item.字段名);
		}

		private void MoveNodeUp(object sender, EventArgs e)
		{
			TreeNode node = fieldTree.SelectedNode;
			int index = node.Index;
			// A node at index 0 can't move up. The node is removed before it is inserted, so
			// index-1 is its new position.
			if (index <= 0)
			{
				return;
			}
			TreeNodeCollection siblings = node.Parent != null ? node.Parent.Nodes : fieldTree.Nodes;
			siblings.Remove(node);
			siblings.Insert(index - 1, node);
			// The node is selected again so the selection stays on the moved node.
			fieldTree.SelectedNode = node;
		}

		private void MoveNodeDown2(object sender, EventArgs e)
		{
			TreeNode node = fieldTree.SelectedNode;
			int index = node.Index;
			TreeNodeCollection siblings = node.Parent != null ? node.Parent.Nodes : fieldTree.Nodes;
			// The last sibling can't move down.
			if (index >= siblings.Count - 1)
			{
				return;
			}
			siblings.Remove(node);
			siblings.Insert(index + 1, node);
			fieldTree.SelectedNode = node;
		}

		private void EditGroup(object sender, EventArgs e)
		{
			List<string> groups = new List<string>();
			foreach (字段项 item in fieldTable.dats)
			{
				groups.Add(item.组名);
			}
			// Each group name is listed once in the picker.
			groups = DatServices.sc删除重复<string>(groups, x => x);
			ItemPickerForm picker = new ItemPickerForm(groups);
			picker.ShowDialog(this);
			// If the picker is cancelled, nothing changes.
			if (!picker.Confirmed)
			{
				return;
			}
			groupCombo.Text = picker.SelectedValue;
			// Each selected node's Tag is given the chosen 组名.
			foreach (TreeNode node in fieldTree.SelectedNodes.ToList())
			{
				(node.Tag as 字段项).组名 = picker.SelectedValue;
			}
			CollectFieldItems();
			RebuildTree(picker.SelectedValue);
		}

		private void SaveFile(object sender, EventArgs e)
		{
			// The default file name is a string-table prefix followed by the current timestamp.
			string path = FileHelper.bcwj保存文件对话框(StringTable.StringTable.GetStringByToken(174), StringTable.StringTable.GetStringByToken(40934), StringTable.StringTable.GetStringByToken(40934), StringTable.StringTable.GetStringByToken(40944) + DatServices.get年月日时分秒文件名(DateTime.Now), "");
			if (!FileHelper.dxdwj对象到文件<字段表>(fieldTable, path))
			{
				// If the write fails, a tip appears at applyButton and the folder is not opened.
				ShowBubbleTip(applyButton, StringTable.StringTable.GetStringByToken(224));
				return;
			}
			FileHelper.llwjj浏览文件夹(path);
			UiHelper.ysqpk延时气泡框(StringTable.StringTable.GetStringByToken(202), StringTable.StringTable.GetStringByToken(210));
		}

		private void OpenFile(object sender, EventArgs e)
		{
			string path = FileHelper.dkwj打开文件对话框(StringTable.StringTable.GetStringByToken(18), StringTable.StringTable.GetStringByToken(40934), StringTable.StringTable.GetStringByToken(40934));
			// An empty path means the dialog was cancelled.
			if (path == "")
			{
				return;
			}
			try
			{
				字段表 table = FileHelper.wjddx文件到对象<字段表>(path);
				// The loaded items replace the current ones only if IsFrameNamed returns true.
				// ToList gives fieldTable its own new list.
				if (IsFrameNamed(StringTable.StringTable.GetStringByToken(62) + path))
				{
					fieldTable.dats = table.dats.ToList();
					RebuildTree("");
					UiHelper.qpk气泡框(cancelButton, StringTable.StringTable.GetStringByToken(82));
				}
			}
			catch (Exception)
			{
				// An exception from loading or rebuilding shows a tip instead of propagating.
				UiHelper.qpk气泡框(cancelButton, StringTable.StringTable.GetStringByToken(94));
			}
		}

		private void OnPlaceholderLoad(object sender, EventArgs e)
		{
		}

		private void OnTreeMouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// A right click shows contextPanel.
				contextPanel.Visible = true;
			}
		}

		private void OnPlaceholderClick(object sender, EventArgs e)
		{
		}

		private void OnPlaceholderShown(object sender, EventArgs e)
		{
		}

		private void OnPanelPaint(object sender, PaintEventArgs e)
		{
		}

		private void EditFieldType(object sender, EventArgs e)
		{
			ItemPickerForm picker = new ItemPickerForm(enumOp.EnumToListForString<autoType>(autoType.只读字段));
			picker.ShowDialog(this);
			if (!picker.Confirmed)
			{
				return;
			}
			typeComboBox.Text = picker.SelectedValue;
			foreach (TreeNode node in fieldTree.SelectedNodes.ToList())
			{
				(node.Tag as 字段项).类型 = enumOp.TextToEnum<autoType>(picker.SelectedValue);
			}
			CollectFieldItems();
		}

		private void SearchFields(object sender, EventArgs e)
		{
			TreeNode node = fieldTree.SelectedNode;
			if (node == null)
			{
				return;
			}
			if (node.Tag is 字段项)
			{
				detailPanel.Visible = true;
				fieldValueCombo.Text = "";
				// The first combo entry that contains fieldNameBox's text wins. An empty search
				// text matches the first entry.
				foreach (object value in fieldValueCombo.Items)
				{
					string text = value.ToString();
					if (text.Contains(fieldNameBox.Text))
					{
						fieldValueCombo.Text = text;
						return;
					}
				}
			}
			// The tip appears when the selected node holds no 字段项 or when no entry matches.
			ShowBubbleTip(fieldValueCombo, StringTable.StringTable.GetStringByToken(40954));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		internal static object GetFieldNode(object item)
		{
			// Throws InvalidCastException if item is not a 字段项.
			return ((字段项)item).GetNode();
		}

		internal static void ShowBubbleTip(object control, object text)
		{
			UiHelper.qpk气泡框((Control)control, (string)text);
		}

		internal static bool IsFrameNamed(object text)
		{
			// Returns UiHelper.sfk是否框's result for the text, cast to string.
			return UiHelper.sfk是否框((string)text);
		}
	}
}
