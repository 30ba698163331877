/*
 * Shows the six field tables of one shared 总表 object in a tabbed editor, one FieldEditorControl
 * per table. The constructor gives each empty table a single default field and then binds every
 * table to its editor. When the form closes, each editor refreshes and the whole table set is
 * saved. The load and refresh buttons read a 总表 from a file, pass it to CopyTo after a
 * confirmation, then save and rebind. The save button writes the current table set to a file the
 * user chooses.
 */
using Application = System.Windows.Forms.Application;
using Label = System.Windows.Forms.Label;
using Panel = System.Windows.Forms.Panel;
using RalvoDor;
using System.Collections.Generic;
using CoreSYS;
using CoreUI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SkyGIS.Engine.CadDatOp;
using App.FieldEditing;



namespace CadastreEditor
{
	internal class ParcelEditForm : TitleCenForm
	{
		public ParcelEditForm()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// The order matters: default fields are added before BindTables, so every editor binds a
		/// table with at least one row. The Closed handler is attached last.
		/// </summary>
		public ParcelEditForm(总表 table, System.Collections.Generic.List<ObjDat> objDats)
		{
			this.InitializeComponent();
			this.objDats = objDats;
			this.totalTable = table;
			this.EnsureDefaultField(table.宗地);
			this.EnsureDefaultField(table.自然幢);
			this.EnsureDefaultField(table.户信息);
			this.EnsureDefaultField(table.界址线);
			this.EnsureDefaultField(table.界址点);
			this.EnsureDefaultField(table.逻辑幢);
			this.BindTables();
			base.Closed += new System.EventHandler(this.OnFormClosed);
		}

		private void BindTables()
		{
			this.parcelEditor.BindTable(this.totalTable.宗地);
			this.buildingEditor.BindTable(this.totalTable.自然幢);
			this.householdEditor.BindTable(this.totalTable.户信息);
			this.boundaryLineEditor.BindTable(this.totalTable.界址线);
			this.boundaryPointEditor.BindTable(this.totalTable.界址点);
			this.logicalBuildingEditor.BindTable(this.totalTable.逻辑幢);
		}

		/// <summary>
		/// Only an empty list gets the placeholder 字段项, so a table that already has rows is left
		/// unchanged.
		/// </summary>
		private void EnsureDefaultField(字段表 table)
		{
			if (table.dats.Count == 0)
			{
				table.dats.Add(new 字段项("0", "8", "", "", "", autoType.挂接修改字段, ""));
			}
		}

		/// <summary>
		/// All six RefreshFields calls run before 保存, so the save happens only after every editor
		/// has refreshed.
		/// </summary>
		private void OnFormClosed(object sender, System.EventArgs e)
		{
			this.parcelEditor.RefreshFields();
			this.buildingEditor.RefreshFields();
			this.householdEditor.RefreshFields();
			this.boundaryLineEditor.RefreshFields();
			this.boundaryPointEditor.RefreshFields();
			this.logicalBuildingEditor.RefreshFields();
			this.totalTable.保存();
		}

		/// <summary>
		/// An empty path from the dialog means the user cancelled. Any exception from reading,
		/// copying or saving is caught and shown as a failure bubble. Declining the confirmation
		/// changes nothing.
		/// </summary>
		private void BtnLoad_Click(object sender, System.EventArgs e)
		{
			string pathName = FileHelper.dkwj打开文件对话框("dat", "tdyz", "tdyz");
			if (pathName != "")
			{
				try
				{
					总表 总表2 = FileHelper.wjddx文件到对象<总表>(pathName);
					if (UiHelper.sfk是否框("是否替换为工程" + pathName))
					{
						this.totalTable.CopyTo(总表2);
						this.totalTable.保存();
						this.BindTables();
						UiHelper.qpk气泡框(this.btnLoad, "载入成功");
						// After rebinding, all six tables are flagged with Set是否重新编译(true). The
						// refresh handler does not do this.
						this.totalTable.宗地.Set是否重新编译(true);
						this.totalTable.自然幢.Set是否重新编译(true);
						this.totalTable.户信息.Set是否重新编译(true);
						this.totalTable.界址线.Set是否重新编译(true);
						this.totalTable.界址点.Set是否重新编译(true);
						this.totalTable.逻辑幢.Set是否重新编译(true);
					}
				}
				catch (Exception)
				{
					UiHelper.qpk气泡框(this.btnLoad, "读取信息失败");
				}
			}
		}

		/// <summary>
		/// Works like the load handler but reads a fixed path under the plugin directory with no
		/// file dialog. Its bubbles are anchored on btnLoad.
		/// </summary>
		private void BtnRefresh_Click(object sender, System.EventArgs e)
		{
			string pathName = AppHost.PluginPaths.插件目录 + "/案件信息";
			try
			{
				总表 总表2 = FileHelper.wjddx文件到对象<总表>(pathName);
				if (UiHelper.sfk是否框("是否替换为工程" + pathName))
				{
					this.totalTable.CopyTo(总表2);
					this.totalTable.保存();
					this.BindTables();
					UiHelper.qpk气泡框(this.btnLoad, "载入成功");
				}
			}
			catch (Exception)
			{
				UiHelper.qpk气泡框(this.btnLoad, "读取信息失败");
			}
		}

		private void BtnSave_Click(object sender, System.EventArgs e)
		{
			// The default file name comes from the current date and time, so repeated saves get
			// distinct names.
			string pathName = FileHelper.bcwj保存文件对话框("保存档案文件", "tdyz", "tdyz", "/案件信息" + DatServices.get年月日时分秒文件名(System.DateTime.Now), "");
			if (pathName != "")
			{
				if (FileHelper.dxdwj对象到文件<总表>(this.totalTable, pathName))
				{
					FileHelper.llwjj浏览文件夹(pathName);
					UiHelper.ysqpk延时气泡框("保存成功", "保存并查看新的档案");
				}
				else
				{
					UiHelper.qpk气泡框(this.btnSave, "保存失败");
				}
			}
		}

		private void BtnOtherInfo_Click(object sender, System.EventArgs e)
		{
			OSEnvironment.OpenUrl("http://help.example/readfile");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Each SetChildIndex(…, 0) call moves that control to the front, so btnOtherInfo, set
		/// last, ends up frontmost. The tab control is anchored on all four sides, so it grows with
		/// the form.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnLoad = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabParcel = new System.Windows.Forms.TabPage();
			this.parcelEditor = new FieldEditorControl();
			this.tabHousehold = new System.Windows.Forms.TabPage();
			this.householdEditor = new FieldEditorControl();
			this.tabBuilding = new System.Windows.Forms.TabPage();
			this.buildingEditor = new FieldEditorControl();
			this.tabLogicalBuilding = new System.Windows.Forms.TabPage();
			this.logicalBuildingEditor = new FieldEditorControl();
			this.tabBoundaryLine = new System.Windows.Forms.TabPage();
			this.boundaryLineEditor = new FieldEditorControl();
			this.tabBoundaryPoint = new System.Windows.Forms.TabPage();
			this.boundaryPointEditor = new FieldEditorControl();
			this.msgPanel = new CoreUI.SkyPanel();
			this.rtbMsgInfo = new System.Windows.Forms.RichTextBox();
			this.btnOtherInfo = new System.Windows.Forms.Button();
			this.tabControl.SuspendLayout();
			this.tabParcel.SuspendLayout();
			this.tabHousehold.SuspendLayout();
			this.tabBuilding.SuspendLayout();
			this.tabLogicalBuilding.SuspendLayout();
			this.tabBoundaryLine.SuspendLayout();
			this.tabBoundaryPoint.SuspendLayout();
			this.msgPanel.SuspendLayout();
			base.SuspendLayout();
			this.btnLoad.Location = new System.Drawing.Point(86, 107);
			this.btnLoad.Name = "button1";
			this.btnLoad.Size = new System.Drawing.Size(69, 39);
			this.btnLoad.TabIndex = 14;
			this.btnLoad.Text = "载入档案";
			this.btnLoad.UseVisualStyleBackColor = true;
			this.btnLoad.Click += new System.EventHandler(this.BtnLoad_Click);
			this.btnSave.Location = new System.Drawing.Point(11, 107);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(69, 39);
			this.btnSave.TabIndex = 13;
			this.btnSave.Text = "保存档案";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.BtnSave_Click);
			this.btnRefresh.Location = new System.Drawing.Point(161, 107);
			this.btnRefresh.Name = "刷新操作";
			this.btnRefresh.Size = new System.Drawing.Size(95, 39);
			this.btnRefresh.TabIndex = 17;
			this.btnRefresh.Text = "刷新阿里网盘";
			this.btnRefresh.UseVisualStyleBackColor = true;
			this.btnRefresh.Click += new System.EventHandler(this.BtnRefresh_Click);
			this.tabControl.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.tabControl.Controls.Add(this.tabParcel);
			this.tabControl.Controls.Add(this.tabHousehold);
			this.tabControl.Controls.Add(this.tabBuilding);
			this.tabControl.Controls.Add(this.tabLogicalBuilding);
			this.tabControl.Controls.Add(this.tabBoundaryLine);
			this.tabControl.Controls.Add(this.tabBoundaryPoint);
			this.tabControl.Location = new System.Drawing.Point(13, 165);
			this.tabControl.Name = "tabControl1";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(772, 546);
			this.tabControl.TabIndex = 24;
			this.tabParcel.Controls.Add(this.parcelEditor);
			this.tabParcel.Location = new System.Drawing.Point(4, 22);
			this.tabParcel.Name = "tabPage1";
			this.tabParcel.Padding = new Padding(3);
			this.tabParcel.Size = new System.Drawing.Size(764, 520);
			this.tabParcel.TabIndex = 0;
			this.tabParcel.Text = "宗地";
			this.tabParcel.UseVisualStyleBackColor = true;
			this.parcelEditor.Dock = DockStyle.Fill;
			this.parcelEditor.Location = new System.Drawing.Point(3, 3);
			this.parcelEditor.Name = "tbShow";
			this.parcelEditor.Size = new System.Drawing.Size(758, 514);
			this.parcelEditor.TabIndex = 0;
			this.tabHousehold.Controls.Add(this.householdEditor);
			this.tabHousehold.Location = new System.Drawing.Point(4, 22);
			this.tabHousehold.Name = "tabPage2";
			this.tabHousehold.Padding = new Padding(3);
			this.tabHousehold.Size = new System.Drawing.Size(764, 520);
			this.tabHousehold.TabIndex = 2;
			this.tabHousehold.Text = "户信息";
			this.tabHousehold.UseVisualStyleBackColor = true;
			this.householdEditor.Dock = DockStyle.Fill;
			this.householdEditor.Location = new System.Drawing.Point(3, 3);
			this.householdEditor.Name = "tbHu";
			this.householdEditor.Size = new System.Drawing.Size(758, 514);
			this.householdEditor.TabIndex = 2;
			this.tabBuilding.Controls.Add(this.buildingEditor);
			this.tabBuilding.Location = new System.Drawing.Point(4, 22);
			this.tabBuilding.Name = "tabPage3";
			this.tabBuilding.Padding = new Padding(3);
			this.tabBuilding.Size = new System.Drawing.Size(764, 520);
			this.tabBuilding.TabIndex = 1;
			this.tabBuilding.Text = "自然幢属性";
			this.tabBuilding.UseVisualStyleBackColor = true;
			this.buildingEditor.Dock = DockStyle.Fill;
			this.buildingEditor.Location = new System.Drawing.Point(3, 3);
			this.buildingEditor.Name = "tb自然幢";
			this.buildingEditor.Size = new System.Drawing.Size(758, 514);
			this.buildingEditor.TabIndex = 1;
			this.tabLogicalBuilding.Controls.Add(this.logicalBuildingEditor);
			this.tabLogicalBuilding.Location = new System.Drawing.Point(4, 22);
			this.tabLogicalBuilding.Name = "tabPage4";
			this.tabLogicalBuilding.Size = new System.Drawing.Size(764, 520);
			this.tabLogicalBuilding.TabIndex = 0;
			this.tabLogicalBuilding.Text = "逻辑幢分层图";
			this.tabLogicalBuilding.UseVisualStyleBackColor = true;
			this.logicalBuildingEditor.Dock = DockStyle.Fill;
			this.logicalBuildingEditor.Location = new System.Drawing.Point(0, 0);
			this.logicalBuildingEditor.Name = "tbLjt";
			this.logicalBuildingEditor.Size = new System.Drawing.Size(764, 520);
			this.logicalBuildingEditor.TabIndex = 3;
			this.tabBoundaryLine.Controls.Add(this.boundaryLineEditor);
			this.tabBoundaryLine.Location = new System.Drawing.Point(4, 22);
			this.tabBoundaryLine.Name = "tabPage5";
			this.tabBoundaryLine.Padding = new Padding(3);
			this.tabBoundaryLine.Size = new System.Drawing.Size(764, 520);
			this.tabBoundaryLine.TabIndex = 4;
			this.tabBoundaryLine.Text = "界址线";
			this.tabBoundaryLine.UseVisualStyleBackColor = true;
			this.boundaryLineEditor.Dock = DockStyle.Fill;
			this.boundaryLineEditor.Location = new System.Drawing.Point(3, 3);
			this.boundaryLineEditor.Name = "tb界址线";
			this.boundaryLineEditor.Size = new System.Drawing.Size(758, 514);
			this.boundaryLineEditor.TabIndex = 2;
			this.tabBoundaryPoint.Controls.Add(this.boundaryPointEditor);
			this.tabBoundaryPoint.Location = new System.Drawing.Point(4, 22);
			this.tabBoundaryPoint.Name = "tabPage6";
			this.tabBoundaryPoint.Padding = new Padding(3);
			this.tabBoundaryPoint.Size = new System.Drawing.Size(764, 520);
			this.tabBoundaryPoint.TabIndex = 3;
			this.tabBoundaryPoint.Text = "界址点";
			this.tabBoundaryPoint.UseVisualStyleBackColor = true;
			this.boundaryPointEditor.Dock = DockStyle.Fill;
			this.boundaryPointEditor.Location = new System.Drawing.Point(3, 3);
			this.boundaryPointEditor.Name = "tb界址点";
			this.boundaryPointEditor.Size = new System.Drawing.Size(758, 514);
			this.boundaryPointEditor.TabIndex = 2;
			this.msgPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.msgPanel.BackColor = Color.FromArgb(192, 255, 192);
			this.msgPanel.ColorBK = Color.FromArgb(180, 180, 180);
			this.msgPanel.Controls.Add(this.rtbMsgInfo);
			this.msgPanel.Location = new System.Drawing.Point(-8, 54);
			this.msgPanel.Name = "clSysClassCom1";
			this.msgPanel.Size = new System.Drawing.Size(827, 46);
			this.msgPanel.TabIndex = 25;
			this.rtbMsgInfo.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.rtbMsgInfo.BackColor = Color.FromArgb(192, 255, 192);
			this.rtbMsgInfo.BorderStyle = BorderStyle.None;
			this.rtbMsgInfo.ForeColor = Color.Green;
			this.rtbMsgInfo.Location = new System.Drawing.Point(17, 6);
			this.rtbMsgInfo.Name = "rtbMsgInfo";
			this.rtbMsgInfo.ReadOnly = true;
			this.rtbMsgInfo.ScrollBars = RichTextBoxScrollBars.Vertical;
			this.rtbMsgInfo.Size = new System.Drawing.Size(785, 33);
			this.rtbMsgInfo.TabIndex = 27;
			this.rtbMsgInfo.Text = "保存档案是指将当前工程的地籍图数据保存到本地的档案中";
			this.btnOtherInfo.Location = new System.Drawing.Point(262, 107);
			this.btnOtherInfo.Name = "button1";
			this.btnOtherInfo.Size = new System.Drawing.Size(79, 39);
			this.btnOtherInfo.TabIndex = 27;
			this.btnOtherInfo.Text = "其他信息";
			this.btnOtherInfo.UseVisualStyleBackColor = true;
			this.btnOtherInfo.Click += new System.EventHandler(this.BtnOtherInfo_Click);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(797, 723);
			base.Controls.Add(this.btnOtherInfo);
			base.Controls.Add(this.msgPanel);
			base.Controls.Add(this.tabControl);
			base.Controls.Add(this.btnRefresh);
			base.Controls.Add(this.btnLoad);
			base.Controls.Add(this.btnSave);
			base.Name = "frm界址表";
			this.Text = "归档";
			this.Title = "归档";
			base.Controls.SetChildIndex(this.btnSave, 0);
			base.Controls.SetChildIndex(this.btnLoad, 0);
			base.Controls.SetChildIndex(this.btnRefresh, 0);
			base.Controls.SetChildIndex(this.tabControl, 0);
			base.Controls.SetChildIndex(this.msgPanel, 0);
			base.Controls.SetChildIndex(this.btnOtherInfo, 0);
			this.tabControl.ResumeLayout(false);
			this.tabParcel.ResumeLayout(false);
			this.tabHousehold.ResumeLayout(false);
			this.tabBuilding.ResumeLayout(false);
			this.tabLogicalBuilding.ResumeLayout(false);
			this.tabBoundaryLine.ResumeLayout(false);
			this.tabBoundaryPoint.ResumeLayout(false);
			this.msgPanel.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		private List<ObjDat> objDats;

		/// <summary>
		/// The one table set that the editors, the file handlers and the close handler all read and
		/// change.
		/// </summary>
		private 总表 totalTable;

		private IContainer components;

		private System.Windows.Forms.Button btnLoad;

		private System.Windows.Forms.Button btnSave;

		private System.Windows.Forms.Button btnRefresh;

		private System.Windows.Forms.TabControl tabControl;

		private System.Windows.Forms.TabPage tabParcel;

		private System.Windows.Forms.TabPage tabBuilding;

		private FieldEditorControl parcelEditor;

		private FieldEditorControl buildingEditor;

		private SkyPanel msgPanel;

		private System.Windows.Forms.RichTextBox rtbMsgInfo;

		private System.Windows.Forms.TabPage tabHousehold;

		private FieldEditorControl householdEditor;

		private System.Windows.Forms.TabPage tabBoundaryPoint;

		private FieldEditorControl boundaryPointEditor;

		private System.Windows.Forms.TabPage tabBoundaryLine;

		private FieldEditorControl boundaryLineEditor;

		private System.Windows.Forms.TabPage tabLogicalBuilding;

		private FieldEditorControl logicalBuildingEditor;

		private System.Windows.Forms.Button btnOtherInfo;
	}
}
