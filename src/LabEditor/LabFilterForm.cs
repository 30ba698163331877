/*
 * Shows a dialog that edits a FilterOp for an AreaReport3 in a grid, with a LabBrowseForm kept
 * beside it. When first shown, it opens that form to its right at the same height and loads the
 * lab into it. Closing the dialog closes that form too. Load and Save move the FilterOp to and
 * from a file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RalvoDor;
using SkyScript;
using CoreUI;
using CoreSYS2;
using LanriNex.CADBase.Tool.ZJDraw.MapForm;
using FilterEditing;

namespace LabEditor
{
	internal class LabFilterForm : CenForm
	{
		LabBrowseForm 盘符浏览窗体;
		FilterOp 相关设定;
		AreaReport3 实验室;
		/// <summary>
		/// Set only by the OK handler, so a caller can tell after closing whether the dialog was
		/// confirmed.
		/// </summary>
		public bool 打开设定实验室窗体;

		private IContainer components;
		private FilterGridControl filterGridControl1;
		private Button butOk;
		private Button butLoad;
		private Button butSave;

		public LabFilterForm(AreaReport3 lab, FilterOp op)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			this.InitializeComponent();

			this.实验室 = lab;
			相关设定 = op;

			Shown += delegate
			{
				盘符浏览窗体 = new LabBrowseForm();
				盘符浏览窗体.Show(this);
				盘符浏览窗体.Location = new Point(this.Location.X + this.Width, this.Location.Y);
				盘符浏览窗体.Size = new Size(盘符浏览窗体.Size.Width, this.Height);
				盘符浏览窗体.Shown += delegate
				{
					this.盘符浏览窗体.labView1.LoadLab(lab);
				};
			};

			this.Closing += delegate(object sender, CancelEventArgs e)
			{
				盘符浏览窗体.Close();
			};
			// The grid is filled in the constructor, before the form is shown.
			this.filterGridControl1.Load(op, lab.names_中括号);
		}

		void Button2Click(object sender, EventArgs e)
		{
		}

		void ButOkClick(object sender, EventArgs e)
		{
			// The grid's edits are committed before 保存 is called, and the flag is set before
			// closing.
			filterGridControl1.SaveFilter();
			AppHost.AppContext.保存();
			打开设定实验室窗体 = true;
			this.Close();
		}

		void ButLoadClick(object sender, EventArgs e)
		{
			string fn = FileHelper.dkwj打开文件对话框("系统文件(*.json)|*.json|所有文件(*.*)|*.*", StringTable.StringTable.GetStringByToken(49476), StringTable.StringTable.GetStringByToken(49476));
			// An empty path means the dialog gave no file, so nothing changes.
			if (fn == "")
			{
				return;
			}
			try
			{
				var newop = FileHelper.wjddx文件到对象<FilterOp>(fn);
				// Only fds is copied, so 相关设定 stays the same object the caller passed in.
				相关设定.fds = newop.fds;
				filterGridControl1.Load(相关设定, 实验室.names_中括号);
				UiHelper.qpk气泡框(butLoad, StringTable.StringTable.GetStringByToken(82));
			}
			catch (System.Exception)
			{
				UiHelper.qpk气泡框(butLoad, "加载文件失败");
			}
		}

		void Button1Click(object sender, EventArgs e)
		{
			// The default file name is a token string plus a timestamp taken from DateTime.Now.
			string fn = FileHelper.bcwj保存文件对话框("设置文件", StringTable.StringTable.GetStringByToken(49476), StringTable.StringTable.GetStringByToken(49476), StringTable.StringTable.GetStringByToken(49476) + DatServices.get年月日时分秒文件名(DateTime.Now), "");
			if (fn != "")
			{
				if (FileHelper.dxdwj对象到文件<FilterOp>(相关设定, fn))
				{
					FileHelper.llwjj浏览文件夹(fn);
					UiHelper.ysqpk延时气泡框(StringTable.StringTable.GetStringByToken(202), StringTable.StringTable.GetStringByToken(210));
				}
				else
				{
					UiHelper.qpk气泡框(butSave, "保存失败");
				}
			}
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
		/// The form's Load event is wired to the empty Button2Click.
		/// </summary>
		private void InitializeComponent()
		{
			this.butOk = new Button();
			this.butLoad = new Button();
			this.butSave = new Button();
			this.filterGridControl1 = new FilterGridControl();
			this.SuspendLayout();
			// 
			// butOk
			// 
			this.butOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.butOk.Location = new Point(467, 508);
			this.butOk.Name = StringTable.StringTable.GetStringByToken(1462);
			this.butOk.Size = new Size(60, 35);
			this.butOk.TabIndex = 1;
			this.butOk.Text = StringTable.StringTable.GetStringByToken(1480);
			this.butOk.UseVisualStyleBackColor = true;
			this.butOk.Click += new EventHandler(this.ButOkClick);
			// 
			// butLoad
			// 
			this.butLoad.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.butLoad.Location = new Point(12, 508);
			this.butLoad.Name = StringTable.StringTable.GetStringByToken(384);
			this.butLoad.Size = new Size(60, 35);
			this.butLoad.TabIndex = 2;
			this.butLoad.Text = StringTable.StringTable.GetStringByToken(350);
			this.butLoad.UseVisualStyleBackColor = true;
			this.butLoad.Click += new EventHandler(this.ButLoadClick);
			// 
			// butSave
			// 
			this.butSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.butSave.Location = new Point(78, 508);
			this.butSave.Name = StringTable.StringTable.GetStringByToken(358);
			this.butSave.Size = new Size(60, 35);
			this.butSave.TabIndex = 3;
			this.butSave.Text = StringTable.StringTable.GetStringByToken(376);
			this.butSave.UseVisualStyleBackColor = true;
			this.butSave.Click += new EventHandler(this.Button1Click);
			// 
			// filterGridControl1
			// 
			this.filterGridControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.filterGridControl1.Location = new Point(12, 16);
			this.filterGridControl1.Name = StringTable.StringTable.GetStringByToken(57942);
			this.filterGridControl1.Size = new Size(515, 474);
			this.filterGridControl1.TabIndex = 0;
			// 
			// LabFilterForm
			// 
			this.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(539, 558);
			this.Controls.Add(this.butSave);
			this.Controls.Add(this.butLoad);
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.filterGridControl1);
			this.Name = StringTable.StringTable.GetStringByToken(57968);
			this.Text = StringTable.StringTable.GetStringByToken(49476);
			this.Load += new EventHandler(this.Button2Click);
			this.ResumeLayout(false);
		}
	}
}
