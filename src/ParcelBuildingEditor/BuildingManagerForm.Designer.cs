using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Windows.Forms;

using CoreUI;

namespace ParcelBuildingEditor
{
    partial class BuildingManagerForm
    {
        /// <summary>
        ///  必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region 控件

        private System.Windows.Forms.Button btn_refrash;
        private System.Windows.Forms.Button btn_save;
        private System.Windows.Forms.Button btn_jzdMinus;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 修改公共属性ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem 删除选中的建筑物ToolStripMenuItem;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_view;
        private SkyTitlePanel skyTitlePanel4;
        private SkyTree treeView2;
        private SkyTitlePanel skyTitlePanel2;
        private SkyTree natch;
        private SkyTitlePanel skyTitlePanel3;
        private SkyTree treeView1;
        private SkyTitlePanel skyTitlePanel1;
        private SkyTree treeView_all;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox txtxt_search;
        private SkyPanel skyPanel2;
        private System.Windows.Forms.ComboBox combox_zjfw_font;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem 排到最前ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 排到最后ToolStripMenuItem;
        private System.Windows.Forms.Button btnHelpWeb;
        private System.Windows.Forms.ContextMenuStrip image_click;
        private System.Windows.Forms.ToolStripMenuItem 设置描述类型ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 设置描述类型1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 设置描述类型2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 设置描述类型3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 设置描述类型4ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 设置描述类型5ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 设置描述类型7ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 设置描述类型8ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 自定义描述类型ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem 修改属性ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 删除ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 上移ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 下移ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private SkyPanel skyPanel3;
        private System.Windows.Forms.TextBox txt_search;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ToolStripMenuItem 设置描述类型6ToolStripMenuItem;

        #endregion

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btn_refrash = new System.Windows.Forms.Button();
            this.btn_save = new System.Windows.Forms.Button();
            this.btn_jzdMinus = new System.Windows.Forms.Button();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.修改公共属性ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.删除选中的建筑物ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.上移ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.下移ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.排到最前ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.排到最后ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanel_view = new System.Windows.Forms.TableLayoutPanel();
            this.skyTitlePanel3 = new CoreUI.SkyTitlePanel();
            this.treeView1 = new CoreUI.SkyTree();
            this.btnHelpWeb = new System.Windows.Forms.Button();
            this.skyTitlePanel1 = new CoreUI.SkyTitlePanel();
            this.treeView_all = new CoreUI.SkyTree();
            this.skyTitlePanel4 = new CoreUI.SkyTitlePanel();
            this.treeView2 = new CoreUI.SkyTree();
            this.skyTitlePanel2 = new CoreUI.SkyTitlePanel();
            this.natch = new CoreUI.SkyTree();
            this.button1 = new System.Windows.Forms.Button();
            this.txtxt_search = new System.Windows.Forms.TextBox();
            this.skyPanel2 = new CoreUI.SkyPanel();
            this.combox_zjfw_font = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.image_click = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.设置描述类型ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.设置描述类型1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.设置描述类型2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.设置描述类型3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.设置描述类型4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.设置描述类型5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.设置描述类型7ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.设置描述类型8ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.自定义描述类型ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.修改属性ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.skyPanel3 = new CoreUI.SkyPanel();
            this.txt_search = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.设置描述类型6ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.tableLayoutPanel_view.SuspendLayout();
            this.skyTitlePanel3.SuspendLayout();
            this.skyTitlePanel1.SuspendLayout();
            this.skyTitlePanel4.SuspendLayout();
            this.skyTitlePanel2.SuspendLayout();
            this.skyPanel2.SuspendLayout();
            this.image_click.SuspendLayout();
            this.skyPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btn_refrash
            // 
            this.btn_refrash.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_refrash.Location = new System.Drawing.Point(781, 67);
            this.btn_refrash.Name = "btn_refrash";
            this.btn_refrash.Size = new System.Drawing.Size(56, 35);
            this.btn_refrash.TabIndex = 19;
            this.btn_refrash.Text = "缓存另存";
            this.btn_refrash.UseVisualStyleBackColor = true;
            this.btn_refrash.Click += new System.EventHandler(this.saveAs_Click);
            // 
            // btn_save
            // 
            this.btn_save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_save.Location = new System.Drawing.Point(843, 67);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new System.Drawing.Size(56, 35);
            this.btn_save.TabIndex = 20;
            this.btn_save.Text = "保存";
            this.btn_save.UseVisualStyleBackColor = true;
            this.btn_save.Click += new System.EventHandler(this.openFileAnother_Click);
            // 
            // btn_jzdMinus
            // 
            this.btn_jzdMinus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_jzdMinus.Location = new System.Drawing.Point(904, 67);
            this.btn_jzdMinus.Name = "btn_jzdMinus";
            this.btn_jzdMinus.Size = new System.Drawing.Size(96, 35);
            this.btn_jzdMinus.TabIndex = 21;
            this.btn_jzdMinus.Text = "打开目录";
            this.btn_jzdMinus.UseVisualStyleBackColor = true;
            this.btn_jzdMinus.Click += new System.EventHandler(this.openDir_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.修改公共属性ToolStripMenuItem,
            this.toolStripSeparator2,
            this.删除选中的建筑物ToolStripMenuItem,
            this.toolStripSeparator1,
            this.上移ToolStripMenuItem,
            this.下移ToolStripMenuItem,
            this.toolStripSeparator4,
            this.排到最前ToolStripMenuItem,
            this.排到最后ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(226, 154);
            // 
            // 修改公共属性ToolStripMenuItem
            // 
            this.修改公共属性ToolStripMenuItem.Name = "修改公共属性ToolStripMenuItem";
            this.修改公共属性ToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
            this.修改公共属性ToolStripMenuItem.Text = "修改公共属性";
            this.修改公共属性ToolStripMenuItem.Click += new System.EventHandler(this.修改公共属性_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(222, 6);
            // 
            // 删除选中的建筑物ToolStripMenuItem
            // 
            this.删除选中的建筑物ToolStripMenuItem.Name = "删除选中的建筑物ToolStripMenuItem";
            this.删除选中的建筑物ToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
            this.删除选中的建筑物ToolStripMenuItem.Text = "删除";
            this.删除选中的建筑物ToolStripMenuItem.Click += new System.EventHandler(this.删除选中的建筑物_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(222, 6);
            // 
            // 上移ToolStripMenuItem
            // 
            this.上移ToolStripMenuItem.Name = "上移ToolStripMenuItem";
            this.上移ToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
            this.上移ToolStripMenuItem.Text = "上移";
            this.上移ToolStripMenuItem.Click += new System.EventHandler(this.上移ToolStripMenuItem_Click);
            // 
            // 下移ToolStripMenuItem
            // 
            this.下移ToolStripMenuItem.Name = "下移ToolStripMenuItem";
            this.下移ToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
            this.下移ToolStripMenuItem.Text = "下移";
            this.下移ToolStripMenuItem.Click += new System.EventHandler(this.下移ToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(222, 6);
            // 
            // 排到最前ToolStripMenuItem
            // 
            this.排到最前ToolStripMenuItem.Name = "排到最前ToolStripMenuItem";
            this.排到最前ToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
            this.排到最前ToolStripMenuItem.Text = "排到最前";
            this.排到最前ToolStripMenuItem.Click += new System.EventHandler(this.排到最前ToolStripMenuItem_Click);
            // 
            // 排到最后ToolStripMenuItem
            // 
            this.排到最后ToolStripMenuItem.Name = "排到最后ToolStripMenuItem";
            this.排到最后ToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
            this.排到最后ToolStripMenuItem.Text = "排到最后";
            this.排到最后ToolStripMenuItem.Click += new System.EventHandler(this.交换ToolStripMenuItem_Click);
            // 
            // tableLayoutPanel_view
            // 
            this.tableLayoutPanel_view.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel_view.ColumnCount = 4;
            this.tableLayoutPanel_view.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel_view.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel_view.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel_view.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel_view.Controls.Add(this.skyTitlePanel3, 3, 0);
            this.tableLayoutPanel_view.Controls.Add(this.skyTitlePanel1, 0, 0);
            this.tableLayoutPanel_view.Controls.Add(this.skyTitlePanel4, 1, 0);
            this.tableLayoutPanel_view.Controls.Add(this.skyTitlePanel2, 0, 0);
            this.tableLayoutPanel_view.Location = new System.Drawing.Point(16, 117);
            this.tableLayoutPanel_view.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel_view.Name = "tableLayoutPanel_view";
            this.tableLayoutPanel_view.RowCount = 1;
            this.tableLayoutPanel_view.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_view.Size = new System.Drawing.Size(984, 567);
            this.tableLayoutPanel_view.TabIndex = 2;
            // 
            // skyTitlePanel3
            // 
            this.skyTitlePanel3.aliType = CoreUI.AliType.Top;
            this.skyTitlePanel3.AllCon = this.treeView1;
            this.skyTitlePanel3.BodyNoBackColor = false;
            this.skyTitlePanel3.Controls.Add(this.btnHelpWeb);
            this.skyTitlePanel3.Controls.Add(this.treeView1);
            this.skyTitlePanel3.direction = CoreUI.Direction.Center;
            this.skyTitlePanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.skyTitlePanel3.Location = new System.Drawing.Point(741, 3);
            this.skyTitlePanel3.Name = "skyTitlePanel3";
            this.skyTitlePanel3.Size = new System.Drawing.Size(240, 561);
            this.skyTitlePanel3.TabIndex = 8;
            this.skyTitlePanel3.TitleHeight = 29;
            this.skyTitlePanel3.TitleText = "非建筑物界域";
            this.skyTitlePanel3.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
            this.skyTitlePanel3.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
            this.skyTitlePanel3.是否自动颜色 = false;
            this.skyTitlePanel3.标题填充颜色 = System.Drawing.Color.FromArgb(230, 230, 230);
            this.skyTitlePanel3.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView1.BseSelectedNode = null;
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.ItemHeight = 21;
            this.treeView1.Location = new System.Drawing.Point(1, 30);
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(238, 530);
            this.treeView1.TabIndex = 1;
            // 
            // btnHelpWeb
            // 
            this.btnHelpWeb.Location = new System.Drawing.Point(44, 59);
            this.btnHelpWeb.Name = "btnHelpWeb";
            this.btnHelpWeb.Size = new System.Drawing.Size(162, 35);
            this.btnHelpWeb.TabIndex = 24;
            this.btnHelpWeb.Text = "处理结果上传";
            this.btnHelpWeb.UseVisualStyleBackColor = true;
            this.btnHelpWeb.Visible = false;
            this.btnHelpWeb.Click += new System.EventHandler(this.btnHelpWeb_Click);
            // 
            // skyTitlePanel1
            // 
            this.skyTitlePanel1.aliType = CoreUI.AliType.Top;
            this.skyTitlePanel1.AllCon = this.treeView_all;
            this.skyTitlePanel1.BodyNoBackColor = false;
            this.skyTitlePanel1.Controls.Add(this.treeView_all);
            this.skyTitlePanel1.direction = CoreUI.Direction.Center;
            this.skyTitlePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.skyTitlePanel1.Location = new System.Drawing.Point(249, 3);
            this.skyTitlePanel1.Name = "skyTitlePanel1";
            this.skyTitlePanel1.Size = new System.Drawing.Size(240, 561);
            this.skyTitlePanel1.TabIndex = 8;
            this.skyTitlePanel1.TitleHeight = 29;
            this.skyTitlePanel1.TitleText = "公共属性界域";
            this.skyTitlePanel1.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
            this.skyTitlePanel1.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
            this.skyTitlePanel1.是否自动颜色 = false;
            this.skyTitlePanel1.标题填充颜色 = System.Drawing.Color.FromArgb(230, 230, 230);
            this.skyTitlePanel1.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
            // 
            // treeView_all
            // 
            this.treeView_all.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView_all.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView_all.BseSelectedNode = null;
            this.treeView_all.ImageIndex = 0;
            this.treeView_all.ImageList = this.imageList1;
            this.treeView_all.ItemHeight = 21;
            this.treeView_all.Location = new System.Drawing.Point(1, 30);
            this.treeView_all.Name = "treeView_all";
            this.treeView_all.SelectedImageIndex = 0;
            this.treeView_all.Size = new System.Drawing.Size(238, 530);
            this.treeView_all.TabIndex = 1;
            // 
            // skyTitlePanel4
            // 
            this.skyTitlePanel4.aliType = CoreUI.AliType.Top;
            this.skyTitlePanel4.AllCon = this.treeView2;
            this.skyTitlePanel4.BodyNoBackColor = false;
            this.skyTitlePanel4.Controls.Add(this.treeView2);
            this.skyTitlePanel4.direction = CoreUI.Direction.Center;
            this.skyTitlePanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.skyTitlePanel4.Location = new System.Drawing.Point(495, 3);
            this.skyTitlePanel4.Name = "skyTitlePanel4";
            this.skyTitlePanel4.Size = new System.Drawing.Size(240, 561);
            this.skyTitlePanel4.TabIndex = 2;
            this.skyTitlePanel4.TitleHeight = 29;
            this.skyTitlePanel4.TitleText = "备注";
            this.skyTitlePanel4.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
            this.skyTitlePanel4.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
            this.skyTitlePanel4.是否自动颜色 = false;
            this.skyTitlePanel4.标题填充颜色 = System.Drawing.Color.FromArgb(230, 230, 230);
            this.skyTitlePanel4.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
            // 
            // treeView2
            // 
            this.treeView2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView2.BseSelectedNode = null;
            this.treeView2.ImageIndex = 0;
            this.treeView2.ImageList = this.imageList1;
            this.treeView2.ItemHeight = 21;
            this.treeView2.Location = new System.Drawing.Point(1, 30);
            this.treeView2.Name = "treeView2";
            this.treeView2.SelectedImageIndex = 0;
            this.treeView2.Size = new System.Drawing.Size(238, 530);
            this.treeView2.TabIndex = 1;
            // 
            // skyTitlePanel2
            // 
            this.skyTitlePanel2.aliType = CoreUI.AliType.Top;
            this.skyTitlePanel2.AllCon = this.natch;
            this.skyTitlePanel2.BodyNoBackColor = false;
            this.skyTitlePanel2.Controls.Add(this.natch);
            this.skyTitlePanel2.direction = CoreUI.Direction.Center;
            this.skyTitlePanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.skyTitlePanel2.Location = new System.Drawing.Point(3, 3);
            this.skyTitlePanel2.Name = "skyTitlePanel2";
            this.skyTitlePanel2.Size = new System.Drawing.Size(240, 561);
            this.skyTitlePanel2.TabIndex = 1;
            this.skyTitlePanel2.TitleHeight = 29;
            this.skyTitlePanel2.TitleText = "房屋界域";
            this.skyTitlePanel2.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
            this.skyTitlePanel2.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
            this.skyTitlePanel2.是否自动颜色 = false;
            this.skyTitlePanel2.标题填充颜色 = System.Drawing.Color.FromArgb(230, 230, 230);
            this.skyTitlePanel2.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
            // 
            // natch
            // 
            this.natch.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.natch.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.natch.BseSelectedNode = null;
            this.natch.ImageIndex = 0;
            this.natch.ImageList = this.imageList1;
            this.natch.ItemHeight = 21;
            this.natch.Location = new System.Drawing.Point(1, 30);
            this.natch.Name = "natch";
            this.natch.SelectedImageIndex = 0;
            this.natch.Size = new System.Drawing.Size(238, 530);
            this.natch.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(16, 67);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(83, 35);
            this.button1.TabIndex = 23;
            this.button1.Text = "导出";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.设置临时用地功能区_Click);
            // 
            // txtxt_search
            // 
            this.txtxt_search.Location = new System.Drawing.Point(331, 6);
            this.txtxt_search.Name = "txtxt_search";
            this.txtxt_search.Size = new System.Drawing.Size(43, 21);
            this.txtxt_search.TabIndex = 24;
            this.txtxt_search.Text = StringTable.StringTable.GetStringByToken(5832);
            // 
            // skyPanel2
            // 
            this.skyPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.skyPanel2.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.skyPanel2.Controls.Add(this.txtxt_search);
            this.skyPanel2.Controls.Add(this.combox_zjfw_font);
            this.skyPanel2.Controls.Add(this.label1);
            this.skyPanel2.Controls.Add(this.label2);
            this.skyPanel2.Location = new System.Drawing.Point(390, 69);
            this.skyPanel2.Name = "skyPanel2";
            this.skyPanel2.Size = new System.Drawing.Size(384, 33);
            this.skyPanel2.TabIndex = 25;
            // 
            // combox_zjfw_font
            // 
            this.combox_zjfw_font.FormattingEnabled = true;
            this.combox_zjfw_font.Location = new System.Drawing.Point(113, 6);
            this.combox_zjfw_font.Name = "combox_zjfw_font";
            this.combox_zjfw_font.Size = new System.Drawing.Size(98, 20);
            this.combox_zjfw_font.TabIndex = 28;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 12);
            this.label1.TabIndex = 27;
            this.label1.Text = "字体基础字体样式:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(221, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(107, 12);
            this.label2.TabIndex = 25;
            this.label2.Text = "特殊界域文本搜索:";
            // 
            // image_click
            // 
            this.image_click.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.设置描述类型ToolStripMenuItem,
            this.设置描述类型1ToolStripMenuItem,
            this.设置描述类型2ToolStripMenuItem,
            this.设置描述类型3ToolStripMenuItem,
            this.设置描述类型4ToolStripMenuItem,
            this.设置描述类型5ToolStripMenuItem,
            this.设置描述类型7ToolStripMenuItem,
            this.设置描述类型8ToolStripMenuItem,
            this.设置描述类型6ToolStripMenuItem,
            this.自定义描述类型ToolStripMenuItem,
            this.toolStripSeparator3,
            this.修改属性ToolStripMenuItem,
            this.删除ToolStripMenuItem});
            this.image_click.Name = "contextMenuStrip1";
            this.image_click.Size = new System.Drawing.Size(173, 296);
            // 
            // 设置描述类型ToolStripMenuItem
            // 
            this.设置描述类型ToolStripMenuItem.Name = StringTable.StringTable.GetStringByToken(5940);
            this.设置描述类型ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.设置描述类型ToolStripMenuItem.Text = StringTable.StringTable.GetStringByToken(5984);
            this.设置描述类型ToolStripMenuItem.Click += new System.EventHandler(this.设置描述类型);
            // 
            // 设置描述类型1ToolStripMenuItem
            // 
            this.设置描述类型1ToolStripMenuItem.Name = StringTable.StringTable.GetStringByToken(6002);
            this.设置描述类型1ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.设置描述类型1ToolStripMenuItem.Text = StringTable.StringTable.GetStringByToken(6050);
            this.设置描述类型1ToolStripMenuItem.Click += new System.EventHandler(this.设置描述类型1);
            // 
            // 设置描述类型2ToolStripMenuItem
            // 
            this.设置描述类型2ToolStripMenuItem.Name = StringTable.StringTable.GetStringByToken(6068);
            this.设置描述类型2ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.设置描述类型2ToolStripMenuItem.Text = StringTable.StringTable.GetStringByToken(6118);
            this.设置描述类型2ToolStripMenuItem.Click += new System.EventHandler(this.设置描述类型2);
            // 
            // 设置描述类型3ToolStripMenuItem
            // 
            this.设置描述类型3ToolStripMenuItem.Name = StringTable.StringTable.GetStringByToken(6136);
            this.设置描述类型3ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.设置描述类型3ToolStripMenuItem.Text = StringTable.StringTable.GetStringByToken(6186);
            this.设置描述类型3ToolStripMenuItem.Click += new System.EventHandler(this.设置描述类型3);
            // 
            // 设置描述类型4ToolStripMenuItem
            // 
            this.设置描述类型4ToolStripMenuItem.Name = StringTable.StringTable.GetStringByToken(6204);
            this.设置描述类型4ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.设置描述类型4ToolStripMenuItem.Text = StringTable.StringTable.GetStringByToken(6254);
            this.设置描述类型4ToolStripMenuItem.Click += new System.EventHandler(this.设置描述类型4);
            // 
            // 设置描述类型5ToolStripMenuItem
            // 
            this.设置描述类型5ToolStripMenuItem.Name = StringTable.StringTable.GetStringByToken(6272);
            this.设置描述类型5ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.设置描述类型5ToolStripMenuItem.Text = StringTable.StringTable.GetStringByToken(6322);
            this.设置描述类型5ToolStripMenuItem.Click += new System.EventHandler(this.设置描述类型5);
            // 
            // 设置描述类型7ToolStripMenuItem
            // 
            this.设置描述类型7ToolStripMenuItem.Name = StringTable.StringTable.GetStringByToken(6340);
            this.设置描述类型7ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.设置描述类型7ToolStripMenuItem.Text = StringTable.StringTable.GetStringByToken(6388);
            this.设置描述类型7ToolStripMenuItem.Click += new System.EventHandler(this.设置描述类型7);
            // 
            // 设置描述类型8ToolStripMenuItem
            // 
            this.设置描述类型8ToolStripMenuItem.Name = StringTable.StringTable.GetStringByToken(6406);
            this.设置描述类型8ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.设置描述类型8ToolStripMenuItem.Text = StringTable.StringTable.GetStringByToken(6456);
            this.设置描述类型8ToolStripMenuItem.Click += new System.EventHandler(this.设置描述类型8);
            // 
            // 自定义描述类型ToolStripMenuItem
            // 
            this.自定义描述类型ToolStripMenuItem.Name = StringTable.StringTable.GetStringByToken(6476);
            this.自定义描述类型ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.自定义描述类型ToolStripMenuItem.Text = StringTable.StringTable.GetStringByToken(6526);
            this.自定义描述类型ToolStripMenuItem.Click += new System.EventHandler(this.设置自定义描述类型);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = StringTable.StringTable.GetStringByToken(6546);
            this.toolStripSeparator3.Size = new System.Drawing.Size(169, 6);
            // 
            // 修改属性ToolStripMenuItem
            // 
            this.修改属性ToolStripMenuItem.Name = StringTable.StringTable.GetStringByToken(6586);
            this.修改属性ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.修改属性ToolStripMenuItem.Text = StringTable.StringTable.GetStringByToken(6630);
            this.修改属性ToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem1_Click_1);
            // 
            // 删除ToolStripMenuItem
            // 
            this.删除ToolStripMenuItem.Name = StringTable.StringTable.GetStringByToken(6638);
            this.删除ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.删除ToolStripMenuItem.Text = "删除";
            this.删除ToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem2_Click);
            // 
            // skyPanel3
            // 
            this.skyPanel3.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.skyPanel3.Controls.Add(this.txt_search);
            this.skyPanel3.Controls.Add(this.label3);
            this.skyPanel3.Location = new System.Drawing.Point(105, 69);
            this.skyPanel3.Name = "skyPanel3";
            this.skyPanel3.Size = new System.Drawing.Size(197, 33);
            this.skyPanel3.TabIndex = 26;
            // 
            // txt_search
            // 
            this.txt_search.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_search.Location = new System.Drawing.Point(44, 6);
            this.txt_search.Name = "txt_search";
            this.txt_search.Size = new System.Drawing.Size(142, 21);
            this.txt_search.TabIndex = 24;
            this.txt_search.TextChanged += new System.EventHandler(this.btn_refrash_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 12);
            this.label3.TabIndex = 27;
            this.label3.Text = "检索:";
            // 
            // 设置描述类型6ToolStripMenuItem
            // 
            this.设置描述类型6ToolStripMenuItem.Name = StringTable.StringTable.GetStringByToken(6728);
            this.设置描述类型6ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.设置描述类型6ToolStripMenuItem.Text = StringTable.StringTable.GetStringByToken(6776);
            this.设置描述类型6ToolStripMenuItem.Click += new System.EventHandler(this.设置描述类型6);
            // 
            // BuildingManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1016, 693);
            this.Controls.Add(this.skyPanel3);
            this.Controls.Add(this.skyPanel2);
            this.Controls.Add(this.tableLayoutPanel_view);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btn_jzdMinus);
            this.Controls.Add(this.btn_save);
            this.Controls.Add(this.btn_refrash);
            this.Name = StringTable.StringTable.GetStringByToken(6794);
            this.Text = "建筑物Beta";
            this.Title = "建筑物Beta";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BuildingManagerForm_FormClosed);
            this.Load += new System.EventHandler(this.BuildingManagerForm_Load);
            this.Controls.SetChildIndex(this.btn_refrash, 0);
            this.Controls.SetChildIndex(this.btn_save, 0);
            this.Controls.SetChildIndex(this.btn_jzdMinus, 0);
            this.Controls.SetChildIndex(this.button1, 0);
            this.Controls.SetChildIndex(this.tableLayoutPanel_view, 0);
            this.Controls.SetChildIndex(this.skyPanel2, 0);
            this.Controls.SetChildIndex(this.skyPanel3, 0);
            this.contextMenuStrip1.ResumeLayout(false);
            this.tableLayoutPanel_view.ResumeLayout(false);
            this.skyTitlePanel3.ResumeLayout(false);
            this.skyTitlePanel1.ResumeLayout(false);
            this.skyTitlePanel4.ResumeLayout(false);
            this.skyTitlePanel2.ResumeLayout(false);
            this.skyPanel2.ResumeLayout(false);
            this.skyPanel2.PerformLayout();
            this.image_click.ResumeLayout(false);
            this.skyPanel3.ResumeLayout(false);
            this.skyPanel3.PerformLayout();
            this.ResumeLayout(false);

        }

        private void 右键选中处理_MouseDown(object sender, MouseEventArgs e)
        {
            skyTree1 = (SkyTree)sender;
        }

        private void treeView2_MouseDown(object sender, MouseEventArgs e)
        {
            skyTree1 = (SkyTree)sender;
        }
        
        #endregion

    }
}
