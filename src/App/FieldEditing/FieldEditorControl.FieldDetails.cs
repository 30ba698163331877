/*
 * Keeps a two-level tree of field groups and field items in step with a detail panel and with
 * fieldTable.dats. When a node is selected, SaveNodeDetails first writes the panel's edits back
 * into the 字段项 named by currentNode, and then ShowNodeDetails loads the new node into the panel
 * and repoints currentNode. CollectFieldItems flattens the tree into fieldTable.dats in tree
 * order, and RebuildTree regenerates the nodes from fieldTable. Tree reorders and deletions reach
 * the table only after a collect. The static helpers at the end cast object arguments to WinForms
 * types and forward a single call.
 */
namespace App.FieldEditing
{
    using System;
    using CoreUI;
    using RalvoDor;
    using CoreSYS;
    using System.Collections.Generic;
    using System.Linq;
    internal partial class FieldEditorControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Returns a new list and leaves the input unchanged. In each item, every occurrence of the
        /// string looked up for token 10750 becomes that same string followed by suffix and the
        /// token 24892 string. Items without that string pass through as they are.
        /// </summary>
        private List<string> AppendSuffixToItems(List<string> items, string suffix)
        {
            List<string> noda = new List<string>();
            foreach (var item in items)
            {
                string newNode = item.Replace(StringTable.StringTable.GetStringByToken(10750), StringTable.StringTable.GetStringByToken(10750) + suffix + StringTable.StringTable.GetStringByToken(24892));
                noda.Add(newNode);
            }
            return noda;
        }

        #region LoadData

        /// <summary>
        /// The save must come first, so the collected list includes edits still sitting in the
        /// panel. After collecting, fieldTable is told via Set是否重新编译(true).
        /// </summary>
        public void RefreshFields()
        {
            SaveNodeDetails();
            CollectFieldItems();
            fieldTable.Set是否重新编译(true);
        }

        private void OnNodeSelected(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // At this point currentNode still points at the previously shown item. Saving before
            // showing keeps its unsaved panel edits from being overwritten by the new node's
            // values.
            System.Windows.Forms.TreeNode 多用途变量1 = fieldTree.SelectedNode;
            SaveNodeDetails();
            ShowNodeDetails(多用途变量1);
        }

        private void ShowNodeDetails(System.Windows.Forms.TreeNode node)
        {
            // Nodes whose Tag is not a 字段项, such as group nodes, hide the panel. They also null
            // currentNode, which turns SaveNodeDetails into a no-op until a field node is shown.
            if (GetNodeTag(node) is 字段项)
            {
                detailPanel.Visible = true;
                var dats = GetNodeTag(node) as 字段项;
                valueBox.Text = dats.字段别名;
                fieldNameBox.Text = dats.字段名;
                fieldValueCombo.Text = dats.字段值;
                defaultValueCombo.Text = dats.默认值;
                typeComboBox.Text = dats.类型.ToString();
                SetControlText(groupCombo, dats.组名);
                dictionaryCombo.Text = dats.字典;
                SetControlText(referenceFieldBox, dats.引用字段);
                descriptionBox.Text = dats.说明;
                disallowDuplicatesCheck.Checked = dats.不允许重复;
                expressionBox.Text = dats.检查规则;
                // Assigned last; this is the item that the next SaveNodeDetails call will write
                // into.
                currentNode = node;
            }
            else
            {
                detailPanel.Visible = false;
                currentNode = null;
            }
        }

        #endregion
        #region SaveData

        private void CollectFieldItems()
        {
            var 字段表数据 = new List<字段项>();
            // Walks only two levels: top-level nodes are treated as groups and their direct
            // children as fields. The list order therefore follows the on-screen order.
            foreach (System.Windows.Forms.TreeNode groupNode in (System.Windows.Forms.TreeNodeCollection)GetTreeNodes(fieldTree))
            {
                foreach (System.Windows.Forms.TreeNode childNode in groupNode.Nodes)
                {
                    var dats = GetNodeTag(childNode) as 字段项;
                    字段表数据.Add(dats);
                }
            }
            // Assigns a freshly built list, so earlier references to fieldTable.dats no longer see
            // later changes.
            fieldTable.dats = 字段表数据;
        }

        public void SaveNodeDetails()
        {
            if (currentNode != null)
            {
                if (GetNodeTag(currentNode) is 字段项)
                {
                    var dats = GetNodeTag(currentNode) as 字段项;
                    dats.字段值 = fieldValueCombo.Text;
                    dats.默认值 = defaultValueCombo.Text;
                    dats.字段名 = (string)GetControlText(fieldNameBox);
                    dats.字段别名 = valueBox.Text;
                    dats.引用字段 = (string)GetControlText(referenceFieldBox);
                    // The label is refreshed only after the name and alias have been assigned, so
                    // 编辑节点名称 is read from the updated item.
                    currentNode.Text = dats.编辑节点名称;
                    try
                    {
                        // Any exception from parsing the combo text, such as empty or typed-in
                        // text, falls back to autoType.挂接修改字段 instead of propagating.
                        dats.类型 = enumOp.TextToEnum<autoType>(typeComboBox.Text);
                    }
                    catch (System.Exception)
                    {
                        dats.类型 = autoType.挂接修改字段;
                    }
                    // A changed group means the item must appear under another group node. The
                    // code therefore collects the tree into the table and rebuilds it, reselecting
                    // by the selected node's Text. The remaining fields are still written through
                    // the local dats reference.
                    if (dats.组名 != groupCombo.Text)
                    {
                        dats.组名 = (string)GetControlText(groupCombo);
                        CollectFieldItems();
                        RebuildTree(((System.Windows.Forms.TreeNode)GetSelectedTreeNode(fieldTree)).Text);
                    }
                    dats.字典 = dictionaryCombo.Text;
                    dats.说明 = descriptionBox.Text;
                    string text = (string)GetControlText(expressionBox);
                    // Both looked-up strings are removed from the expression text before it is
                    // stored as 检查规则.
                    text = (string)ReplaceText(text, StringTable.StringTable.GetStringByToken(17538), "");
                    text = (string)ReplaceText(text, StringTable.StringTable.GetStringByToken(28716), "");
                    dats.检查规则 = text;
                    dats.不允许重复 = disallowDuplicatesCheck.Checked;
                }
            }
        }

        #endregion

        /// <summary>
        /// Rebuilds the nodes inside BeginUpdate/EndUpdate so the control does not repaint
        /// mid-rebuild. By default it selects the first field of the first group. A non-empty
        /// selectName then overrides that with any group whose Text matches or any field whose 字段名
        /// matches, and the last match in tree order wins. For example, a group "A" containing a
        /// field "A" ends with the field selected.
        /// </summary>
        private void RebuildTree(string selectName = "")
        {
            fieldTree.BeginUpdate();
            fieldTree.Nodes.Clear();
            ((System.Windows.Forms.TreeNodeCollection)GetTreeNodes(fieldTree)).AddRange(fieldTable.GetNode(nodeContextMenu, treeContextMenu).ToArray());
            fieldTree.ExpandAll();
            if (((System.Windows.Forms.TreeNodeCollection)GetTreeNodes(fieldTree)).Count != 0)
            {
                if (GetNodeCount(GetChildNodes(fieldTree.Nodes[0])) > 0)
                {
                    fieldTree.SelectedNode = ((System.Windows.Forms.TreeNode)GetNodeAt(fieldTree.Nodes, 0)).Nodes[0];
                }
            }
            if (selectName != "")
            {
                foreach (System.Windows.Forms.TreeNode groupNode in fieldTree.Nodes)
                {
                    if (groupNode.Text == selectName)
                    {
                        fieldTree.SelectedNode = groupNode;
                    }
                    foreach (System.Windows.Forms.TreeNode childNode in groupNode.Nodes)
                    {
                        if ((childNode.Tag as 字段项).字段名 == selectName)
                        {
                            fieldTree.SelectedNode = childNode;
                        }
                    }
                }
            }
            EndTreeUpdate(fieldTree);
            ((System.Windows.Forms.TreeNode)GetSelectedTreeNode(fieldTree)).EnsureVisible();
        }

        // 上移节点
        private void AddTreeItem(object sender, System.EventArgs e)
        {
            // Moves the selected node one place up among its siblings; index 0 is left alone.
            // Because only later indices shift on removal, inserting at index - 1 lands before the
            // former predecessor, so index 3 becomes 2.
            var node = (System.Windows.Forms.TreeNode)GetSelectedTreeNode(fieldTree);
            int index = GetNodeIndex(node);
            if (index > 0)
            {
                var parent = node.Parent;
                RemoveTreeNode(parent.Nodes, node);
                parent.Nodes.Insert(index - 1, node);
                SetSelectedTreeNode(fieldTree, node);
            }
        }

        // 下移节点
        private void MoveNodeDown(object sender, System.EventArgs e)
        {
            var node = (System.Windows.Forms.TreeNode)GetSelectedTreeNode(fieldTree);
            int index = GetNodeIndex(node);
            // The last child is left alone. After removal, the next sibling slides into index, so
            // inserting at index + 1 puts the node after it. For example, A,B,C with B at 1
            // becomes A,C and then A,C,B.
            if (index < ((System.Windows.Forms.TreeNode)GetParentNode(node)).Nodes.Count - 1)
            {
                var parent = node.Parent;
                RemoveTreeNode(GetChildNodes(parent), node);
                parent.Nodes.Insert(index + 1, node);
                fieldTree.SelectedNode = node;
            }
        }

        // 删除选中节点，全部删空时添加默认字段
        private void AddNewField(object sender, System.EventArgs e)
        {
            // Removes every selected node. The node to select afterwards is chosen beforehand: the
            // previous sibling of the first selected node, or else its next sibling.
            System.Collections.Generic.List<System.Windows.Forms.TreeNode> selected = fieldTree.SelectedNodes.ToList();
            System.Windows.Forms.TreeNode nextNode = null;
            if (GetNodeIndex(selected[0]) - 1 >= 0)
            {
                nextNode = selected[0].Parent.Nodes[selected[0].Index - 1];
            }
            else if (GetNodeIndex(selected[0]) + 1 < selected[0].Parent.Nodes.Count)
            {
                nextNode = ((System.Windows.Forms.TreeNodeCollection)GetChildNodes(selected[0].Parent))[selected[0].Index + 1];
            }
            foreach (System.Windows.Forms.TreeNode node in selected)
            {
                System.Windows.Forms.TreeNode parent = node.Parent;
                parent.Nodes.Remove(node);
                // A group left with no children is removed as well.
                if (GetNodeCount(GetChildNodes(parent)) == 0)
                {
                    RemoveTreeNode(fieldTree.Nodes, parent);
                }
            }
            CollectFieldItems();
            // If any group remains, the method selects the chosen neighbour (or nothing) and
            // stops. Only an emptied tree falls through to creating a default field.
            if (fieldTree.Nodes.Count != 0)
            {
                if (nextNode != null)
                {
                    SetSelectedTreeNode(fieldTree, nextNode);
                }
                else
                {
                    fieldTree.SelectedNode = null;
                }
                return;
            }
            // The default field goes into the token 40908 group. Its name is the token 40920
            // string plus the smallest number from 1 up that no 字段名 in fieldTable.dats uses; for
            // example, with suffixes 1 and 2 taken, the loop stops at 3.
            FieldEditorControl.NameEqualFilter filter = new FieldEditorControl.NameEqualFilter();
            string groupName = StringTable.StringTable.GetStringByToken(40908);
            int suffixNumber = 1;
            filter.name = string.Concat(StringTable.StringTable.GetStringByToken(40920), suffixNumber.ToString());
            while (fieldTable.dats.Where(filter.MatchesFieldName).Count() != 0)
            {
                suffixNumber++;
                filter.name = string.Concat(StringTable.StringTable.GetStringByToken(40920), suffixNumber.ToString());
            }
            // Created with empty strings and autoType.挂接修改字段, added to the table, and then
            // selected through RebuildTree by its name.
            字段项 newItem = new 字段项(groupName, filter.name, "", "", "", autoType.挂接修改字段, "");
            fieldTable.dats.Add(newItem);
            RebuildTree(newItem.字段名);
        }

        /// <summary>
        /// Replaces the current selection with text, or inserts at the caret when SelectionLength
        /// is 0, and leaves the caret just after the inserted text. For example, with "abcd", start
        /// 1 and length 2, inserting "X" gives "aXd" with the caret at 2.
        /// </summary>
        private void InsertTextAtCursor(string text)
        {
            string before = (string)SubstringOf(expressionBox.Text, 0, expressionBox.SelectionStart);
            string after = expressionBox.Text.Substring(GetSelectionStart(expressionBox) + expressionBox.SelectionLength, expressionBox.Text.Length - GetSelectionStart(expressionBox) - expressionBox.SelectionLength);
            string combined = (string)ConcatThreeStrings(before, text, after);
            SetControlText(expressionBox, combined);
            SetSelectionStart(expressionBox, string.Concat(before, text).Length);
            FocusControl(expressionBox);
        }

        /// <summary>
        /// Each of these three handlers inserts one fixed looked-up string at the expression box's
        /// caret.
        /// </summary>
        private void InsertFirstToken(object sender, System.EventArgs e)
        {
            InsertTextAtCursor(StringTable.StringTable.GetStringByToken(24660));
        }

        private void InsertSecondToken(object sender, System.EventArgs e)
        {
            InsertTextAtCursor(StringTable.StringTable.GetStringByToken(24686));
        }

        private void InsertThirdToken(object sender, System.EventArgs e)
        {
            InsertTextAtCursor(StringTable.StringTable.GetStringByToken(40928));
        }

        private void InsertSelectedSnippet(object sender, System.EventArgs e)
        {
            // Inserts nothing when the scope combo text is empty.
            if (scopeCombo.Text != "")
            {
                InsertTextAtCursor((string)GetControlText(scopeCombo));
            }
        }

        /// <summary>
        /// 将选中节点移到所在分组的最前面
        /// </summary>
        private void GroupSelectedNodes(object sender, System.EventArgs e)
        {
            // Every selected node is treated as a child of the first one's parent. The block is
            // moved only when that parent has more than one child. Inserting each at 0 in list
            // order reverses them: selected A,B,C end up at the top as C,B,A.
            System.Collections.Generic.List<System.Windows.Forms.TreeNode> selected = fieldTree.SelectedNodes.ToList();
            System.Windows.Forms.TreeNode parent = selected[0].Parent;
            if (GetNodeCount(GetChildNodes(parent)) > 1)
            {
                foreach (System.Windows.Forms.TreeNode node in selected)
                {
                    RemoveTreeNode(GetChildNodes(parent), node);
                }
                for (int i = 0; i < selected.Count; i++)
                {
                    InsertTreeNode(parent.Nodes, 0, selected[i]);
                }
                fieldTree.SelectedNode = selected[0];
            }
        }

        /// <summary>
        /// Holds the name compared against, so MatchesFieldName can be passed to Where. Changing
        /// name between queries changes what the same predicate matches, which the suffix loop in
        /// AddNewField relies on.
        /// </summary>
        private sealed class NameEqualFilter
        {
            public string name;

            internal bool MatchesFieldName(字段项 item)
            {
                return item.字段名 == name;
            }
        }

        /// <summary>
        /// Each helper casts its object arguments to the expected WinForms type, so an argument of
        /// the wrong type throws InvalidCastException.
        /// </summary>
        internal static object GetNodeTag(object node) { return ((System.Windows.Forms.TreeNode)node).Tag; }
        internal static void SetControlText(object control, object text) { ((System.Windows.Forms.Control)control).Text = (string)text; }
        internal static object GetControlText(object control) { return ((System.Windows.Forms.Control)control).Text; }
        internal static object GetTreeNodes(object tree) { return ((System.Windows.Forms.TreeView)tree).Nodes; }
        internal static object GetSelectedTreeNode(object tree) { return ((System.Windows.Forms.TreeView)tree).SelectedNode; }
        internal static void SetSelectedTreeNode(object tree, object node) { ((System.Windows.Forms.TreeView)tree).SelectedNode = (System.Windows.Forms.TreeNode)node; }
        internal static int GetNodeCount(object nodes) { return ((System.Windows.Forms.TreeNodeCollection)nodes).Count; }
        internal static object GetChildNodes(object node) { return ((System.Windows.Forms.TreeNode)node).Nodes; }
        internal static object GetNodeAt(object nodes, int index) { return ((System.Windows.Forms.TreeNodeCollection)nodes)[index]; }
        internal static object GetParentNode(object node) { return ((System.Windows.Forms.TreeNode)node).Parent; }
        internal static int GetNodeIndex(object node) { return ((System.Windows.Forms.TreeNode)node).Index; }
        internal static void RemoveTreeNode(object nodes, object node) { ((System.Windows.Forms.TreeNodeCollection)nodes).Remove((System.Windows.Forms.TreeNode)node); }
        internal static void InsertTreeNode(object nodes, int index, object node) { ((System.Windows.Forms.TreeNodeCollection)nodes).Insert(index, (System.Windows.Forms.TreeNode)node); }
        internal static void EndTreeUpdate(object tree) { ((System.Windows.Forms.TreeView)tree).EndUpdate(); }
        /// <summary>
        /// The string helpers below cast to string and forward to Replace, Substring and Concat;
        /// SubstringOf throws ArgumentOutOfRangeException when start or length fall outside the
        /// text.
        /// </summary>
        internal static object ReplaceText(object text, object oldValue, object newValue) { return ((string)text).Replace((string)oldValue, (string)newValue); }
        internal static object SubstringOf(object text, int start, int length) { return ((string)text).Substring(start, length); }
        internal static object ConcatThreeStrings(object a, object b, object c) { return string.Concat((string)a, (string)b, (string)c); }
        internal static int GetSelectionStart(object box) { return ((System.Windows.Forms.TextBoxBase)box).SelectionStart; }
        internal static void SetSelectionStart(object box, int start) { ((System.Windows.Forms.TextBoxBase)box).SelectionStart = start; }
        internal static bool FocusControl(object control) { return ((System.Windows.Forms.Control)control).Focus(); }
    }
}
