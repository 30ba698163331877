/*
 * Shows a query string as a tree of parsed formula items and lets the user edit it through that
 * tree. Every change goes through ApplyFilter: typing in the text box, adding an item from
 * LayerEditorForm, deleting a node or editing one all produce a new query string. ApplyFilter
 * normalizes that string, stores it in lastQuery and calls LoadTree. LoadTree parses lastQuery
 * into searchResult and rebuilds the nodes, each tagged with its MJdat, which Delete and Edit
 * later read back.
 */
namespace TreeSearchForms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using CoreSYS;
    using CoreUI;
    using LayerEditing;
    using RalvoDor.标准;
    using IContainer = System.ComponentModel.IContainer;
    using Strings = global::StringTable.StringTable;

    internal class TreeSearchForm : UserControl
    {
        /// <summary>
        /// Set only by ApplyFilter; null until the first call.
        /// </summary>
        private string lastQuery;
        public bool FilterActive;
        /// <summary>
        /// Parsed from lastQuery by LoadTree; tree node Tags point at items in its Formulas list,
        /// so changing those items changes what ToText produces.
        /// </summary>
        private AreaFormulas.AreaCalculator searchResult;
        private IContainer components;
        private SkyTitlePanel titlePanel;
        private Button okButton;
        private SkyTree resultTree;
        private ImageList imageList;
        private Button deleteButton;
        private TextBox queryTextBox;
        private ContextMenuStrip treeContextMenu;
        private ToolStripMenuItem deleteMenuItem;
        private ToolStripMenuItem deleteMenuItem2;
        private ToolStripMenuItem editMenuItem;

        public TreeSearchForm()
        {
            this.InitializeComponent();
        }

        private void QueryTextBox_TextChanged(object sender, EventArgs e)
        {
            this.ApplyFilter(this.queryTextBox.Text);
        }

        public void SetTitle(string title)
        {
            this.titlePanel.TitleText = title;
        }

        public void ApplyFilter(string query)
        {
            // Round-trips the input through AreaCalculator, so lastQuery always holds its
            // normalized Text form.
            query = new AreaFormulas.AreaCalculator(query).Text;
            this.lastQuery = query;
            // Detached while LoadTree and the FilterActive branch write queryTextBox.Text;
            // otherwise those writes would re-enter ApplyFilter.
            this.queryTextBox.TextChanged -= this.QueryTextBox_TextChanged;
            this.LoadTree();
            // A one-shot flag set by callers: it is cleared here after forcing the box to show
            // lastQuery.
            if (this.FilterActive)
            {
                this.FilterActive = false;
                this.queryTextBox.Text = this.lastQuery;
            }
            this.queryTextBox.TextChanged += this.QueryTextBox_TextChanged;
        }

        public string GetLastQuery()
        {
            return this.lastQuery;
        }

        private void LoadTree()
        {
            this.resultTree.Nodes.Clear();
            // Compared ignoring case, so input that differs from the normalized query only by
            // letter case is left as typed.
            if (this.queryTextBox.Text.ToUpper() != this.lastQuery.ToUpper())
            {
                // For this value, a blank box stays blank and only non-blank text is replaced.
                if (this.lastQuery == "自选商品")
                {
                    if (this.queryTextBox.Text.Trim() != "")
                    {
                        this.queryTextBox.Text = this.lastQuery;
                    }
                }
                else
                {
                    this.queryTextBox.Text = this.lastQuery;
                }
            }
            // This token's text is shown as a single plain node without parsing, and searchResult
            // keeps its previous value.
            if (this.lastQuery == Strings.GetStringByToken(4642))
            {
                this.resultTree.Nodes.Add(new TreeNode(Strings.GetStringByToken(4642)));
                return;
            }
            this.searchResult = new AreaFormulas.AreaCalculator(this.lastQuery);
            // With exactly one formula the node is added without ExpandAll; with zero the loop
            // adds nothing.
            if (this.searchResult.Formulas.Count == 1)
            {
                TreeNode singleNode = this.searchResult.Formulas[0].GetNode(0, this.searchResult.Formulas.Count, this.treeContextMenu);
                singleNode.Tag = this.searchResult.Formulas[0];
                this.resultTree.Nodes.Add(singleNode);
            }
            else
            {
                int index = 0;
                while (index < this.searchResult.Formulas.Count)
                {
                    MJdat item = this.searchResult.Formulas[index];
                    TreeNode node = item.GetNode(index, this.searchResult.Formulas.Count, this.treeContextMenu);
                    node.Tag = item;
                    this.resultTree.Nodes.Add(node);
                    index++;
                }
                this.resultTree.ExpandAll();
            }
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            LayerEditorForm editor = new LayerEditorForm();
            editor.ShowDialog();
            if (editor.IsConfirmed)
            {
                // The new item is appended to the current query, joined by token 1350's text, and
                // the whole string is re-parsed.
                this.ApplyFilter(this.lastQuery + Strings.GetStringByToken(1350) + editor.Result.code);
            }
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
            if (this.resultTree.SelectedNode == null)
            {
                Steep.SteepShowhd(this.resultTree, "请选择一个商品！");
                return;
            }
            // Nodes whose Tag is not an MJdat, such as the single-node case above, make the delete
            // do nothing.
            MJdat item = this.resultTree.SelectedNode.Tag as MJdat;
            if (item != null)
            {
                // The item is removed from the parsed list, which is then turned back into text,
                // so the tree is rebuilt from the shorter query.
                this.searchResult.Formulas.Remove(item);
                string query = this.searchResult.ToText();
                this.ApplyFilter(query);
            }
        }

        private void DeleteMenuItem_Click(object sender, EventArgs e)
        {
            this.DeleteButton_Click(null, null);
        }

        private void EditMenuItem_Click(object sender, EventArgs e)
        {
            if (this.resultTree.SelectedNode == null)
            {
                Steep.SteepShowhd(this.resultTree, "请选择一个商品！");
                return;
            }
            MJdat item = this.resultTree.SelectedNode.Tag as MJdat;
            LayerEditorForm editor = new LayerEditorForm(item);
            editor.ShowDialog();
            if (!editor.IsConfirmed)
            {
                return;
            }
            // The edited values are copied onto the same object held in searchResult.Formulas, so
            // ToText below includes them.
            item.code = editor.Result.code;
            item.name = editor.Result.name;
            item.Ratio = editor.Result.Ratio;
            item.EndFloor = editor.Result.EndFloor;
            item.StartFloor = editor.Result.StartFloor;
            item.TotalArea = editor.Result.TotalArea;
            this.ApplyFilter(this.searchResult.ToText());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            TreeNode treeNode1 = new System.Windows.Forms.TreeNode(Strings.GetStringByToken(2692));
            TreeNode treeNode2 = new System.Windows.Forms.TreeNode(Strings.GetStringByToken(6896), new System.Windows.Forms.TreeNode[] { treeNode1 });
            this.titlePanel = new CoreUI.SkyTitlePanel();
            this.queryTextBox = new System.Windows.Forms.TextBox();
            this.deleteButton = new System.Windows.Forms.Button();
            this.resultTree = new CoreUI.SkyTree();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.okButton = new System.Windows.Forms.Button();
            this.treeContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.titlePanel.SuspendLayout();
            this.treeContextMenu.SuspendLayout();
            this.SuspendLayout();
            //
            // titlePanel
            //
            this.titlePanel.aliType = CoreUI.AliType.Center;
            this.titlePanel.AllCon = null;
            this.titlePanel.BodyNoBackColor = false;
            this.titlePanel.Controls.Add(this.queryTextBox);
            this.titlePanel.Controls.Add(this.deleteButton);
            this.titlePanel.Controls.Add(this.resultTree);
            this.titlePanel.Controls.Add(this.okButton);
            this.titlePanel.direction = CoreUI.Direction.UpToDown;
            this.titlePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.titlePanel.ForeColor = System.Drawing.Color.Black;
            this.titlePanel.Location = new System.Drawing.Point(0, 0);
            this.titlePanel.Name = Strings.GetStringByToken(2772);
            this.titlePanel.Size = new System.Drawing.Size(453, 369);
            this.titlePanel.TabIndex = 3;
            this.titlePanel.TitleHeight = 28;
            this.titlePanel.TitleText = "操作提示";
            this.titlePanel.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
            this.titlePanel.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
            this.titlePanel.是否自动颜色 = false;
            this.titlePanel.标题填充颜色 = System.Drawing.Color.FromArgb(230, 230, 230);
            this.titlePanel.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
            //
            // queryTextBox
            //
            this.queryTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.queryTextBox.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.queryTextBox.Location = new System.Drawing.Point(3, 31);
            this.queryTextBox.Name = Strings.GetStringByToken(5812);
            this.queryTextBox.Size = new System.Drawing.Size(447, 26);
            this.queryTextBox.TabIndex = 3;
            //
            // deleteButton
            //
            this.deleteButton.Location = new System.Drawing.Point(42, -1);
            this.deleteButton.Name = Strings.GetStringByToken(384);
            this.deleteButton.Size = new System.Drawing.Size(40, 30);
            this.deleteButton.TabIndex = 2;
            this.deleteButton.Text = Strings.GetStringByToken(5262);
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            //
            // resultTree
            //
            this.resultTree.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right));
            this.resultTree.BorderStyle = System.Windows.Forms.BorderStyle.None;
            treeNode1.ImageIndex = 1;
            treeNode1.Name = Strings.GetStringByToken(2692);
            treeNode1.Text = Strings.GetStringByToken(2692);
            treeNode2.BackColor = System.Drawing.SystemColors.Highlight;
            treeNode2.ForeColor = System.Drawing.SystemColors.HighlightText;
            treeNode2.Name = Strings.GetStringByToken(2682);
            treeNode2.Text = Strings.GetStringByToken(6896);
            this.resultTree.BseSelectedNode = treeNode2;
            this.resultTree.ImageIndex = 0;
            this.resultTree.ImageList = this.imageList;
            this.resultTree.ItemHeight = 21;
            this.resultTree.Location = new System.Drawing.Point(1, 64);
            this.resultTree.Name = Strings.GetStringByToken(2834);
            this.resultTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] { treeNode2 });
            this.resultTree.SelectedImageIndex = 0;
            this.resultTree.ShowRootLines = false;
            this.resultTree.Size = new System.Drawing.Size(451, 304);
            this.resultTree.TabIndex = 1;
            //
            // imageList
            //
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            //
            // okButton
            //
            this.okButton.Location = new System.Drawing.Point(-1, -1);
            this.okButton.Name = Strings.GetStringByToken(1462);
            this.okButton.Size = new System.Drawing.Size(44, 30);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OkButton_Click);
            //
            // treeContextMenu
            //
            this.treeContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.editMenuItem, this.deleteMenuItem });
            this.treeContextMenu.Name = Strings.GetStringByToken(5082);
            this.treeContextMenu.Size = new System.Drawing.Size(153, 70);
            //
            // deleteMenuItem
            //
            this.deleteMenuItem.Name = Strings.GetStringByToken(6638);
            this.deleteMenuItem.Size = new System.Drawing.Size(152, 22);
            this.deleteMenuItem.Text = Strings.GetStringByToken(5262);
            this.deleteMenuItem.Click += new System.EventHandler(this.DeleteMenuItem_Click);
            //
            // deleteMenuItem2
            //
            this.deleteMenuItem2.Name = Strings.GetStringByToken(5220);
            this.deleteMenuItem2.Size = new System.Drawing.Size(152, 22);
            this.deleteMenuItem2.Text = Strings.GetStringByToken(5262);
            //
            // editMenuItem
            //
            this.editMenuItem.Name = Strings.GetStringByToken(5096);
            this.editMenuItem.Size = new System.Drawing.Size(152, 22);
            this.editMenuItem.Text = "修改";
            this.editMenuItem.Click += new System.EventHandler(this.EditMenuItem_Click);
            //
            // TreeSearchForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.titlePanel);
            this.Name = Strings.GetStringByToken(72028);
            this.Size = new System.Drawing.Size(453, 369);
            this.titlePanel.ResumeLayout(false);
            this.titlePanel.PerformLayout();
            this.treeContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
