/*
 * A checkbox dialog that lists one top-level node per item from the app context's fw房屋() and
 * fs附属() collections. Each node's Name holds the item's dm代码, and that Name is the key used for
 * every check and uncheck. A caller can preset the checks with SetCheckedKeys before showing the
 * form. After it closes, the caller reads DialogAccepted and SelectedKeys.
 */
namespace TreeSelection {
    using CoreUI;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using System.ComponentModel;

    internal class TreeCheckForm : CoreUI.CenForm {
        /// <summary>
        /// Set to true only by the OK button, so closing the form any other way leaves it false and
        /// leaves SelectedKeys null.
        /// </summary>
        public bool DialogAccepted;
        public List<String> SelectedKeys;

        private System.ComponentModel.IContainer components;
        private CoreUI.SkyTree partTree;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Button selectAllButton;
        private System.Windows.Forms.Button invertButton;

        public TreeCheckForm() {
            this.InitializeComponent();
            // Removes the four fixed nodes that InitializeComponent adds, so only the app-context
            // items remain.
            this.partTree.Nodes.Clear();
            var hp = RalvoDor.AppHost.AppContext.jz建筑.fw房屋().ToList();
            hp.AddRange(RalvoDor.AppHost.AppContext.jz建筑.fs附属().ToList());
            foreach (var item in hp) {
                var treeNode = item.GetTreeNode(1, null, false);
                // This Name is the key that SetCheckedKeys matches and GetCheckedKeys returns.
                treeNode.Name = item.dm代码;
                this.partTree.Nodes.Add(treeNode);
            }
        }

        /// <summary>
        /// Unchecks every top-level node first, then checks each node whose Name equals a key. For
        /// example, keys ["A","Z"] over nodes A and B check only A. Keys with no match, and
        /// duplicate keys, have no further effect.
        /// </summary>
        public void SetCheckedKeys(List<string> keys) {
            foreach (TreeNode item in partTree.Nodes) {
                item.Checked = false;
            }
            foreach (String 名称s in keys) {
                foreach (TreeNode item in partTree.Nodes) {
                    if (item.Name == 名称s) {
                        item.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Collects the checked top-level names in tree order; child nodes are never read.
        /// </summary>
        public List<String> GetCheckedKeys() {
            List<String> treeItems = new List<string>();
            foreach (TreeNode item in partTree.Nodes) {
                if (item.Checked) {
                    treeItems.Add(item.Name);
                }
            }
            return treeItems;
        }

        private void OkButton_Click(object sender, EventArgs e) {
            DialogAccepted = true;
            // Captures the checks before Close, so the caller can read them afterwards.
            SelectedKeys = GetCheckedKeys();
            this.Close();
        }

        private void SelectAllButton_Click(object sender, EventArgs e) {
            foreach (TreeNode item in partTree.Nodes) {
                item.Checked = true;
            }
        }

        private void InvertButton_Click(object sender, EventArgs e) {
            foreach (TreeNode item in partTree.Nodes) {
                item.Checked = !item.Checked;
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("房屋");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("QX");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("SX");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("节点4");
            this.partTree = new CoreUI.SkyTree();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.okButton = new System.Windows.Forms.Button();
            this.selectAllButton = new System.Windows.Forms.Button();
            this.invertButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // partTree
            // 
            this.partTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.partTree.BseSelectedNode = null;
            this.partTree.CheckBoxes = true;
            this.partTree.ImageIndex = 0;
            this.partTree.ImageList = this.imageList;
            this.partTree.ItemHeight = 21;
            this.partTree.Location = new System.Drawing.Point(12, 39);
            this.partTree.Name = "partTree";
            treeNode1.Name = "房屋";
            treeNode1.Text = "房屋";
            treeNode2.Name = "QX";
            treeNode2.Text = "QX";
            treeNode3.Name = "SX";
            treeNode3.Text = "SX";
            treeNode4.Name = "节点4";
            treeNode4.Text = "节点4";
            this.partTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4});
            this.partTree.SelectedImageIndex = 0;
            this.partTree.Size = new System.Drawing.Size(310, 437);
            this.partTree.TabIndex = 0;
            // 
            // imageList1
            // 
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // button1
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(247, 487);
            this.okButton.Name = "button1";
            this.okButton.Size = new System.Drawing.Size(75, 39);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "确定";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // button2
            // 
            this.selectAllButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.selectAllButton.ForeColor = System.Drawing.Color.Maroon;
            this.selectAllButton.Location = new System.Drawing.Point(12, 12);
            this.selectAllButton.Name = "button2";
            this.selectAllButton.Size = new System.Drawing.Size(38, 23);
            this.selectAllButton.TabIndex = 5;
            this.selectAllButton.Text = "全选";
            this.selectAllButton.UseVisualStyleBackColor = true;
            this.selectAllButton.Click += new System.EventHandler(this.SelectAllButton_Click);
            // 
            // button3
            // 
            this.invertButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.invertButton.ForeColor = System.Drawing.Color.Maroon;
            this.invertButton.Location = new System.Drawing.Point(56, 12);
            this.invertButton.Name = "button3";
            this.invertButton.Size = new System.Drawing.Size(38, 23);
            this.invertButton.TabIndex = 6;
            this.invertButton.Text = "反选";
            this.invertButton.UseVisualStyleBackColor = true;
            this.invertButton.Click += new System.EventHandler(this.InvertButton_Click);
            // 
            // TreeCheckForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(334, 538);
            this.Controls.Add(this.invertButton);
            this.Controls.Add(this.selectAllButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.partTree);
            this.Name = "上下部";
            this.Text = "选择部位";
            this.ResumeLayout(false);

        }

    }
}
