/*
 * A dialog for choosing three sets of drawing layers, plus topology settings and two option
 * checkboxes, all backed by the shared AppHost.AppContext. The constructor builds the controls,
 * then preloads each panel: the choices are the names in cad.图层.名称集, and the checked items come
 * from the context lists. On OK, button_OK_Click requires at least one name in each panel and
 * writes the three selections into the context. It then rejects any layer shared between two sets,
 * using CheckLayerConflicts and IntersectNames. Only after the topology panel accepts its config
 * does it store the checkboxes, call 保存, set isOK and close. The hidden ForceSaveButton runs the
 * same OK path with forceSave set.
 */
using CoreSYS;
using CoreUI;
using RalvoDor;
using SuperExcel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TopologySettingsUI;

namespace LayerSelection
{
    partial class LayerSelectForm : TitleCenForm
    {
		/// <summary>
		/// Set to true only by button2_Click. A real OK click, which has a non-null sender, clears
		/// it back to false before validation.
		/// </summary>
		public bool forceSave;
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// The three layer pickers sit in rows 0, 1 and 2 of tableLayoutPanel1. That row order is
        /// 标准图层SelLay, zrzLayersSelLay, then cw绘制图层SelLay, which differs from the order the fields
        /// are declared in.
        /// </summary>
        private LaySelsViewTitle 标准图层SelLay;
        private LaySelsViewTitle cw绘制图层SelLay;
        private LaySelsViewTitle zrzLayersSelLay;
        private SkyPanel skyPanel简述;
        private RichTextBox rtb简述;
        private TopologySettingsPanel stuCircuittopology1;
        public Button OkButton;
        public Button ForceSaveButton;
        public CheckBox DisableAutoFieldCheck;
        public SkyPanel optionsPanel;
        public CheckBox DisableMultithreadCheck;

		public LayerSelectForm(string Title, string 简述, string okText)
		{
            // Runs before 初始化界面, so anything 初始化界面 sets, such as Text and Title, can replace what
            // this call set.
            InitializeForm(this);
            初始化界面();
            // Replaces the Xnum of 5 that 初始化界面 assigns to each picker. It must therefore come
            // after 初始化界面, or it would be overwritten.
            zrzLayersSelLay.Xnum = 9;
            cw绘制图层SelLay.Xnum = 9;
            标准图层SelLay.Xnum = 9;
            // Needs the controls created by 初始化界面, so it cannot run earlier.
            记忆必加载项目();

		    // An empty Title keeps the string-table title set in 初始化界面. Any other value replaces
		    // both Text and Title.
		    if (Title != "")
				this.Text = this.Title = Title;
			// Caller-supplied texts overwrite the defaults that 初始化界面 assigned to the button and
			// the description box.
			OkButton.Text = okText;
            rtb简述.Text = 简述;
		}

        /// <summary>
        /// Fills every picker with the full layer name list first, then checks the names saved in
        /// the context. It also loads the topology panel and the two checkboxes from the same
        /// context, mirroring what button_OK_Click writes back.
        /// </summary>
        private void 记忆必加载项目()
        {
            cw绘制图层SelLay.namesText = cad.图层.名称集;
            cw绘制图层SelLay.SelCheck(true, AppHost.AppContext.layer_qs.ToArray());
            zrzLayersSelLay.namesText = cad.图层.名称集;
            // Removes duplicate names from the stored list, keyed by the name itself, and writes
            // the result back into the context.
            AppHost.AppContext.zrzLayers = DatServices.sc删除重复(AppHost.AppContext.zrzLayers, x => x);
            // When the stored list is empty, the single name zrz绘制图层 is added. This gives the
            // picker at least one name to check on first use.
            if (AppHost.AppContext.zrzLayers.Count == 0)
                AppHost.AppContext.zrzLayers.Add(AppHost.AppContext.zrz绘制图层);
            zrzLayersSelLay.SelCheck(true, AppHost.AppContext.zrzLayers.ToArray());
            标准图层SelLay.namesText = cad.图层.名称集;
            标准图层SelLay.SelCheck(true, AppHost.AppContext.layer_fw.ToArray());
            // Paired with TryApplyConfig in button_OK_Click, which writes the panel's values back
            // into the same tp拓扑 object.
            stuCircuittopology1.LoadConfig(AppHost.AppContext.tp拓扑);
            DisableAutoFieldCheck.Checked = AppHost.AppContext.sz禁用耗时字段属性自动生成;
            DisableMultithreadCheck.Checked = AppHost.AppContext.sz禁用多线程;
        }

        /// <summary>
		/// 获取 集合1中与集合2中任意字符串相同的字符串
		/// </summary>
		/// <param name="list1">集合1</param>
		/// <param name="list2">集合2</param>
		public static List<string> IntersectNames(List<string> list1, List<string> list2)
		{
			// Result order follows list2. Each item of list2 that also appears in list1 is kept,
			// and list1 is scanned once per item. For example, list1 {A,B} and list2 {B,B,C} give
			// {B,B} here, which becomes {B} after the duplicate removal below.
			List<string> list = new List<string>();
			foreach (var item in list2)
			{
				if (list1.Where(t => t == item).Count() != 0)
					list.Add(item);
			}
			return DatServices.sc删除重复(list, t => t);
		}

		/// <summary>
		/// 检查集合1,2,3 是否既无相同项
		/// </summary>
		public static bool CheckLayerConflicts(List<string> 列表1, List<string> 列表2, List<string> 列表3, out string mag)
		{
			// The lists are compared in three pairs: 1 with 2, 1 with 3, then 2 with 3. Only the
			// first overlapping pair is reported; later pairs are not checked. Empty lists never
			// overlap, so they pass.
			mag = "";
			List<String> list = IntersectNames(列表1, 列表2);
            if (list.Count != 0)
			{
				// The overlapping names are joined with the separator string 3448 and placed into
				// the pair-specific message template.
				mag = string.Format(StringTable.StringTable.GetStringByToken(21630), ListHelper.ListToText(list, StringTable.StringTable.GetStringByToken(3448), ""));
				return false;
			}

			List<String> list2 = IntersectNames(列表1, 列表3);
            if (list2.Count != 0)
			{
				mag = string.Format(StringTable.StringTable.GetStringByToken(21688), ListHelper.ListToText(list2, StringTable.StringTable.GetStringByToken(3448), ""));
				return false;
			}

			List<String> list3 = IntersectNames(列表2, 列表3);
            if (list3.Count != 0)
			{
				mag = string.Format(StringTable.StringTable.GetStringByToken(21746), ListHelper.ListToText(list3, StringTable.StringTable.GetStringByToken(3448), ""));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Checks run in this order: each picker must have a selection, the sets must not overlap,
		/// and the topology panel must accept its config. Each failure shows a bubble or returns
		/// and leaves the form open, and 保存 is not called.
		/// </summary>
		private void button_OK_Click(object sender, EventArgs e)
		{
            // Only button2_Click passes a null sender. Skipping the reset there keeps forceSave
            // true for that path.
            if (sender != null)
                forceSave = false;
            // Pickers are checked in the order drawing, zrz, then standard. The bubble is anchored
            // to the first empty picker.
            if (cw绘制图层SelLay.GetSelNamesText().Count == 0)
            {
                UiHelper.qpk气泡框(cw绘制图层SelLay, StringTable.StringTable.GetStringByToken(8620));
                return;
            }
            if (zrzLayersSelLay.GetSelNamesText().Count == 0)
            {
                UiHelper.qpk气泡框(zrzLayersSelLay, StringTable.StringTable.GetStringByToken(8620));
                return;
            }
            if (标准图层SelLay.GetSelNamesText().Count == 0)
            {
                UiHelper.qpk气泡框(标准图层SelLay, StringTable.StringTable.GetStringByToken(8620));
                return;
            }

            string mag = "";
            // The selections are written to the context before the conflict check. A rejected
            // attempt therefore leaves these new lists in AppHost.AppContext, although 保存 is not
            // called.
            AppHost.AppContext.layer_qs = cw绘制图层SelLay.GetSelNamesText();
            AppHost.AppContext.zrzLayers = zrzLayersSelLay.GetSelNamesText();
            AppHost.AppContext.layer_fw = 标准图层SelLay.GetSelNamesText();
            // Argument order maps 列表1 to layer_fw, 列表2 to zrzLayers and 列表3 to layer_qs. This
            // decides which message template is used for each pair.
            if (CheckLayerConflicts(AppHost.AppContext.layer_fw, AppHost.AppContext.zrzLayers, AppHost.AppContext.layer_qs, out mag) == false)
            {
                UiHelper.qpk气泡框(OkButton, mag);
                return;
            }

            //保存拓扑
            if (stuCircuittopology1.TryApplyConfig(AppHost.AppContext.tp拓扑) == false)
            {
                // A failed apply keeps the dialog open. The layer lists already written to the
                // context stay there, and the checkbox values are not copied yet.
                return;
            }
            // The checkboxes are copied only after every check has passed, so a rejected attempt
            // never changes these two settings.
            AppHost.AppContext.sz禁用耗时字段属性自动生成 = DisableAutoFieldCheck.Checked;
            AppHost.AppContext.sz禁用多线程 = DisableMultithreadCheck.Checked;

            // Persists the context once all fields are set. The form then closes with isOK true.
            AppHost.AppContext.保存();
            isOK = true;
            base.Close();
		}

		/// <summary>
		/// Handler for ForceSaveButton, which 初始化界面 creates with Visible set to false.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			this.forceSave = true;
			// Passing null as the sender skips the forceSave reset, so this path validates and
			// saves with forceSave still true.
			button_OK_Click(null,null);
		}

        /// <summary>
        /// Disposes the components container when it exists, then lets the base form dispose its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out every control that the constructor and handlers use. Layout is
        /// suspended at the start and resumed at the end, so positions are computed once.
        /// </summary>
        private void 初始化界面()
        {
            this.OkButton = new Button();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.zrzLayersSelLay = new LaySelsViewTitle();
            this.标准图层SelLay = new LaySelsViewTitle();
            this.cw绘制图层SelLay = new LaySelsViewTitle();
            this.skyPanel简述 = new SkyPanel();
            this.rtb简述 = new RichTextBox();
            this.ForceSaveButton = new Button();
            this.DisableAutoFieldCheck = new CheckBox();
            this.optionsPanel = new SkyPanel();
            this.stuCircuittopology1 = new TopologySettingsPanel();
            this.DisableMultithreadCheck = new CheckBox();
            // Each SuspendLayout here is matched by a ResumeLayout at the end of the method.
            this.tableLayoutPanel1.SuspendLayout();
            this.skyPanel简述.SuspendLayout();
            this.optionsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // OkButton
            // 
            this.OkButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.OkButton.Location = new Point(657, 688);
            this.OkButton.Name = StringTable.StringTable.GetStringByToken(1462);
            this.OkButton.Size = new Size(83, 43);
            this.OkButton.TabIndex = 53;
            this.OkButton.Text = StringTable.StringTable.GetStringByToken(13074);
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new EventHandler(this.button_OK_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel1.ColumnCount = 1;
            // There is a single column at 100 percent, so each picker spans the full panel width.
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            // Controls.Add takes column then row, so zrzLayersSelLay goes into row 1.
            this.tableLayoutPanel1.Controls.Add(this.zrzLayersSelLay, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.标准图层SelLay, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cw绘制图层SelLay, 0, 2);
            this.tableLayoutPanel1.Location = new Point(9, 103);
            this.tableLayoutPanel1.Name = StringTable.StringTable.GetStringByToken(5566);
            this.tableLayoutPanel1.RowCount = 3;
            // The three row heights of 33, 33 and 34 percent add up to 100, giving the last row
            // the extra percent.
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 33f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 33f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 34f));
            this.tableLayoutPanel1.Size = new Size(731, 459);
            this.tableLayoutPanel1.TabIndex = 55;
            // 
            // zrzLayersSelLay
            // 
            this.zrzLayersSelLay.Dock = DockStyle.Fill;
            this.zrzLayersSelLay.Location = new Point(3, 154);
            this.zrzLayersSelLay.Name = StringTable.StringTable.GetStringByToken(9880);
            this.zrzLayersSelLay.Size = new Size(725, 145);
            this.zrzLayersSelLay.TabIndex = 19;
            this.zrzLayersSelLay.Title = StringTable.StringTable.GetStringByToken(21806);
            // This value is replaced by 9 in the constructor.
            this.zrzLayersSelLay.Xnum = 5;
            // 
            // 标准图层SelLay
            // 
            this.标准图层SelLay.Dock = DockStyle.Fill;
            this.标准图层SelLay.Location = new Point(3, 3);
            this.标准图层SelLay.Name = StringTable.StringTable.GetStringByToken(21834);
            this.标准图层SelLay.Size = new Size(725, 145);
            this.标准图层SelLay.TabIndex = 21;
            this.标准图层SelLay.Title = StringTable.StringTable.GetStringByToken(9260);
            this.标准图层SelLay.Xnum = 5;
            // 
            // cw绘制图层SelLay
            // 
            this.cw绘制图层SelLay.Dock = DockStyle.Fill;
            this.cw绘制图层SelLay.Location = new Point(3, 305);
            this.cw绘制图层SelLay.Name = StringTable.StringTable.GetStringByToken(9706);
            this.cw绘制图层SelLay.Size = new Size(725, 151);
            this.cw绘制图层SelLay.TabIndex = 20;
            this.cw绘制图层SelLay.Title = StringTable.StringTable.GetStringByToken(9852);
            this.cw绘制图层SelLay.Xnum = 5;
            // 
            // skyPanel简述
            // 
            this.skyPanel简述.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.skyPanel简述.BackColor = Color.FromArgb(192, 255, 192);
            this.skyPanel简述.ColorBK = Color.FromArgb(180, 180, 180);
            this.skyPanel简述.Controls.Add(this.rtb简述);
            this.skyPanel简述.Location = new Point(0, 52);
            this.skyPanel简述.Name = StringTable.StringTable.GetStringByToken(778);
            this.skyPanel简述.Size = new Size(758, 45);
            this.skyPanel简述.TabIndex = 57;
            // 
            // rtb简述
            // 
            this.rtb简述.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.rtb简述.BackColor = Color.FromArgb(192, 255, 192);
            this.rtb简述.BorderStyle = BorderStyle.None;
            this.rtb简述.ForeColor = Color.Green;
            this.rtb简述.Location = new Point(25, 6);
            this.rtb简述.Name = StringTable.StringTable.GetStringByToken(800);
            this.rtb简述.ReadOnly = true;
            this.rtb简述.ScrollBars = RichTextBoxScrollBars.None;
            this.rtb简述.Size = new Size(715, 32);
            this.rtb简述.TabIndex = 27;
            this.rtb简述.Text = StringTable.StringTable.GetStringByToken(21980);
            // 
            // ForceSaveButton
            // 
            this.ForceSaveButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ForceSaveButton.Location = new Point(568, 688);
            this.ForceSaveButton.Name = StringTable.StringTable.GetStringByToken(384);
            this.ForceSaveButton.Size = new Size(83, 43);
            this.ForceSaveButton.TabIndex = 59;
            this.ForceSaveButton.Text = StringTable.StringTable.GetStringByToken(22108);
            this.ForceSaveButton.UseVisualStyleBackColor = true;
            // Hidden by default. Code holding the public ForceSaveButton field can show it.
            this.ForceSaveButton.Visible = false;
            this.ForceSaveButton.Click += new EventHandler(this.button2_Click);
            // 
            // DisableAutoFieldCheck
            // 
            this.DisableAutoFieldCheck.AutoSize = true;
            this.DisableAutoFieldCheck.ForeColor = Color.Brown;
            this.DisableAutoFieldCheck.Location = new Point(8, 6);
            this.DisableAutoFieldCheck.Name = StringTable.StringTable.GetStringByToken(1414);
            this.DisableAutoFieldCheck.Size = new Size(432, 16);
            this.DisableAutoFieldCheck.TabIndex = 60;
            this.DisableAutoFieldCheck.Text = StringTable.StringTable.GetStringByToken(22120);
            this.DisableAutoFieldCheck.UseVisualStyleBackColor = true;
            // 
            // optionsPanel
            // 
            this.optionsPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.optionsPanel.ColorBK = Color.FromArgb(180, 180, 180);
            this.optionsPanel.Controls.Add(this.DisableMultithreadCheck);
            this.optionsPanel.Controls.Add(this.DisableAutoFieldCheck);
            this.optionsPanel.Location = new Point(9, 683);
            this.optionsPanel.Name = StringTable.StringTable.GetStringByToken(4210);
            this.optionsPanel.Size = new Size(542, 49);
            this.optionsPanel.TabIndex = 62;
            // 
            // stuCircuittopology1
            // 
            this.stuCircuittopology1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.stuCircuittopology1.BackColor = Color.FromArgb(250, 250, 250);
            this.stuCircuittopology1.Location = new Point(9, 568);
            this.stuCircuittopology1.Name = StringTable.StringTable.GetStringByToken(9286);
            this.stuCircuittopology1.Size = new Size(731, 106);
            this.stuCircuittopology1.TabIndex = 58;
            // 
            // DisableMultithreadCheck
            // 
            this.DisableMultithreadCheck.AutoSize = true;
            this.DisableMultithreadCheck.ForeColor = Color.Brown;
            this.DisableMultithreadCheck.Location = new Point(8, 25);
            this.DisableMultithreadCheck.Name = StringTable.StringTable.GetStringByToken(7152);
            this.DisableMultithreadCheck.Size = new Size(264, 16);
            this.DisableMultithreadCheck.TabIndex = 61;
            this.DisableMultithreadCheck.Text = StringTable.StringTable.GetStringByToken(22196);
            this.DisableMultithreadCheck.UseVisualStyleBackColor = true;
            // 
            // LayerSelectForm
            // 
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(758, 743);
            this.Controls.Add(this.optionsPanel);
            this.Controls.Add(this.ForceSaveButton);
            this.Controls.Add(this.stuCircuittopology1);
            this.Controls.Add(this.skyPanel简述);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.OkButton);
            this.Name = StringTable.StringTable.GetStringByToken(22242);
            this.Text = StringTable.StringTable.GetStringByToken(22264);
            this.Title = StringTable.StringTable.GetStringByToken(22264);
            // Each SetChildIndex call moves a control to index 0, the front of the z-order. The
            // last call, for optionsPanel, leaves it frontmost.
            this.Controls.SetChildIndex(this.OkButton, 0);
            this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            this.Controls.SetChildIndex(this.skyPanel简述, 0);
            this.Controls.SetChildIndex(this.stuCircuittopology1, 0);
            this.Controls.SetChildIndex(this.ForceSaveButton, 0);
            this.Controls.SetChildIndex(this.optionsPanel, 0);
            // optionsPanel also gets PerformLayout because its two checkboxes use AutoSize and
            // need their sizes recalculated.
            this.tableLayoutPanel1.ResumeLayout(false);
            this.skyPanel简述.ResumeLayout(false);
            this.optionsPanel.ResumeLayout(false);
            this.optionsPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
