/*
 * A WinForms dialog that shows each non-null node item flagged isXF as a checkable tree node and
 * records which ones the user chooses to run. The constructor adds one root node per qualifying
 * item, keeps the item in the node's Tag and sets the check from isRunXF. On OK, each root node's
 * check state is written back to its item's isRunXF. The dialog closes with Accepted set only if
 * at least one node is checked; otherwise it shows a message on the tree.
 */
using System;
using System.Collections.Generic;
using RalvoDor;

namespace DatErrorSelection
{
    class NodeSelectionForm : CoreUI.TitleCenForm
    {
        public bool Accepted;

        static NodeSelectionForm()
        {
            Bootstrap3.StaticInitializer.Initialize();
        }

        /// <summary>
        /// Sums the counts that GetNode reports for non-null isXF items and joins their text with
        /// commas. Items with a count of 0 are left out of both the sum and the list. For counts 3,
        /// 0 and 2 on items A, B and C, it returns 5 and "A,C". With no counted items, names stays
        /// empty.
        /// </summary>
        public static int CountErrors(List<LanriNex.Engine.DatError.NodeItem> nodeItems, out string names)
        {
            names = "";
            int total = 0;
            foreach (var item in nodeItems)
            {
                if (item != null && item.isXF)
                {
                    int count = 0;
                    item.GetNode(out count);
                    if (count != 0)
                    {
                        total += count;
                        names += item.text + ",";
                    }
                }
            }
            if (names != "")
            {
                // Removes the trailing comma left by the loop.
                names = names.Substring(0, names.Length - 1);
            }
            return total;
        }

        List<LanriNex.Engine.DatError.NodeItem> nodeItems;

        public NodeSelectionForm(List<LanriNex.Engine.DatError.NodeItem> items)
        {
            Bootstrap2.Bootstrapper.Flush();
            InitializeComponent();
            nodeItems = items;
            foreach (var item in items)
            {
                if (item != null && item.isXF)
                {
                    var node = new System.Windows.Forms.TreeNode(item.text + StringTable.StringTable.GetStringByToken(18834) + item.ErrorNum);
                    node.Tag = item;
                    node.Checked = item.isRunXF;
                    nodeTree.Nodes.Add(node);
                }
            }
        }

        void OnFormLoad(object sender, EventArgs e)
        {
        }

        void OnOkButtonClick(object sender, EventArgs e)
        {
            var anyChecked = false;
            // Only root nodes exist here, and the constructor gave each one a NodeItem Tag, so the
            // cast below relies on that.
            foreach (System.Windows.Forms.TreeNode node in nodeTree.Nodes)
            {
                if (node.Checked)
                {
                    anyChecked = true;
                }
                (node.Tag as LanriNex.Engine.DatError.NodeItem).isRunXF = node.Checked;
            }
            if (anyChecked)
            {
                // The caller reads Accepted after the dialog closes. It stays false if the form is
                // closed any other way.
                Accepted = true;
                Close();
            }
            else
            {
                UiHelper.qpk气泡框(nodeTree, StringTable.StringTable.GetStringByToken(18846));
            }
        }

        static void OpenUrl(object url)
        {
            CoreSYS.OSEnvironment.OpenUrl((string)url);
        }

        void OnHelpButtonClick(object sender, EventArgs e)
        {
            OpenUrl(StringTable.StringTable.GetStringByToken(18870));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        System.ComponentModel.IContainer components;
        CoreUI.SkyTitlePanel titlePanel;

        void InitializeComponent()
        {
            titlePanel = new CoreUI.SkyTitlePanel();
            nodeTree = new CoreUI.SkyTree();
            okButton = new System.Windows.Forms.Button();
            helpButton = new System.Windows.Forms.Button();
            titlePanel.SuspendLayout();
            SuspendLayout();
            titlePanel.aliType = CoreUI.AliType.Left;
            titlePanel.AllCon = nodeTree;
            titlePanel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            titlePanel.BodyNoBackColor = false;
            titlePanel.Controls.Add(nodeTree);
            titlePanel.direction = CoreUI.Direction.East;
            titlePanel.Location = new System.Drawing.Point(12, 66);
            titlePanel.Name = StringTable.StringTable.GetStringByToken(2772);
            titlePanel.Size = new System.Drawing.Size(480, 271);
            titlePanel.TabIndex = 18;
            titlePanel.是否自动颜色 = false;
            titlePanel.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
            titlePanel.标题填充颜色 = System.Drawing.Color.FromArgb(230, 230, 230);
            titlePanel.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
            titlePanel.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
            titlePanel.TitleHeight = 25;
            titlePanel.TitleText = StringTable.StringTable.GetStringByToken(18966);
            nodeTree.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            nodeTree.BseSelectedNode = null;
            nodeTree.CheckBoxes = true;
            nodeTree.BorderStyle = System.Windows.Forms.BorderStyle.None;
            nodeTree.ForeColor = System.Drawing.Color.Green;
            nodeTree.ItemHeight = 22;
            nodeTree.Location = new System.Drawing.Point(1, 26);
            nodeTree.Name = StringTable.StringTable.GetStringByToken(2834);
            nodeTree.ShowLines = false;
            nodeTree.ShowPlusMinus = false;
            nodeTree.ShowRootLines = false;
            nodeTree.Size = new System.Drawing.Size(478, 244);
            nodeTree.TabIndex = 0;
            okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            okButton.Location = new System.Drawing.Point(412, 345);
            okButton.Name = StringTable.StringTable.GetStringByToken(1462);
            okButton.Size = new System.Drawing.Size(80, 38);
            okButton.TabIndex = 19;
            okButton.Text = StringTable.StringTable.GetStringByToken(18992);
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new System.EventHandler(OnOkButtonClick);
            helpButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            helpButton.BackColor = System.Drawing.Color.DodgerBlue;
            helpButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            helpButton.ForeColor = System.Drawing.Color.White;
            helpButton.Location = new System.Drawing.Point(331, 345);
            helpButton.Name = StringTable.StringTable.GetStringByToken(384);
            helpButton.Size = new System.Drawing.Size(75, 38);
            helpButton.TabIndex = 20;
            helpButton.Text = StringTable.StringTable.GetStringByToken(19004);
            helpButton.UseVisualStyleBackColor = false;
            helpButton.Visible = false;
            helpButton.Click += new System.EventHandler(OnHelpButtonClick);
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(504, 394);
            Controls.Add(helpButton);
            Controls.Add(okButton);
            Controls.Add(titlePanel);
            Name = StringTable.StringTable.GetStringByToken(19016);
            Text = StringTable.StringTable.GetStringByToken(19032);
            Title = StringTable.StringTable.GetStringByToken(19032);
            Load += new System.EventHandler(OnFormLoad);
            Controls.SetChildIndex(titlePanel, 0);
            Controls.SetChildIndex(okButton, 0);
            Controls.SetChildIndex(helpButton, 0);
            titlePanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        CoreUI.SkyTree nodeTree;
        System.Windows.Forms.Button okButton;
        System.Windows.Forms.Button helpButton;
    }
}
