/*
 * Collects layer choices and tangent-point options for a house analysis run, reading them from and
 * writing them back to the shared RalvoDor.AppHost.AppContext settings. frm线转房_Load runs on Shown:
 * it fills both layer pickers with every drawing layer and restores the earlier choices and flags.
 * Both buttons reach SaveSettings, which checks input in a fixed order, writes AppContext, calls
 * 保存() and closes; only btnRun goes through btnOk_Click and sets Confirmed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CoreUI;
using ST = StringTable.StringTable;

namespace LayerSelection.Dialogs
{
    class LayerSelectionForm : CoreUI.TitleCenForm
    {
        /// <summary>
        /// Copies isOK after SaveSettings, and isOK becomes true only when a save succeeds; the
        /// btnOk button calls SaveSettings directly and leaves this unchanged.
        /// </summary>
        public bool Confirmed = false;

        private System.ComponentModel.IContainer components = null;
        private CoreUI.SkyPanel panelTip;
        private System.Windows.Forms.RichTextBox txtTip;
        /// <summary>
        /// Its selection is saved to layer_qs; lay房屋重叠检查 is saved to layer_fw.
        /// </summary>
        private SuperExcel.LaySelsViewTitle lay仅房名解析;
        private SuperExcel.LaySelsViewTitle lay房屋重叠检查;
        private System.Windows.Forms.TableLayoutPanel tableLayers;
        private TopologySettingsUI.TopologySettingsPanel bay拓扑;
        private System.Windows.Forms.CheckBox chk完成后弹出统计提示框;
        private System.Windows.Forms.CheckBox chk房屋重叠检查;
        private System.Windows.Forms.Button btnOk;
        private CoreUI.SkyPanel panelDistance;
        private System.Windows.Forms.TextBox txt相切加点;
        private System.Windows.Forms.Label lblDistance;
        private CoreUI.Cons.baseCon.HelpButtion helpDistance;
        private CoreUI.SkyPanel panelTangent;
        private System.Windows.Forms.CheckBox 相切加点多;
        private System.Windows.Forms.CheckBox 相切加点;
        private CoreUI.Cons.baseCon.HelpButtion helpClockwise;
        private System.Windows.Forms.CheckBox chk房屋附属重叠;
        private System.Windows.Forms.Button btnRun;
        private CoreUI.SkyPanel panelTangentMulti;
        private CoreUI.Cons.baseCon.HelpButtion helpTangent;
        private CoreUI.Cons.baseCon.HelpButtion helpTangentMulti;
        private System.Windows.Forms.RichTextBox txtWarning;

        public LayerSelectionForm()
        {
            InitializeComponent();

            // Runs after InitializeComponent, so it overrides the designer value 5.
            lay房屋重叠检查.Xnum = 8;
            lay仅房名解析.Xnum = 8;

            this.Shown += frm线转房_Load;
        }

        void frm线转房_Load(object a, EventArgs b)
        {
            //查询每个图层 - 并设置图层名试图字符串
            lay仅房名解析.namesText = RalvoDor.cad.图层.名称集;
            lay仅房名解析.SelCheck(true, RalvoDor.AppHost.AppContext.layer_qs.ToArray());
            lay房屋重叠检查.namesText = RalvoDor.cad.图层.名称集;
            lay房屋重叠检查.SelCheck(true, RalvoDor.AppHost.AppContext.layer_fw.ToArray());

            chk完成后弹出统计提示框.Checked = !RalvoDor.AppHost.AppContext.fw1_不弹出汇总提示框;

            txt相切加点.Text = RalvoDor.AppHost.AppContext.qs1相切加点距离.ToString();

            相切加点.Checked = RalvoDor.AppHost.AppContext.qs1房屋相切加点;
            相切加点多.Checked = RalvoDor.AppHost.AppContext.qs1房屋附属相切加点;

            //读取上次设置的拓扑结构配置
            bay拓扑.LoadConfig(RalvoDor.AppHost.AppContext.tp拓扑);
            chk房屋附属重叠.Checked = (RalvoDor.AppHost.AppContext.fw重构为顺时针);
            chk房屋附属重叠.Checked = true;
            chk房屋重叠检查.Checked = !RalvoDor.AppHost.AppContext.fw1_禁用重叠检查;
            chk房屋重叠检查.Checked = true;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            SaveSettings(null, null);
            Confirmed = isOK;
        }

        /// <summary>
        /// A failed check shows a bubble at the control it concerns, stops, and leaves the form
        /// open. The distance and tangent flags reach AppContext before the shared-layer check, so
        /// a rejection there leaves them changed in memory but not saved by 保存().
        /// </summary>
        private void SaveSettings(object a, EventArgs b)
        {
            if (lay仅房名解析.GetSelNamesText().Count <= 0)
            {
                RalvoDor.UiHelper.qpk气泡框(lay仅房名解析, "分析图层不能空");
                return;
            }
            else if (lay房屋重叠检查.GetSelNamesText().Count <= 0)
            {
                RalvoDor.UiHelper.qpk气泡框(lay房屋重叠检查, "分析图层不能空");
                return;
            }
            else if (!bay拓扑.TryApplyConfig(RalvoDor.AppHost.AppContext.tp拓扑))
            {
                // A false result ends the save with no message from this form.
                return;
            }

            double 相切加点距离;

            // This parse and the ToString in frm线转房_Load both use the current culture.
            if (!double.TryParse(txt相切加点.Text, out 相切加点距离))
            {
                RalvoDor.UiHelper.qpk气泡框(txt相切加点, "应输入数值");
                return;
            }
            else if (相切加点距离 <= 0)
            {
                RalvoDor.UiHelper.qpk气泡框(txt相切加点, "距离应大于0");
                return;
            }

            RalvoDor.AppHost.AppContext.fw重构为顺时针 = chk房屋附属重叠.Checked;
            RalvoDor.AppHost.AppContext.qs1相切加点距离 = 相切加点距离;
            RalvoDor.AppHost.AppContext.qs1房屋相切加点 = 相切加点.Checked;
            RalvoDor.AppHost.AppContext.qs1房屋附属相切加点 = 相切加点多.Checked;

            List<string> list = lay仅房名解析.GetSelNamesText();
            List<string> list2 = lay房屋重叠检查.GetSelNamesText();
            // Collects layers picked in both lists: list [A,B] and list2 [B,C] give [B], which
            // blocks the save and names B.
            List<string> list4 = new List<string>();
            foreach (string s in list)
            {
                if (list2.Where(t => t == s).Count() > 0) { list4.Add(s); }
            }

            if (list4.Count > 0)
            {
                string str = string.Format("选中的{0}不包含在房屋图层上，请检查"
                , CoreSYS.ListHelper.ListToText(list4, ",", ""));

                CoreSYS.Steep.SteepShowhd(btnOk, str);
                return;
            }
            else
            {
                RalvoDor.AppHost.AppContext.layer_qs = list;
                RalvoDor.AppHost.AppContext.layer_fw = list2;
            }

            // The stored flags are negated, so a checked box stores false.
            RalvoDor.AppHost.AppContext.fw1_禁用重叠检查 = !chk房屋重叠检查.Checked;
            RalvoDor.AppHost.AppContext.fw1_不弹出汇总提示框 = !chk完成后弹出统计提示框.Checked;
            RalvoDor.AppHost.AppContext.保存();

            isOK = true;
            Close();
        }

        private void bay拓扑_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Checking restores dark red text; unchecking turns it Red and shows a bubble. Load fires
        /// this only when the stored value differs from the unchecked default.
        /// </summary>
        private void Chk24_fw1不计算相切_CheckedChanged(object sender, EventArgs e)
        {
            if (相切加点.Checked)
            {
                相切加点.ForeColor = Color.FromArgb(192, 0, 0);
                return;
            }

            相切加点.ForeColor = Color.Red;
            RalvoDor.UiHelper.qpk气泡框(相切加点, "您的授权文件尚未升级，无此功能", "");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// tableLayers puts lay房屋重叠检查 above lay仅房名解析. SetChildIndex(x, 0) moves x to the front, so
        /// btnRun, set last, ends on top.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayerSelectionForm));
            this.panelTip = new CoreUI.SkyPanel();
            this.txtTip = new System.Windows.Forms.RichTextBox();
            this.txtWarning = new System.Windows.Forms.RichTextBox();
            this.lay仅房名解析 = new SuperExcel.LaySelsViewTitle();
            this.lay房屋重叠检查 = new SuperExcel.LaySelsViewTitle();
            this.tableLayers = new System.Windows.Forms.TableLayoutPanel();
            this.chk完成后弹出统计提示框 = new System.Windows.Forms.CheckBox();
            this.chk房屋重叠检查 = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.panelDistance = new CoreUI.SkyPanel();
            this.txt相切加点 = new System.Windows.Forms.TextBox();
            this.lblDistance = new System.Windows.Forms.Label();
            this.helpDistance = new CoreUI.Cons.baseCon.HelpButtion();
            this.相切加点多 = new System.Windows.Forms.CheckBox();
            this.panelTangent = new CoreUI.SkyPanel();
            this.helpTangent = new CoreUI.Cons.baseCon.HelpButtion();
            this.相切加点 = new System.Windows.Forms.CheckBox();
            this.helpClockwise = new CoreUI.Cons.baseCon.HelpButtion();
            this.chk房屋附属重叠 = new System.Windows.Forms.CheckBox();
            this.btnRun = new System.Windows.Forms.Button();
            this.panelTangentMulti = new CoreUI.SkyPanel();
            this.helpTangentMulti = new CoreUI.Cons.baseCon.HelpButtion();
            this.bay拓扑 = new TopologySettingsUI.TopologySettingsPanel();
            this.panelTip.SuspendLayout();
            this.tableLayers.SuspendLayout();
            this.panelDistance.SuspendLayout();
            this.panelTangent.SuspendLayout();
            this.panelTangentMulti.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTip
            // 
            this.panelTip.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panelTip.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.panelTip.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.panelTip.Controls.Add(this.txtTip);
            this.panelTip.Controls.Add(this.txtWarning);
            this.panelTip.Location = new System.Drawing.Point(0, 55);
            this.panelTip.Name = ST.GetStringByToken(778);
            this.panelTip.Size = new System.Drawing.Size(691, 173);
            this.panelTip.TabIndex = 18;
            // 
            // txtTip
            // 
            this.txtTip.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtTip.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.txtTip.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtTip.ForeColor = System.Drawing.Color.Green;
            this.txtTip.Location = new System.Drawing.Point(6, 7);
            this.txtTip.Name = ST.GetStringByToken(800);
            this.txtTip.ReadOnly = true;
            this.txtTip.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.txtTip.Size = new System.Drawing.Size(673, 163);
            this.txtTip.TabIndex = 27;
            this.txtTip.Text = resources.GetString(ST.GetStringByToken(9528));
            // 
            // txtWarning
            // 
            this.txtWarning.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtWarning.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.txtWarning.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtWarning.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.txtWarning.Location = new System.Drawing.Point(9, 6);
            this.txtWarning.Name = ST.GetStringByToken(11940);
            this.txtWarning.ReadOnly = true;
            this.txtWarning.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.txtWarning.Size = new System.Drawing.Size(682, 70);
            this.txtWarning.TabIndex = 53;
            this.txtWarning.Text = ST.GetStringByToken(11968);
            this.txtWarning.Visible = false;
            // 
            // lay仅房名解析
            // 
            this.lay仅房名解析.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lay仅房名解析.Location = new System.Drawing.Point(3, 163);
            this.lay仅房名解析.Name = ST.GetStringByToken(9880);
            this.lay仅房名解析.names = (System.Collections.Generic.List<object>)resources.GetObject(ST.GetStringByToken(9918));
            this.lay仅房名解析.namesText = (System.Collections.Generic.List<string>)resources.GetObject(ST.GetStringByToken(9968));
            this.lay仅房名解析.Size = new System.Drawing.Size(655, 154);
            this.lay仅房名解析.TabIndex = 19;
            this.lay仅房名解析.Title = ST.GetStringByToken(9852);
            this.lay仅房名解析.Xnum = 5;
            // 
            // lay房屋重叠检查
            // 
            this.lay房屋重叠检查.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lay房屋重叠检查.Location = new System.Drawing.Point(3, 3);
            this.lay房屋重叠检查.Name = ST.GetStringByToken(9706);
            this.lay房屋重叠检查.names = (System.Collections.Generic.List<object>)resources.GetObject(ST.GetStringByToken(9744));
            this.lay房屋重叠检查.namesText = (System.Collections.Generic.List<string>)resources.GetObject(ST.GetStringByToken(9794));
            this.lay房屋重叠检查.Size = new System.Drawing.Size(655, 154);
            this.lay房屋重叠检查.TabIndex = 20;
            this.lay房屋重叠检查.Title = ST.GetStringByToken(9260);
            this.lay房屋重叠检查.Xnum = 5;
            // 
            // tableLayers
            // 
            this.tableLayers.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tableLayers.ColumnCount = 1;
            this.tableLayers.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayers.Controls.Add(this.lay房屋重叠检查, 0, 0);
            this.tableLayers.Controls.Add(this.lay仅房名解析, 0, 1);
            this.tableLayers.Location = new System.Drawing.Point(9, 234);
            this.tableLayers.Name = ST.GetStringByToken(5566);
            this.tableLayers.RowCount = 2;
            this.tableLayers.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayers.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayers.Size = new System.Drawing.Size(661, 320);
            this.tableLayers.TabIndex = 21;
            // 
            // chk完成后弹出统计提示框
            // 
            this.chk完成后弹出统计提示框.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chk完成后弹出统计提示框.AutoSize = true;
            this.chk完成后弹出统计提示框.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.chk完成后弹出统计提示框.Location = new System.Drawing.Point(9, 729);
            this.chk完成后弹出统计提示框.Name = ST.GetStringByToken(7152);
            this.chk完成后弹出统计提示框.Size = new System.Drawing.Size(108, 16);
            this.chk完成后弹出统计提示框.TabIndex = 27;
            this.chk完成后弹出统计提示框.Text = ST.GetStringByToken(9332);
            this.chk完成后弹出统计提示框.UseVisualStyleBackColor = true;
            // 
            // chk房屋重叠检查
            // 
            this.chk房屋重叠检查.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chk房屋重叠检查.AutoSize = true;
            this.chk房屋重叠检查.Location = new System.Drawing.Point(9, 756);
            this.chk房屋重叠检查.Name = ST.GetStringByToken(1414);
            this.chk房屋重叠检查.Size = new System.Drawing.Size(96, 16);
            this.chk房屋重叠检查.TabIndex = 26;
            this.chk房屋重叠检查.Text = ST.GetStringByToken(9316);
            this.chk房屋重叠检查.UseVisualStyleBackColor = true;
            this.chk房屋重叠检查.Visible = false;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOk.Location = new System.Drawing.Point(588, 716);
            this.btnOk.Name = ST.GetStringByToken(1462);
            this.btnOk.Size = new System.Drawing.Size(83, 43);
            this.btnOk.TabIndex = 23;
            this.btnOk.Text = ST.GetStringByToken(9116);
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.SaveSettings);
            // 
            // panelDistance
            // 
            this.panelDistance.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.panelDistance.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.panelDistance.Controls.Add(this.txt相切加点);
            this.panelDistance.Controls.Add(this.lblDistance);
            this.panelDistance.Controls.Add(this.helpDistance);
            this.panelDistance.Location = new System.Drawing.Point(9, 666);
            this.panelDistance.Name = ST.GetStringByToken(10894);
            this.panelDistance.Size = new System.Drawing.Size(183, 41);
            this.panelDistance.TabIndex = 49;
            // 
            // txt相切加点
            // 
            this.txt相切加点.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txt相切加点.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.txt相切加点.Location = new System.Drawing.Point(106, 10);
            this.txt相切加点.Name = ST.GetStringByToken(4232);
            this.txt相切加点.Size = new System.Drawing.Size(50, 21);
            this.txt相切加点.TabIndex = 19;
            this.txt相切加点.Text = ST.GetStringByToken(3680);
            // 
            // lblDistance
            // 
            this.lblDistance.AutoSize = true;
            this.lblDistance.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.lblDistance.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.lblDistance.Location = new System.Drawing.Point(5, 13);
            this.lblDistance.Name = ST.GetStringByToken(5902);
            this.lblDistance.Size = new System.Drawing.Size(107, 12);
            this.lblDistance.TabIndex = 17;
            this.lblDistance.Text = ST.GetStringByToken(12226);
            // 
            // helpDistance
            // 
            this.helpDistance.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.helpDistance.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.helpDistance.BackgroundImage = (System.Drawing.Image)resources.GetObject(ST.GetStringByToken(12250));
            this.helpDistance.Cursor = System.Windows.Forms.Cursors.Hand;
            this.helpDistance.HelpCon = this.txt相切加点;
            this.helpDistance.HelpText = ST.GetStringByToken(12310);
            this.helpDistance.Location = new System.Drawing.Point(155, 8);
            this.helpDistance.Name = ST.GetStringByToken(8444);
            this.helpDistance.Size = new System.Drawing.Size(23, 24);
            this.helpDistance.TabIndex = 18;
            this.helpDistance.Text = ST.GetStringByToken(8444);
            // 
            // 相切加点多
            // 
            this.相切加点多.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.相切加点多.AutoSize = true;
            this.相切加点多.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.相切加点多.Location = new System.Drawing.Point(11, 14);
            this.相切加点多.Name = ST.GetStringByToken(3990);
            this.相切加点多.Size = new System.Drawing.Size(204, 16);
            this.相切加点多.TabIndex = 27;
            this.相切加点多.Text = ST.GetStringByToken(12450);
            this.相切加点多.UseVisualStyleBackColor = true;
            // 
            // panelTangent
            // 
            this.panelTangent.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panelTangent.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.panelTangent.Controls.Add(this.helpTangent);
            this.panelTangent.Controls.Add(this.相切加点);
            this.panelTangent.Location = new System.Drawing.Point(191, 666);
            this.panelTangent.Name = ST.GetStringByToken(11286);
            this.panelTangent.Size = new System.Drawing.Size(222, 41);
            this.panelTangent.TabIndex = 47;
            // 
            // helpTangent
            // 
            this.helpTangent.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.helpTangent.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.helpTangent.BackgroundImage = (System.Drawing.Image)resources.GetObject(ST.GetStringByToken(12484));
            this.helpTangent.Cursor = System.Windows.Forms.Cursors.Hand;
            this.helpTangent.HelpCon = this.相切加点;
            this.helpTangent.HelpText = ST.GetStringByToken(12544);
            this.helpTangent.Location = new System.Drawing.Point(187, 9);
            this.helpTangent.Name = ST.GetStringByToken(7878);
            this.helpTangent.Size = new System.Drawing.Size(23, 24);
            this.helpTangent.TabIndex = 53;
            this.helpTangent.Text = ST.GetStringByToken(7878);
            // 
            // 相切加点
            // 
            this.相切加点.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.相切加点.AutoSize = true;
            this.相切加点.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.相切加点.Location = new System.Drawing.Point(15, 14);
            this.相切加点.Name = ST.GetStringByToken(8512);
            this.相切加点.Size = new System.Drawing.Size(168, 16);
            this.相切加点.TabIndex = 27;
            this.相切加点.Text = ST.GetStringByToken(12648);
            this.相切加点.UseVisualStyleBackColor = true;
            this.相切加点.CheckedChanged += new System.EventHandler(this.Chk24_fw1不计算相切_CheckedChanged);
            // 
            // helpClockwise
            // 
            this.helpClockwise.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.helpClockwise.Cursor = System.Windows.Forms.Cursors.Hand;
            this.helpClockwise.HelpCon = this.chk房屋附属重叠;
            this.helpClockwise.HelpText = ST.GetStringByToken(9364);
            this.helpClockwise.Location = new System.Drawing.Point(198, 750);
            this.helpClockwise.Name = ST.GetStringByToken(8214);
            this.helpClockwise.Size = new System.Drawing.Size(24, 24);
            this.helpClockwise.TabIndex = 51;
            this.helpClockwise.Text = ST.GetStringByToken(8214);
            this.helpClockwise.Visible = false;
            // 
            // chk房屋附属重叠
            // 
            this.chk房屋附属重叠.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chk房屋附属重叠.AutoSize = true;
            this.chk房屋附属重叠.Location = new System.Drawing.Point(111, 756);
            this.chk房屋附属重叠.Name = ST.GetStringByToken(11396);
            this.chk房屋附属重叠.Size = new System.Drawing.Size(84, 16);
            this.chk房屋附属重叠.TabIndex = 50;
            this.chk房屋附属重叠.Text = ST.GetStringByToken(9350);
            this.chk房屋附属重叠.UseVisualStyleBackColor = true;
            this.chk房屋附属重叠.Visible = false;
            // 
            // btnRun
            // 
            this.btnRun.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnRun.Location = new System.Drawing.Point(490, 716);
            this.btnRun.Name = ST.GetStringByToken(384);
            this.btnRun.Size = new System.Drawing.Size(93, 43);
            this.btnRun.TabIndex = 52;
            this.btnRun.Text = ST.GetStringByToken(9396);
            this.btnRun.UseVisualStyleBackColor = true;
            this.btnRun.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // panelTangentMulti
            // 
            this.panelTangentMulti.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.panelTangentMulti.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.panelTangentMulti.Controls.Add(this.helpTangentMulti);
            this.panelTangentMulti.Controls.Add(this.相切加点多);
            this.panelTangentMulti.Location = new System.Drawing.Point(411, 666);
            this.panelTangentMulti.Name = ST.GetStringByToken(11152);
            this.panelTangentMulti.Size = new System.Drawing.Size(260, 41);
            this.panelTangentMulti.TabIndex = 48;
            // 
            // helpTangentMulti
            // 
            this.helpTangentMulti.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.helpTangentMulti.BackgroundImage = (System.Drawing.Image)resources.GetObject(ST.GetStringByToken(12676));
            this.helpTangentMulti.Cursor = System.Windows.Forms.Cursors.Hand;
            this.helpTangentMulti.HelpCon = this.相切加点多;
            this.helpTangentMulti.HelpText = ST.GetStringByToken(12736);
            this.helpTangentMulti.Location = new System.Drawing.Point(212, 9);
            this.helpTangentMulti.Name = ST.GetStringByToken(7826);
            this.helpTangentMulti.Size = new System.Drawing.Size(23, 24);
            this.helpTangentMulti.TabIndex = 54;
            this.helpTangentMulti.Text = ST.GetStringByToken(7826);
            // 
            // bay拓扑
            // 
            this.bay拓扑.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.bay拓扑.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.bay拓扑.Location = new System.Drawing.Point(9, 561);
            this.bay拓扑.Name = ST.GetStringByToken(9286);
            this.bay拓扑.Size = new System.Drawing.Size(662, 106);
            this.bay拓扑.TabIndex = 22;
            this.bay拓扑.Load += new System.EventHandler(this.bay拓扑_Load);
            // 
            // LayerSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(682, 773);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.helpClockwise);
            this.Controls.Add(this.chk房屋附属重叠);
            this.Controls.Add(this.panelDistance);
            this.Controls.Add(this.panelTangentMulti);
            this.Controls.Add(this.panelTangent);
            this.Controls.Add(this.chk完成后弹出统计提示框);
            this.Controls.Add(this.chk房屋重叠检查);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.bay拓扑);
            this.Controls.Add(this.tableLayers);
            this.Controls.Add(this.panelTip);
            this.Name = ST.GetStringByToken(12874);
            this.Text = ST.GetStringByToken(12892);
            this.Title = ST.GetStringByToken(12892);
            this.Controls.SetChildIndex(this.panelTip, 0);
            this.Controls.SetChildIndex(this.tableLayers, 0);
            this.Controls.SetChildIndex(this.bay拓扑, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.chk房屋重叠检查, 0);
            this.Controls.SetChildIndex(this.chk完成后弹出统计提示框, 0);
            this.Controls.SetChildIndex(this.panelTangent, 0);
            this.Controls.SetChildIndex(this.panelTangentMulti, 0);
            this.Controls.SetChildIndex(this.panelDistance, 0);
            this.Controls.SetChildIndex(this.chk房屋附属重叠, 0);
            this.Controls.SetChildIndex(this.helpClockwise, 0);
            this.Controls.SetChildIndex(this.btnRun, 0);
            this.panelTip.ResumeLayout(false);
            this.tableLayers.ResumeLayout(false);
            this.panelDistance.ResumeLayout(false);
            this.panelDistance.PerformLayout();
            this.panelTangent.ResumeLayout(false);
            this.panelTangent.PerformLayout();
            this.panelTangentMulti.ResumeLayout(false);
            this.panelTangentMulti.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
