namespace BuildingTree3
{
	partial class BuildingTreeForm
	{
	    /// <summary>
	    /// Designer variable used to keep track of non-visual components.
	    /// </summary>
	    private System.ComponentModel.IContainer components;
	    private CoreUI.SkyTitlePanel titlePanel;
	    private CoreUI.SkyTree buildingTree;
	    private System.Windows.Forms.ImageList imageList;
		
	    /// <summary>
	    /// Disposes resources used by the form.
	    /// </summary>
	    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
	    protected override void Dispose(bool disposing)
	    {
	        if (disposing) {
	            if (components != null) {
	                components.Dispose();
	            }
	        }
	        base.Dispose(disposing);
	    }
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.titlePanel = new CoreUI.SkyTitlePanel();
			this.buildingTree = new CoreUI.SkyTree();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.titlePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// titlePanel
			// 
			this.titlePanel.aliType = CoreUI.AliType.Bottom;
			this.titlePanel.AllCon = this.buildingTree;
			this.titlePanel.BodyNoBackColor = false;
			this.titlePanel.Controls.Add(this.buildingTree);
			this.titlePanel.direction = CoreUI.Direction.事件;
			this.titlePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.titlePanel.Location = new System.Drawing.Point(0, 0);
			this.titlePanel.Name = "pnluFSRKYgOYD4uuNn6yX";
			this.titlePanel.Size = new System.Drawing.Size(354, 461);
			this.titlePanel.TabIndex = 2;
			this.titlePanel.TitleHeight = 29;
			this.titlePanel.TitleText = "附录功能";
			this.titlePanel.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
			this.titlePanel.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
			this.titlePanel.标题填充颜色 = System.Drawing.Color.FromArgb(230, 230, 230);
			this.titlePanel.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
			this.titlePanel.是否自动颜色 = false;
			// 
			// buildingTree
			// 
			this.buildingTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.buildingTree.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.buildingTree.BseSelectedNode = null;
			this.buildingTree.ImageIndex = 0;
			this.buildingTree.ImageList = this.imageList;
			this.buildingTree.ItemHeight = 21;
			this.buildingTree.Location = new System.Drawing.Point(1, 30);
			this.buildingTree.Name = "trvhZxyfZBHLklU3GcX6";
			this.buildingTree.SelectedImageIndex = 0;
			this.buildingTree.Size = new System.Drawing.Size(352, 430);
			this.buildingTree.TabIndex = 0;
			// 
			// imageList
			// 
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// BuildingTreeForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(354, 461);
			this.Controls.Add(this.titlePanel);
			this.Name = "BuildingTreeForm";
			this.Text = "附录功能";
			this.titlePanel.ResumeLayout(false);
			this.ResumeLayout(false);
			
		}
	}
}
