/*
 * Lays out a fixed Windows Forms dialog: a split view with a preset two-level attribute tree
 * beside a detail panel of labels, combo boxes and a read-only text box, plus four bottom buttons,
 * three of them hidden.
 */
using System.Drawing;
using System.Windows.Forms;
using CoreUI;

namespace RelationEditing
{
	internal class RelationEditForm : CenForm
	{
		private System.ComponentModel.IContainer components;

		private Button btnLock;

		private SplitContainer splitContainer;

		private SkyTree treeAttributes;

		private SkyPanel panelDetail;

		private ComboBox comboBoxRelation;

		private ComboBox comboBoxType;

		private Label labelRelationName;

		private Label labelDescription;

		private TextBox textBoxDescription;

		private Label labelType;

		private Button btnDelete;

		private Button btnExit;

		private Button btnOpenWeb;

		public RelationEditForm()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Every name and text comes from a string-table token, and layout stays suspended until
		/// all controls are added.
		/// </summary>
		private void InitializeComponent()
		{
			TreeNode treeNode1 = new TreeNode(StringTable.StringTable.GetStringByToken(41044));
			TreeNode treeNode2 = new TreeNode(StringTable.StringTable.GetStringByToken(41054));
			TreeNode treeNode3 = new TreeNode(StringTable.StringTable.GetStringByToken(40994));
			TreeNode treeNode4 = new TreeNode(StringTable.StringTable.GetStringByToken(41004));
			TreeNode treeNode5 = new TreeNode(StringTable.StringTable.GetStringByToken(2682), new TreeNode[4] { treeNode1, treeNode2, treeNode3, treeNode4 });
			TreeNode treeNode6 = new TreeNode(StringTable.StringTable.GetStringByToken(48846));
			TreeNode treeNode7 = new TreeNode(StringTable.StringTable.GetStringByToken(66982));
			TreeNode treeNode8 = new TreeNode(StringTable.StringTable.GetStringByToken(66994));
			TreeNode treeNode9 = new TreeNode(StringTable.StringTable.GetStringByToken(2692), new TreeNode[3] { treeNode6, treeNode7, treeNode8 });
			TreeNode treeNode10 = new TreeNode(StringTable.StringTable.GetStringByToken(41014));
			TreeNode treeNode11 = new TreeNode(StringTable.StringTable.GetStringByToken(41024));
			TreeNode treeNode12 = new TreeNode(StringTable.StringTable.GetStringByToken(41034));
			btnLock = new Button();
			splitContainer = new SplitContainer();
			treeAttributes = new SkyTree();
			panelDetail = new SkyPanel();
			comboBoxRelation = new ComboBox();
			comboBoxType = new ComboBox();
			labelRelationName = new Label();
			labelDescription = new Label();
			textBoxDescription = new TextBox();
			labelType = new Label();
			btnDelete = new Button();
			btnExit = new Button();
			btnOpenWeb = new Button();
			splitContainer.Panel1.SuspendLayout();
			splitContainer.Panel2.SuspendLayout();
			splitContainer.SuspendLayout();
			panelDetail.SuspendLayout();
			SuspendLayout();
			btnLock.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnLock.Location = new Point(106, 471);
			btnLock.Name = StringTable.StringTable.GetStringByToken(384);
			btnLock.Size = new Size(40, 27);
			btnLock.TabIndex = 22;
			btnLock.Text = StringTable.StringTable.GetStringByToken(11666);
			btnLock.UseVisualStyleBackColor = true;
			btnLock.Visible = false;
			splitContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			splitContainer.Location = new Point(12, 12);
			splitContainer.Name = StringTable.StringTable.GetStringByToken(2738);
			splitContainer.Panel1.Controls.Add(treeAttributes);
			splitContainer.Panel2.Controls.Add(panelDetail);
			splitContainer.Size = new Size(669, 439);
			splitContainer.SplitterDistance = 274;
			splitContainer.TabIndex = 21;
			treeAttributes.BackColor = Color.FromArgb(250, 250, 250);
			treeNode1.Name = StringTable.StringTable.GetStringByToken(41044);
			treeNode1.Text = StringTable.StringTable.GetStringByToken(41044);
			treeNode2.Name = StringTable.StringTable.GetStringByToken(41054);
			treeNode2.Text = StringTable.StringTable.GetStringByToken(41054);
			treeNode3.Name = StringTable.StringTable.GetStringByToken(40994);
			treeNode3.Text = StringTable.StringTable.GetStringByToken(40994);
			treeNode4.Name = StringTable.StringTable.GetStringByToken(41004);
			treeNode4.Text = StringTable.StringTable.GetStringByToken(41004);
			treeNode5.BackColor = SystemColors.Highlight;
			treeNode5.ForeColor = SystemColors.HighlightText;
			treeNode5.Name = StringTable.StringTable.GetStringByToken(2682);
			treeNode5.Text = StringTable.StringTable.GetStringByToken(2682);
			treeAttributes.BseSelectedNode = treeNode5;
			treeAttributes.Dock = DockStyle.Fill;
			treeAttributes.ItemHeight = 21;
			treeAttributes.Location = new Point(0, 0);
			treeAttributes.Name = StringTable.StringTable.GetStringByToken(2834);
			treeNode6.Name = StringTable.StringTable.GetStringByToken(48846);
			treeNode6.Text = StringTable.StringTable.GetStringByToken(48846);
			treeNode7.Name = StringTable.StringTable.GetStringByToken(66982);
			treeNode7.Text = StringTable.StringTable.GetStringByToken(66982);
			treeNode8.Name = StringTable.StringTable.GetStringByToken(66994);
			treeNode8.Text = StringTable.StringTable.GetStringByToken(66994);
			treeNode9.Name = StringTable.StringTable.GetStringByToken(2692);
			treeNode9.Text = StringTable.StringTable.GetStringByToken(2692);
			treeNode10.Name = StringTable.StringTable.GetStringByToken(41014);
			treeNode10.Text = StringTable.StringTable.GetStringByToken(41014);
			treeNode11.Name = StringTable.StringTable.GetStringByToken(41024);
			treeNode11.Text = StringTable.StringTable.GetStringByToken(41024);
			treeNode12.Name = StringTable.StringTable.GetStringByToken(41034);
			treeNode12.Text = StringTable.StringTable.GetStringByToken(41034);
			treeAttributes.Nodes.AddRange(new TreeNode[5] { treeNode5, treeNode9, treeNode10, treeNode11, treeNode12 });
			treeAttributes.Size = new Size(274, 439);
			treeAttributes.TabIndex = 5;
			panelDetail.ColorBK = Color.FromArgb(180, 180, 180);
			panelDetail.Controls.Add(comboBoxRelation);
			panelDetail.Controls.Add(comboBoxType);
			panelDetail.Controls.Add(labelRelationName);
			panelDetail.Controls.Add(labelDescription);
			panelDetail.Controls.Add(textBoxDescription);
			panelDetail.Controls.Add(labelType);
			panelDetail.Dock = DockStyle.Fill;
			panelDetail.Location = new Point(0, 0);
			panelDetail.Name = StringTable.StringTable.GetStringByToken(4210);
			panelDetail.Size = new Size(391, 439);
			panelDetail.TabIndex = 10;
			comboBoxRelation.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			comboBoxRelation.FormattingEnabled = true;
			comboBoxRelation.Location = new Point(20, 144);
			comboBoxRelation.Name = StringTable.StringTable.GetStringByToken(7044);
			comboBoxRelation.Size = new Size(356, 20);
			comboBoxRelation.TabIndex = 16;
			comboBoxRelation.Visible = false;
			comboBoxType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			comboBoxType.FormattingEnabled = true;
			comboBoxType.Location = new Point(20, 89);
			comboBoxType.Name = StringTable.StringTable.GetStringByToken(5842);
			comboBoxType.Size = new Size(356, 20);
			comboBoxType.TabIndex = 15;
			labelRelationName.AutoSize = true;
			labelRelationName.Location = new Point(18, 128);
			labelRelationName.Name = StringTable.StringTable.GetStringByToken(6702);
			labelRelationName.Size = new Size(335, 12);
			labelRelationName.TabIndex = 13;
			labelRelationName.Text = StringTable.StringTable.GetStringByToken(67006);
			labelRelationName.Visible = false;
			labelDescription.AutoSize = true;
			labelDescription.Location = new Point(17, 69);
			labelDescription.Name = StringTable.StringTable.GetStringByToken(5864);
			labelDescription.Size = new Size(209, 12);
			labelDescription.TabIndex = 11;
			labelDescription.Text = StringTable.StringTable.GetStringByToken(67068);
			textBoxDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			textBoxDescription.Location = new Point(17, 33);
			textBoxDescription.Name = StringTable.StringTable.GetStringByToken(5812);
			textBoxDescription.ReadOnly = true;
			textBoxDescription.Size = new Size(359, 21);
			textBoxDescription.TabIndex = 10;
			labelType.AutoSize = true;
			labelType.Location = new Point(16, 14);
			labelType.Name = StringTable.StringTable.GetStringByToken(5902);
			labelType.Size = new Size(95, 12);
			labelType.TabIndex = 9;
			labelType.Text = StringTable.StringTable.GetStringByToken(67108);
			btnDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnDelete.Location = new Point(586, 463);
			btnDelete.Name = StringTable.StringTable.GetStringByToken(1462);
			btnDelete.Size = new Size(95, 42);
			btnDelete.TabIndex = 20;
			btnDelete.Text = StringTable.StringTable.GetStringByToken(1480);
			btnDelete.UseVisualStyleBackColor = true;
			btnExit.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnExit.Location = new Point(12, 471);
			btnExit.Name = StringTable.StringTable.GetStringByToken(332);
			btnExit.Size = new Size(42, 27);
			btnExit.TabIndex = 19;
			btnExit.Text = StringTable.StringTable.GetStringByToken(350);
			btnExit.UseVisualStyleBackColor = true;
			btnExit.Visible = false;
			btnOpenWeb.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnOpenWeb.Location = new Point(60, 471);
			btnOpenWeb.Name = StringTable.StringTable.GetStringByToken(358);
			btnOpenWeb.Size = new Size(40, 27);
			btnOpenWeb.TabIndex = 18;
			btnOpenWeb.Text = StringTable.StringTable.GetStringByToken(376);
			btnOpenWeb.UseVisualStyleBackColor = true;
			btnOpenWeb.Visible = false;
			AutoScaleDimensions = new SizeF(6f, 12f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(693, 518);
			Controls.Add(btnLock);
			Controls.Add(splitContainer);
			Controls.Add(btnDelete);
			Controls.Add(btnExit);
			Controls.Add(btnOpenWeb);
			Name = StringTable.StringTable.GetStringByToken(67128);
			Text = StringTable.StringTable.GetStringByToken(67182);
			splitContainer.Panel1.ResumeLayout(false);
			splitContainer.Panel2.ResumeLayout(false);
			splitContainer.ResumeLayout(false);
			panelDetail.ResumeLayout(false);
			panelDetail.PerformLayout();
			ResumeLayout(false);
		}
	}
}
