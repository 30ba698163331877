/*
 * Shows each building from AppHost.AppContext.jz建筑.fw房屋() as a checkbox node in TreeBuilding,
 * checked when its dm代码 is in AppHost.AppContext.gs归属低优先级. Load fills the tree and button1
 * re-checks nodes by name keywords. Button_Cancel writes the checked codes back, calls 保存 and
 * closes, so checks made before closing the form any other way are not saved.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using CoreUI;
using RalvoDor;
namespace BuildingTree2
{
	internal class BuildingTreeForm : CoreUI.CenForm
	{
		public BuildingTreeForm()
		{
			this.InitializeComponent(); // 它挂上 Load：打开时列出房屋类型
		}

		/// <summary>
		/// Rebuilds the tree from scratch, discarding earlier checks; each node keeps its building
		/// in Tag for the save step.
		/// </summary>
		private void LoadBuildings()
		{
			List<jzw建筑物> list = AppHost.AppContext.jz建筑.fw房屋();
			this.TreeBuilding.Nodes.Clear();
			foreach (jzw建筑物 build in list)
			{
				TreeNode treeNode = build.GetTreeNode(1, null, true);

				// Child nodes are dropped so the tree stays one level deep, matching the
				// top-level-only loops in the button handlers.
				treeNode.Nodes.Clear();
				treeNode.Tag = build;
				// A node is checked only if its code occurs exactly once, so a code listed twice
				// leaves it unchecked, as does a missing code.
				if (AppHost.AppContext.gs归属低优先级.Where((string t) => t == build.dm代码).Count<string>() == 1)
				{
					treeNode.Checked = true;
				}
				else
				{
					treeNode.Checked = false;
				}
				treeNode.Name = StringTable.StringTable.GetStringByToken(2120);
				this.TreeBuilding.Nodes.Add(treeNode);
			}
		}

		private void BuildingTreeForm_Load(object sender, EventArgs e)
		{
			this.LoadBuildings();
		}

		/// <summary>
		/// The new list replaces the old one outright, in node order, so unchecked buildings drop
		/// out of it.
		/// </summary>
		private void Button_Cancel_Click(object sender, EventArgs e)
		{
			List<string> list = new List<string>();
			foreach (object obj in this.TreeBuilding.Nodes)
			{
				TreeNode treeNode = (TreeNode)obj;
				if (treeNode.Checked)
				{
					jzw建筑物 building = treeNode.Tag as jzw建筑物;
					list.Add(building.dm代码);
				}
			}
			AppHost.AppContext.gs归属低优先级 = list;
			AppHost.AppContext.保存();
			this.Close();
		}

		/// <summary>
		/// Only changes check marks and saves nothing. A name containing any keyword is checked and
		/// every other node is cleared.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			foreach (object obj in this.TreeBuilding.Nodes)
			{
				TreeNode treeNode = (TreeNode)obj;
				jzw建筑物 building = treeNode.Tag as jzw建筑物;
				if (building.mc名称.Contains("母线") || building.mc名称.Contains("低压"))
				{
					treeNode.Checked = true;
				}
				else if (building.mc名称.Contains("高压"))
				{
					treeNode.Checked = true;
				}
				else if (building.mc名称.Contains("变压器"))
				{
					treeNode.Checked = true;
				}
				else if (building.mc名称.Contains(StringTable.StringTable.GetStringByToken(80640)))
				{
					treeNode.Checked = true;
				}
				else
				{
					treeNode.Checked = false;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.panel_Gis1 = new SkyPanel();
			this.richTextBox_Gis1 = new RichTextBox();
			this.Button_Cancel = new Button();
			this.TreeBuilding = new SkyTree();
			this.imageList1 = new ImageList(this.components);
			this.grawicPanel1 = new SkyTitlePanel();
			this.button1 = new Button();
			this.panel_Gis1.SuspendLayout();
			this.grawicPanel1.SuspendLayout();
			base.SuspendLayout();
			this.panel_Gis1.Anchor = ((AnchorStyles.Left | AnchorStyles.Right) | AnchorStyles.Top);
			this.panel_Gis1.BackColor = Color.FromArgb(192, 255, 192);
			this.panel_Gis1.ColorBK = Color.FromArgb(180, 180, 180);
			this.panel_Gis1.Controls.Add(this.richTextBox_Gis1);
			this.panel_Gis1.Location = new Point(12, 12);
			this.panel_Gis1.Name = "panel_Gis1";
			this.panel_Gis1.Size = new Size(365, 139);
			this.panel_Gis1.TabIndex = 18;
			this.richTextBox_Gis1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right | (AnchorStyles.Left | AnchorStyles.Top));
			this.richTextBox_Gis1.BackColor = Color.FromArgb(192, 255, 192);
			this.richTextBox_Gis1.BorderStyle = BorderStyle.None;
			this.richTextBox_Gis1.ForeColor = Color.Green;
			this.richTextBox_Gis1.Location = new Point(3, 3);
			this.richTextBox_Gis1.Name = "richTextBox_Gis1";
			this.richTextBox_Gis1.ReadOnly = true;
			this.richTextBox_Gis1.ScrollBars = RichTextBoxScrollBars.None;
			this.richTextBox_Gis1.Size = new Size(359, 133);
			this.richTextBox_Gis1.TabIndex = 27;
			this.richTextBox_Gis1.Text = "1.冲突时，低优先级统一";
			this.Button_Cancel.Anchor = (AnchorStyles.Right | AnchorStyles.Bottom);
			this.Button_Cancel.Location = new Point(328, 468);
			this.Button_Cancel.Name = "Button_Cancel";
			this.Button_Cancel.Size = new Size(49, 37);
			this.Button_Cancel.TabIndex = 19;
			this.Button_Cancel.Text = "确定";
			this.Button_Cancel.UseVisualStyleBackColor = true;
			this.Button_Cancel.Click += new EventHandler(this.Button_Cancel_Click);
			this.TreeBuilding.Anchor = (AnchorStyles.Left | AnchorStyles.Right | (AnchorStyles.Top | AnchorStyles.Bottom));
			this.TreeBuilding.BorderStyle = BorderStyle.None;
			this.TreeBuilding.BseSelectedNode = null;
			this.TreeBuilding.CheckBoxes = true;
			this.TreeBuilding.ImageIndex = 0;
			this.TreeBuilding.ImageList = this.imageList1;
			this.TreeBuilding.ItemHeight = 19;
			this.TreeBuilding.Location = new Point(3, 29);
			this.TreeBuilding.Name = "TreeBuilding";
			this.TreeBuilding.SelectedImageIndex = 0;
			this.TreeBuilding.Size = new Size(359, 271);
			this.TreeBuilding.TabIndex = 20;
			this.imageList1.TransparentColor = Color.Transparent;
			this.grawicPanel1.aliType = AliType.FullTop;
			this.grawicPanel1.AllCon = null;
			this.grawicPanel1.Anchor = (AnchorStyles.Left | AnchorStyles.Right | (AnchorStyles.Top | AnchorStyles.Bottom));
			this.grawicPanel1.BodyNoBackColor = false;
			this.grawicPanel1.Controls.Add(this.button1);
			this.grawicPanel1.Controls.Add(this.TreeBuilding);
			this.grawicPanel1.direction = Direction.Vertical;
			this.grawicPanel1.Location = new Point(12, 157);
			this.grawicPanel1.Name = "grawicPanel1";
			this.grawicPanel1.Size = new Size(365, 303);
			this.grawicPanel1.TabIndex = 21;
			this.grawicPanel1.TitleHeight = 25;
			this.grawicPanel1.TitleText = "";
			this.grawicPanel1.内容填充颜色 = Color.FromArgb(255, 255, 255);
			this.grawicPanel1.字体颜色 = Color.FromArgb(0, 0, 0);
			this.grawicPanel1.标题填充颜色 = Color.FromArgb(230, 230, 230);
			this.grawicPanel1.边框颜色 = Color.FromArgb(180, 180, 180);
			this.grawicPanel1.是否自动颜色 = false;
			this.button1.FlatStyle = FlatStyle.Flat;
			this.button1.Location = new Point(0, 0);
			this.button1.Name = "button1";
			this.button1.Size = new Size(39, 26);
			this.button1.TabIndex = 22;
			this.button1.Text = "确定";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new EventHandler(this.button1_Click);
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(389, 515);
			base.Controls.Add(this.grawicPanel1);
			base.Controls.Add(this.Button_Cancel);
			base.Controls.Add(this.panel_Gis1);
			base.Name = StringTable.StringTable.GetStringByToken(81060);
			this.Text = StringTable.StringTable.GetStringByToken(81096);
			this.Load += new EventHandler(this.BuildingTreeForm_Load);
			this.panel_Gis1.ResumeLayout(false);
			this.grawicPanel1.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Owns imageList1, so Dispose releases it.
		/// </summary>
		private IContainer components = null;

		private SkyPanel panel_Gis1;

		private RichTextBox richTextBox_Gis1;

		private Button Button_Cancel;

		private SkyTree TreeBuilding;

		private ImageList imageList1;

		private SkyTitlePanel grawicPanel1;

		private Button button1;
	}
}
