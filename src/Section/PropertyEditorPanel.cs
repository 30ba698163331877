/*
 * Builds a side-by-side editor: a table grid under a five-button text toolbar on the left, and a
 * property grid on the right whose width stays fixed when the control is resized.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RalvoDor;
using PrintTableGrid;

namespace Section
{
    internal class PropertyEditorPanel : UserControl
    {
        private global::RalvoDor.字段表 fieldTable;

        private object currentObject;

        private System.ComponentModel.IContainer components;

        private global::System.Windows.Forms.SplitContainer splitContainer;

        private global::System.Windows.Forms.ToolStrip toolStrip;

        private global::System.Windows.Forms.ToolStripButton toolButton3;

        private global::System.Windows.Forms.ToolStripButton toolButton1;

        private global::System.Windows.Forms.ToolStripButton toolButton2;

        private global::System.Windows.Forms.ToolStripButton toolButton4;

        private global::System.Windows.Forms.ToolStripButton toolButton5;

        public global::PropertyGridEx.PropertyGridEx propertyGrid;

        private TableGridControl tableGrid;

        public PropertyEditorPanel()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the component container only on explicit disposal, not when called from the
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the children are configured, and the table grid is added
        /// before the toolbar so it fills only the space the toolbar leaves.
        /// </summary>
        private void InitializeComponent()
        {
            components = new global::System.ComponentModel.Container();
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(PropertyEditorPanel));
            splitContainer = new global::System.Windows.Forms.SplitContainer();
            toolStrip = new global::System.Windows.Forms.ToolStrip();
            toolButton1 = new global::System.Windows.Forms.ToolStripButton();
            toolButton2 = new global::System.Windows.Forms.ToolStripButton();
            toolButton3 = new global::System.Windows.Forms.ToolStripButton();
            toolButton4 = new global::System.Windows.Forms.ToolStripButton();
            toolButton5 = new global::System.Windows.Forms.ToolStripButton();
            propertyGrid = new global::PropertyGridEx.PropertyGridEx();
            tableGrid = new TableGridControl();
            splitContainer.Panel1.SuspendLayout();
            splitContainer.Panel2.SuspendLayout();
            splitContainer.SuspendLayout();
            toolStrip.SuspendLayout();
            SuspendLayout();

            splitContainer.Dock = DockStyle.Fill;
            splitContainer.FixedPanel = FixedPanel.Panel2;
            splitContainer.Location = new System.Drawing.Point(0, 0);
            splitContainer.Name = StringTable.StringTable.GetStringByToken(2738);
            splitContainer.Panel1.Controls.Add(tableGrid);
            splitContainer.Panel1.Controls.Add(toolStrip);
            splitContainer.Panel2.Controls.Add(propertyGrid);
            splitContainer.Size = new Size(662, 442);
            splitContainer.SplitterDistance = 395;
            splitContainer.TabIndex = 0;

            toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip.Items.AddRange(new ToolStripItem[] { toolButton1, toolButton2, toolButton3, toolButton4, toolButton5 });
            toolStrip.Location = new System.Drawing.Point(0, 0);
            toolStrip.Name = StringTable.StringTable.GetStringByToken(60262);
            toolStrip.RenderMode = ToolStripRenderMode.Professional;
            toolStrip.Size = new Size(395, 25);
            toolStrip.TabIndex = 1;
            toolStrip.Text = StringTable.StringTable.GetStringByToken(60262);

            toolButton1.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolButton1.ImageTransparentColor = Color.Magenta;
            toolButton1.Name = StringTable.StringTable.GetStringByToken(60436);
            toolButton1.Size = new Size(36, 22);
            toolButton1.Text = StringTable.StringTable.GetStringByToken(66622);

            toolButton2.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolButton2.ImageTransparentColor = Color.Magenta;
            toolButton2.Name = StringTable.StringTable.GetStringByToken(61986);
            toolButton2.Size = new Size(36, 22);
            toolButton2.Text = StringTable.StringTable.GetStringByToken(66630);

            toolButton3.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolButton3.ImageTransparentColor = Color.Magenta;
            toolButton3.Name = StringTable.StringTable.GetStringByToken(60334);
            toolButton3.Size = new Size(36, 22);
            toolButton3.Text = StringTable.StringTable.GetStringByToken(49476);

            toolButton4.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolButton4.ImageTransparentColor = Color.Magenta;
            toolButton4.Name = StringTable.StringTable.GetStringByToken(62112);
            toolButton4.Size = new Size(36, 22);
            toolButton4.Text = StringTable.StringTable.GetStringByToken(66638);

            toolButton5.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolButton5.ImageTransparentColor = Color.Magenta;
            toolButton5.Name = StringTable.StringTable.GetStringByToken(61230);
            toolButton5.Size = new Size(36, 22);
            toolButton5.Text = StringTable.StringTable.GetStringByToken(11742);

            propertyGrid.DocCommentDescription.AutoEllipsis = true;
            propertyGrid.DocCommentDescription.Cursor = Cursors.Default;
            propertyGrid.DocCommentDescription.Location = new System.Drawing.Point(3, 19);
            propertyGrid.DocCommentDescription.Name = "";
            propertyGrid.DocCommentDescription.Size = new Size(257, 36);
            propertyGrid.DocCommentDescription.TabIndex = 1;
            propertyGrid.DocCommentImage = null;
            propertyGrid.DocCommentTitle.Cursor = Cursors.Default;
            propertyGrid.DocCommentTitle.Font = new Font(StringTable.StringTable.GetStringByToken(1556), 9f, FontStyle.Bold);
            propertyGrid.DocCommentTitle.Location = new System.Drawing.Point(3, 3);
            propertyGrid.DocCommentTitle.Name = "";
            propertyGrid.DocCommentTitle.Size = new Size(257, 16);
            propertyGrid.DocCommentTitle.TabIndex = 0;
            propertyGrid.DocCommentTitle.UseMnemonic = false;
            propertyGrid.Dock = DockStyle.Fill;
            propertyGrid.Location = new System.Drawing.Point(0, 0);
            propertyGrid.Name = StringTable.StringTable.GetStringByToken(57992);
            propertyGrid.Size = new Size(263, 442);
            propertyGrid.TabIndex = 0;
            propertyGrid.ToolStrip.AccessibleName = StringTable.StringTable.GetStringByToken(58026);
            propertyGrid.ToolStrip.AccessibleRole = AccessibleRole.ToolBar;
            propertyGrid.ToolStrip.AllowMerge = false;
            propertyGrid.ToolStrip.AutoSize = false;
            propertyGrid.ToolStrip.CanOverflow = false;
            propertyGrid.ToolStrip.Dock = DockStyle.None;
            propertyGrid.ToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            propertyGrid.ToolStrip.Location = new System.Drawing.Point(0, 1);
            propertyGrid.ToolStrip.Name = "";
            propertyGrid.ToolStrip.Padding = new Padding(2, 0, 1, 0);
            propertyGrid.ToolStrip.Size = new Size(263, 25);
            propertyGrid.ToolStrip.TabIndex = 1;
            propertyGrid.ToolStrip.TabStop = true;
            propertyGrid.ToolStrip.Text = StringTable.StringTable.GetStringByToken(58036);

            tableGrid.Dock = DockStyle.Fill;
            tableGrid.Location = new System.Drawing.Point(0, 25);
            tableGrid.Name = StringTable.StringTable.GetStringByToken(66646);
            tableGrid.SetCurrentRow(1);
            tableGrid.Size = new Size(395, 417);
            tableGrid.TabIndex = 2;

            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(splitContainer);
            Name = StringTable.StringTable.GetStringByToken(66666);
            Size = new Size(662, 442);
            splitContainer.Panel1.ResumeLayout(false);
            splitContainer.Panel1.PerformLayout();
            splitContainer.Panel2.ResumeLayout(false);
            splitContainer.ResumeLayout(false);
            toolStrip.ResumeLayout(false);
            toolStrip.PerformLayout();
            ResumeLayout(false);
        }
    }
}
