/*
 * Builds a building manager window over the shared building store held by AppHost.AppContext.jz建筑.
 * The constructor caches that store in jz and fills four trees: three come from jz's GetNode
 * methods, and treeView2 groups buildings by 四至类别. Menu handlers read the selected buildings
 * through skyTree1, change jz.qb全部 or the buildings themselves, then call AppHost.AppContext.保存()
 * and RefreshTrees. Cache handlers save the whole store to a text file or load one back, replacing
 * both the context copy and jz. On close, the font settings are written back into jz and saved.
 */
#region # using

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using System.Windows.Forms;

using RalvoDor;

using CoreUI;

using CoreSYS;
using LanriNex.Engine.Exp;

#endregion

namespace ParcelBuildingEditor
{
    partial class BuildingManagerForm : TitleCenForm
    {

        #region # 字段及属性

        /// <summary>
        /// Cached at construction from AppHost.AppContext.jz建筑. FromFile replaces it together with
        /// the context copy so the two stay the same object.
        /// </summary>
        RalvoDor.jz建筑 jz;

        /// <summary>
        /// The tree that the selection-based menu handlers read from. RefreshTrees(false) rebuilds
        /// only the tree this refers to.
        /// </summary>
        SkyTree skyTree1;

        #endregion

        #region # 构造

        /// <summary>
        /// InitializeForm runs before InitializeComponent. jz must be set before RefreshTrees,
        /// because every tree is built from it.
        /// </summary>
        public BuildingManagerForm()
        {
            InitializeForm(this);
            InitializeComponent();

            jz = AppHost.AppContext.jz建筑;

            // The combo first shows the font name stored in jz, and then the available font names
            // are appended as choices. txtxt_search holds the font size, which FormClosed writes
            // back.
            this.combox_zjfw_font.Text = jz.zj_fw_fontName;
            ComboBox.ObjectCollection obj = this.combox_zjfw_font.Items;
            obj.AddRange(SkyGIS.o.d.font.Names);

            this.txtxt_search.Text = jz.zj_fw_fontSize;

            // 配合设置
            设置树拖曳排序(this.treeView1);
            设置树拖曳排序(this.natch);
            设置树拖曳排序(this.treeView_all);
            this.initTree();

            this.RefreshTrees(true);

        }

        /// <summary>
        /// Applied to treeView1, natch and treeView_all. It turns on isSels and routes their
        /// mouse-down events to 右键选中处理_MouseDown.
        /// </summary>
        private void 设置树拖曳排序(SkyTree treeView)
        {
            treeView.isSels = true;
            treeView.MouseDown += new MouseEventHandler(this.右键选中处理_MouseDown);

        }

        #endregion

        #region # 方法

        /// <summary>
        /// treeView2, the classification tree, gets its own click and mouse-down handlers instead
        /// of the ones set up in 设置树拖曳排序.
        /// </summary>
        private void initTree()
        {
            this.treeView2.isSels = true;
            this.treeView2.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.treeView_NodeMouseClick);
            this.treeView2.MouseDown += this.treeView2_MouseDown;
        }

        /// <summary>
        /// Reacts only to right clicks. It uses the tree's SelectedNode rather than e.Node.
        /// </summary>
        void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            TreeNode node = this.treeView2.SelectedNode;
            if (node != null)
            {
                // 图层单击分类事件
                if (node.ImageIndex == 1)
                {
                    image_click.Show(Control.MousePosition.X, Control.MousePosition.Y + 15);
                }
            }
        }

        /// <summary>
        /// Rebuilds treeView2 from every building in jz建筑.qb全部 that passes 是否匹配检索. Buildings are
        /// grouped when their 四至类别 values are equal, and the groups are ordered by comparing 优先级 of
        /// each group's first member.
        /// </summary>
        private void 根据建筑物生成分类()
        {
            var key = txt_search.Text;
            var list = AppHost.AppContext.jz建筑.qb全部.Where(t => 是否匹配检索(t, key)).ToList();
            List<List<jzw建筑物>> groups = DatServices.fz分组<jzw建筑物>(list, (x, y) => x.四至类别 == y.四至类别);
            CoreSYS.LinqExp.SortSky<List<jzw建筑物>>(groups, (x, y) => jzw建筑物.优先级(x[0]) > jzw建筑物.优先级(y[0]));

            this.treeView2.Nodes.Clear();
            TreeNode blank = null;
            // The catch-all node is always added last, even when it ends up with no children.
            TreeNode other = new TreeNode(StringTable.StringTable.GetStringByToken(4474), 0, 0);
            foreach (List<jzw建筑物> group in groups)
            {
                var text = group[0].四至类别;
                // A blank or whitespace-only category is shown with the token-4482 text. That text
                // is then used for the placement checks below.
                if (text.Trim() == "")
                {
                    text = StringTable.StringTable.GetStringByToken(4482);
                }
                // The label is the category text, a token, the member count and another token. For
                // example, a category with 3 buildings shows the count 3 between the two token
                // strings.
                TreeNode node = new TreeNode(text + StringTable.StringTable.GetStringByToken(4492) + group.Count.ToString() + StringTable.StringTable.GetStringByToken(4498), 0, 0);
                foreach (jzw建筑物 j in group)
                {
                    TreeNode child = j.GetTreeNode(1, null, true);
                    // Tag holds the building so that del and 收集选中节点中的建筑物 can find it from the
                    // node.
                    child.Tag = j;
                    node.Nodes.Add(child);
                }
                // Categories listed in jzw建筑物.deffz become top-level nodes. The blank group is
                // held back so it can be appended after all other groups under the catch-all node.
                // Every other category goes under the catch-all node in sorted order.
                if (jzw建筑物.deffz.Where(s => s == text).Count() != 0)
                {
                    this.treeView2.Nodes.Add(node);
                }
                else if (text == StringTable.StringTable.GetStringByToken(4482))
                {
                    blank = node;
                }
                else
                {
                    other.Nodes.Add(node);
                }
            }
            if (blank != null)
            {
                other.Nodes.Add(blank);
            }
            this.treeView2.Nodes.Add(other);
        }

        /// <summary>
        /// Buildings whose lx类型 is "减地" are always excluded, even when the key is empty. A key that
        /// trims to empty matches every other building. Otherwise the match is an ordinal substring
        /// test on four fields. For example, key "A1" matches a building whose dm代码 is "A12".
        /// </summary>
        private static bool 是否匹配检索(jzw建筑物 t, string key)
        {
            if (t.lx类型 == "减地")
            {
                return false;
            }
            if (key.Trim() == "")
            {
                return true;
            }
            return t.dm代码.Contains(key)
                || t.mc名称.Contains(key)
                || t.jc简称.Contains(key)
                || t.zjwb注记文本.Contains(key);
        }

        /// <summary>
        /// Assigns the given category to every selected treeView2 node that carries a building.
        /// Group nodes have no building tag and are skipped. The store is then saved and the
        /// classification tree rebuilt.
        /// </summary>
        private void del(string a描述编码)
        {
            foreach (TreeNode tn in treeView2.SelectedNodes)
            {
                if (tn.Tag is jzw建筑物)
                {
                    (tn.Tag as jzw建筑物).四至类别 = a描述编码;
                }
            }

            AppHost.AppContext.保存();
            根据建筑物生成分类();
         }

        private void 设置描述类型(object sender, EventArgs e)
        {
            del(StringTable.StringTable.GetStringByToken(4504));
        }

        private void 设置描述类型1(object sender, EventArgs e)
        {
            del(StringTable.StringTable.GetStringByToken(4512));
        }

        private void 设置描述类型2(object sender, EventArgs e)
        {
            del(StringTable.StringTable.GetStringByToken(4520));
        }

        private void 设置描述类型3(object sender, EventArgs e)
        {
            del(StringTable.StringTable.GetStringByToken(4528));
        }

        private void 设置描述类型4(object sender, EventArgs e)
        {
            del(StringTable.StringTable.GetStringByToken(4536));
        }

        private void 设置描述类型5(object sender, EventArgs e)
        {
            del(StringTable.StringTable.GetStringByToken(4544));
        }

        private void 设置描述类型6(object sender, EventArgs e)
        {
            del("");
        }

        private void 设置描述类型7(object sender, EventArgs e)
        {
            del(StringTable.StringTable.GetStringByToken(4842));
        }

        private void 设置描述类型8(object sender, EventArgs e)
        {
            del(StringTable.StringTable.GetStringByToken(4850));
        }

        /// <summary>
        /// The category is changed only when the dialog reports Confirmed. The entered text is used
        /// as given.
        /// </summary>
        private void 设置自定义描述类型(object sender, EventArgs e)
        {
            var dialog = new InputDialogs.InputDialog();
            dialog.ShowDialog(this);
            if (dialog.Confirmed)
            {
                del(dialog.EnteredText);
            }
        }

        private void ToolStripMenuItem1_Click_1(object sender, EventArgs e)
        {
            this.修改公共属性_Click(null, null);
        }

        private void ToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            this.删除选中的建筑物_Click(null, null);
        }

        /// <summary>
        /// Starts a move drag with the dragged node item when the left button is used.
        /// </summary>
        private void treeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.DoDragDrop(e.Item, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Allows a move only when the dragged data contains the token-4552 format, which is the
        /// same format treeView1_DragDrop reads.
        /// </summary>
        private void natch_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(StringTable.StringTable.GetStringByToken(4552)))
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Changes only the tree nodes, not jz.qb全部. Nothing is saved, and the next refresh
        /// rebuilds the tree from the store.
        /// </summary>
        private void treeView1_DragDrop(object sender, DragEventArgs e)
        {
            TreeNode dragNode = (TreeNode)e.Data.GetData(StringTable.StringTable.GetStringByToken(4552));
            Point pt = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
            TreeNode target = this.treeView1.GetNodeAt(pt);
            if (target == null)
            {
                return;
            }
            TreeNode copy = (TreeNode)dragNode.Clone();
            // On a leaf target, the copy is inserted before the target among its siblings. On a
            // target that has children, the copy is appended as the last child.
            if (target.Nodes.Count == 0)
            {
                (target.Parent == null ? this.treeView1.Nodes : target.Parent.Nodes).Insert(target.Index, copy);
            }
            else
            {
                target.Nodes.Insert(target.Nodes.Count, copy);
            }
            this.treeView1.SelectedNode = copy;
            target.Expand();
            // The original node is removed only after the clone has been placed, so the clone
            // lands at an index computed while the original was still in the tree.
            dragNode.Remove();
        }

        /// <summary>
        /// Replaces all nodes and expands every top-level node. Below each top-level node, only
        /// children with image index 0 are expanded, so deeper levels keep their own state.
        /// </summary>
        public void ReplaceTreeNodes(SkyTree tree, List<TreeNode> qb)
        {
            tree.Nodes.Clear();
            tree.Nodes.AddRange(qb.ToArray());
            foreach (TreeNode t in tree.Nodes)
            {
                t.Expand();
                foreach (TreeNode tt in t.Nodes)
                {
                    if (tt.ImageIndex == 0)
                    {
                        tt.Expand();
                    }
                }
            }
        }

        private void btn_refrash_Click(object sender, EventArgs e)
        {
            this.RefreshTrees(true);
        }

        #region # 允许拖动和移动节点

        /// <summary>
        /// With cl true, all three store-based trees and the classification tree are rebuilt, each
        /// filtered by txt_search. With cl false, only the tree skyTree1 refers to is rebuilt, and
        /// treeView2 is left as it is.
        /// </summary>
        public void RefreshTrees(bool cl = true)
        {
            if (cl)
            {
                this.ReplaceTreeNodes(this.treeView1, jz.GetNode非建筑物(1, this.contextMenuStrip1, txt_search.Text));
                this.ReplaceTreeNodes(this.natch, jz.GetNode房屋(1, this.contextMenuStrip1, this.txt_search.Text));
                this.ReplaceTreeNodes(this.treeView_all, jz.GetNode附属(1, this.contextMenuStrip1, this.txt_search.Text));
                this.根据建筑物生成分类();
                return;
            }
            if (skyTree1 == treeView1)
            {
                this.ReplaceTreeNodes(this.treeView1, jz.GetNode非建筑物(1, this.contextMenuStrip1, txt_search.Text));
            }
            if (skyTree1 == natch)
            {
                this.ReplaceTreeNodes(this.natch, jz.GetNode房屋(1, this.contextMenuStrip1, this.txt_search.Text));
            }
            if (skyTree1 == treeView_all)
            {
                this.ReplaceTreeNodes(this.treeView_all, jz.GetNode附属(1, this.contextMenuStrip1, this.txt_search.Text));
            }
        }

        private void 设置临时用地功能区_Click(object sender, EventArgs e)
        {
            this.基本类型设置_code面积系数(StringTable.StringTable.GetStringByToken(4614), 1, jz.qb全部);
        }

        #region # del setConst

        /// <summary>
        /// Sets up a new 房屋 building with the given code and area factor, then opens the attribute
        /// form in creation mode. The building is added to qbs and saved only when the form reports
        /// ownershipChanged.
        /// </summary>
        private void 基本类型设置_code面积系数(string code, double mjxs, List<jzw建筑物> qbs)
        {
            var jzw = new jzw建筑物()
            {
                lx类型 = jzwType.房屋,
                dm代码 = code,
                mjxs面积系数 = mjxs.ToString()
            };
            // The factor is compared as text. For example, mjxs 1 becomes "1", so kllc考虑楼层 is set
            // to "不考虑". Only an exact "0" gives "考虑".
            if (jzw.mjxs面积系数 == "0")
            {
                jzw.kllc考虑楼层 = "考虑";
            }
            else
            {
                jzw.kllc考虑楼层 = "不考虑";
            }
            var form = new ParcelAttributeEditor.ParcelAttributeForm(true, jzw);
            form.ShowDialog();
            if (form.ownershipChanged)
            {
                qbs.Add(jzw);
                AppHost.AppContext.保存();
                this.RefreshTrees(true);
            }
        }

        #endregion

        /// <summary>
        /// Gathers buildings from skyTree1's selection. A node tagged with a single building adds
        /// that building, and a node tagged with a list adds the whole list. A building reachable
        /// through two selected nodes is added twice.
        /// </summary>
        private List<jzw建筑物> 收集选中节点中的建筑物()
        {
            var nodes = this.skyTree1.SelectedNodes;
            var jzlist = new List<jzw建筑物>();
            foreach (TreeNode t in nodes)
            {
                if (t.Tag is jzw建筑物)
                {
                    jzlist.Add(t.Tag as jzw建筑物);
                    continue;
                }
                if (t.Tag is List<jzw建筑物> tt) jzlist.AddRange(tt);
            }
            return jzlist;
        }

        /// <summary>
        /// With more than one building, a blank template is filled with the token-4642 placeholder
        /// and edited. Any field still equal to the placeholder after the dialog is left unchanged
        /// on each building.
        /// </summary>
        private void 修改公共属性_Click(object sender, EventArgs e)
        {
            var lsjzw = this.收集选中节点中的建筑物();
            var rex = StringTable.StringTable.GetStringByToken(4642);

            if (lsjzw.Count > 1)
            {
                var jzw = new jzw建筑物();
                // dm代码 is filled with the placeholder, but it is not among the fields copied back,
                // so each building keeps its own code.
                jzw.dm代码 = rex;
                jzw.mc名称 = rex;
                jzw.zjwb注记文本 = rex;
                jzw.kllc考虑楼层 = rex;
                jzw.jc简称 = rex;
                jzw.mjxs面积系数 = rex;
                jzw.lx类型 = rex;
                jzw.四至类别 = rex;
                jzw.建筑结构 = rex;

                var form2 = new ParcelAttributeEditor.ParcelAttributeForm(false, jzw);
                // Only the first selected building's type decides whether the two checkboxes are
                // hidden.
                if (lsjzw[0].lx类型 == "减地")
                {
                    form2.ExtentCheckBox.Visible = false;
                    form2.BoundaryCheckBox.Visible = false;
                }
                form2.ShowDialog();
                if (!form2.ownershipChanged)
                {
                    return;
                }
                foreach (var tt in lsjzw)
                {
                    if (jzw.mc名称 != rex)
                    {
                        tt.mc名称 = jzw.mc名称;
                    }
                    if (jzw.zjwb注记文本 != rex)
                    {
                        tt.zjwb注记文本 = jzw.zjwb注记文本;
                    }
                    if (jzw.kllc考虑楼层 != rex)
                    {
                        tt.kllc考虑楼层 = jzw.kllc考虑楼层;
                    }
                    if (jzw.jc简称 != rex)
                    {
                        tt.jc简称 = jzw.jc简称;
                    }
                    if (jzw.mjxs面积系数 != rex)
                    {
                        tt.mjxs面积系数 = jzw.mjxs面积系数;
                    }
                    if (jzw.lx类型 != rex)
                    {
                        tt.lx类型 = jzw.lx类型;
                    }
                    if (jzw.四至类别 != rex)
                    {
                        tt.四至类别 = jzw.四至类别;
                    }
                    if (jzw.建筑结构 != rex)
                    {
                        tt.建筑结构 = jzw.建筑结构;
                    }
                    // The three flags are copied only when the matching checkbox text no longer
                    // contains the placeholder.
                    if (!form2.ExtentCheckBox.Text.Contains(rex))
                    {
                        tt.开启四至运算 = jzw.开启四至运算;
                    }
                    if (!form2.BoundaryCheckBox.Text.Contains(rex))
                    {
                        tt.开启界址线类别运算 = jzw.开启界址线类别运算;
                    }
                    if (!form2.OwnershipCheckBox.Text.Contains(rex))
                    {
                        tt.参与归属逻辑幢 = jzw.参与归属逻辑幢;
                    }
                }

                AppHost.AppContext.保存();
                this.RefreshTrees(true);
                return;
            }

            // With one building, the dialog edits a copy. SetCopy is called with the original only
            // when the form reports ownershipChanged, so cancelling leaves the stored building as
            // it was. An empty selection does nothing.
            if (lsjzw.Count == 1)
            {
                var t = lsjzw[0].copy();
                var form = new ParcelAttributeEditor.ParcelAttributeForm(false, t);
                form.ShowDialog();
                if (form.ownershipChanged)
                {
                    t.SetCopy(lsjzw[0]);
                    AppHost.AppContext.保存();
                    this.RefreshTrees(true);
                }
            }
        }

        private void 删除选中的建筑物_Click(object sender, EventArgs e)
        {
            var lsjzw = this.收集选中节点中的建筑物();

            #region # 二次 确认
            {
                var tips = "警告 您将删除 ";
                var co = lsjzw.Count;
                // The prompt shows how many buildings will be removed. Declining returns before
                // the store is changed.
                if (UiHelper.sfk是否框(tips + co.ToString() + "结果不可恢复.是否确认删除?") == false)
                {
                    return;
                }
            }
            #endregion


            foreach (var t in lsjzw)
            {
                jz.qb全部.Remove(t);
            }

            AppHost.AppContext.保存();
            // Only the tree skyTree1 refers to is rebuilt, so the other trees keep showing the old
            // nodes until the next full refresh.
            this.RefreshTrees(false);
        }

        /// <summary>
        /// Moves the selected buildings to the front of qb全部 and keeps their selection order. For
        /// example, selecting A then B in [X,A,Y,B] gives [X,Y] after the removals. Inserting B and
        /// then A at index 0 gives [A,B,X,Y].
        /// </summary>
        private void 排到最前ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var lsjzw = this.收集选中节点中的建筑物();
            foreach (var tt in lsjzw)
            {
                jz.qb全部.Remove(tt);
            }
            for (int i = lsjzw.Count - 1; i >= 0; i--)
            {
                jz.qb全部.Insert(0, lsjzw[i]);
            }
            AppHost.AppContext.保存();
            this.RefreshTrees(false);
        }

        /// <summary>
        /// Removes the selected buildings and appends them in selection order. For example,
        /// [X,A,Y,B] with A and B selected becomes [X,Y,A,B].
        /// </summary>
        private void 交换ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var lsjzw = this.收集选中节点中的建筑物();
            
            foreach (var tt in lsjzw)
            {
                jz.qb全部.Remove(tt);
            }
            foreach (var tt in lsjzw)
            {
                jz.qb全部.Add(tt);
            }

            AppHost.AppContext.保存();
            this.RefreshTrees(false);
        }

        /// <summary>
        /// Returns a node's building only when it resolves to exactly one: either a building tag,
        /// or a list tag with a single element. Any other tag, including a longer list, gives null.
        /// </summary>
        private jzw建筑物 getTag界域(TreeNode tn)
        {
            List<jzw建筑物> tag;
            if (tn.Tag is jzw建筑物)
            {
                return tn.Tag as jzw建筑物;  
            }
            else if (tn.Tag is List<jzw建筑物>)
            {
                tag = tn.Tag as List<jzw建筑物>;
                if (tag.Count == (1))
                {
                    return tag[0];

                }
                return null;
            }
            return null;
        }


        /// <summary>
        /// Swaps the selected building with the one on the previous sibling node. The swap happens
        /// at their positions in qb全部, not in the tree. For example, store [P,Q,R] with Q selected
        /// and P above it becomes [Q,P,R]. Nothing happens if either node does not resolve to
        /// exactly one building.
        /// </summary>
        private void 上移ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var n = skyTree1.SelectedNode;
            var jzw = getTag界域(n);
            if (jzw == null)
            {
                return;
            }
            var ix = skyTree1.SelectedNode.Index - 1;
            if (ix < 0)
            {
                return;
            }
            jzw建筑物 TmpJzw = null;
            if (skyTree1.SelectedNode.Parent == null)
            {
                var tn = skyTree1.Nodes[ix];
                TmpJzw = this.getTag界域(tn);
            }               
            else
            {
                var tn = skyTree1.SelectedNode.Parent.Nodes[ix];
                TmpJzw = this.getTag界域(tn);
            }
            if (TmpJzw == null)
            {
                return;
            }
            // A single pass swaps both entries. Each slot is matched by reference and rewritten at
            // most once, so the two entries trade places.
            for (var i = 0; i < jz.qb全部.Count; i++)
            {
                if (jz.qb全部[i] == jzw)
                {
                    jz.qb全部[i] = TmpJzw;
                } 
                else if (jz.qb全部[i] == TmpJzw)
                {
                    jz.qb全部[i] = jzw;
                }
            }
            AppHost.AppContext.保存();
            this.RefreshTrees(false);
        }

        /// <summary>
        /// Mirrors the move-up handler using the next sibling. The index is checked against the
        /// sibling count, or against the root node count for a top-level node, before the node is
        /// read.
        /// </summary>
        private void 下移ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var n = skyTree1.SelectedNode;
            var jzw = getTag界域(n);
            if (jzw == null)
            {
                return;
            }

            var ix = skyTree1.SelectedNode.Index + 1;

            if (skyTree1.SelectedNode.Parent == null)
            {
                if (ix >= skyTree1.Nodes.Count)
                {
                    return;
                }
            }
            else
            {
                if (ix >= skyTree1.SelectedNode.Parent.Nodes.Count)
                {
                    return;
                }
            }
            jzw建筑物 TmpJzw = null;
            if (skyTree1.SelectedNode.Parent == null)
            {
                var tn = skyTree1.Nodes[ix];
                TmpJzw = this.getTag界域(tn);
            }
            else
            {
                var tn = skyTree1.SelectedNode.Parent.Nodes[ix];
                TmpJzw = this.getTag界域(tn);
            }
            if (TmpJzw == null)
            {
                return;
            }

            for (var i = 0; i < jz.qb全部.Count; i++)
            {
                if (jz.qb全部[i] == jzw)
                {
                    jz.qb全部[i] = TmpJzw;
                }
                else if (jz.qb全部[i] == TmpJzw)
                {
                    jz.qb全部[i] = jzw;
                }
            }
            AppHost.AppContext.保存();
            this.RefreshTrees(false);
        }

        #endregion

        #region # 帮助

        private void btnHelpWeb_Click(object sender, EventArgs e)
        {
            new ParcelBrowser.ParcelBrowserForm().ShowDialog(this);
        }

        private void 网站collect_config_Click(object sender, EventArgs e)
        {
            OSEnvironment.OpenUrl(StringTable.StringTable.GetStringByToken(4860));

        }

        #endregion

        #region # 缓存

        private void saveAs_Click(object sender, EventArgs e)
        {
            // An empty path means the dialog was cancelled. The default file name gets a timestamp
            // from DatServices.
            var f = FileHelper.bcwj保存文件对话框("任意文本文件|*.txt", "记忆", "引任意文本文件对", "记忆" + DatServices.get年月日时分秒文件名(System.DateTime.Now), "");
            if (f == "")
            {
                return;
            }
            // Writes the whole shared store to the file. On success, the folder is opened and a
            // delayed balloon is shown. On failure, a balloon appears next to btn_refrash.
            if (FileHelper.dxdwj对象到文件<jz建筑>(AppHost.AppContext.jz建筑, f))
            {
                FileHelper.llwjj浏览文件夹(f);
                UiHelper.ysqpk延时气泡框(StringTable.StringTable.GetStringByToken(202), StringTable.StringTable.GetStringByToken(210));
                return;
            }

            UiHelper.qpk气泡框(this.btn_refrash, "缓存失败");
        }

        private void openDir_Click(object sender, EventArgs e)
        {
            // Loads from a fixed file in the plugin directory. The control passed in anchors the
            // balloon messages in FromFile.
            var f = AppHost.PluginPaths.插件目录 + StringTable.StringTable.GetStringByToken(4770);
            this.FromFile(f, this.btn_jzdMinus);
        }

        private void openFileAnother_Click(object sender, EventArgs e)
        {
            var f = FileHelper.dkwj打开文件对话框("任意文本文件|*.txt", "记忆", "引任意文本文件对");
            if (f == "")
            {
                return;
            }
            this.FromFile(f, this.btn_save);
            
        }
        
        /// <summary>
        /// The file is read before the user is asked. A read or parse exception shows the
        /// token-4796 message and leaves the current data in place. Only after the user agrees are
        /// both the context copy and jz replaced and every tree rebuilt.
        /// </summary>
        private void FromFile(string f, Control ct)
        {
            try
            {
                var data = FileHelper.wjddx文件到对象<jz建筑>(f);
                if (UiHelper.sfk是否框("这可能会覆盖当前，进行操作吗? " + f))
                {
                    AppHost.AppContext.jz建筑 = data;
                    this.jz = data;
                    RefreshTrees(true);
                    UiHelper.qpk气泡框(ct, "缓存成功");
                }
            }
            catch (Exception)
            {
                UiHelper.qpk气泡框(ct, StringTable.StringTable.GetStringByToken(4796));
            }
        }

        #endregion
        #endregion

        #region # 过程线

        private void BuildingManagerForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Stores the font name and the text of txtxt_search in jz, calls initZD, and saves.
        /// Closing the window is what persists these two settings.
        /// </summary>
        private void BuildingManagerForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            jz.zj_fw_fontName = this.combox_zjfw_font.Text;
            jz.zj_fw_fontSize = this.txtxt_search.Text;
            jz.initZD();
            AppHost.AppContext.保存();
        }

        #endregion
    }
}
