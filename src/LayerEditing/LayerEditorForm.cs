/*
 * Edits one MJdat item in a dialog. When the form is shown, the item's fields are loaded into the
 * controls, and the preview handlers are attached afterwards. From then on, every edit rebuilds a
 * text string from the controls in CheckInput and turns it into a new MJdat in Result;
 * RefreshPreview shows its code and GetText. The OK button runs the same validation with tips
 * shown, then sets IsConfirmed and closes. The caller reads IsConfirmed and Result once the dialog
 * has closed.
 */
using CoreSYS;
using CoreUI;
using CoreUI.Cons.baseCon;
using RalvoDor.标准;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Strings = StringTable.StringTable;

namespace LayerEditing
{
    /// <summary>
    /// 用户设置界面
    /// </summary>
    internal class LayerEditorForm : TitleCenForm
    {
        /// <summary>
        /// 界面生成标识
        /// </summary>
        public bool IsConfirmed = false;
        /// <summary>
        /// 界面返回
        /// </summary>
        public RalvoDor.标准.MJdat Result;
        /// <summary>
        /// 编辑数据体
        /// </summary>
        private RalvoDor.标准.MJdat editData;
        /// <summary>
        /// The start-floor text before the latest change. StartFloorComboBox_TextChanged uses it to
        /// tell whether the end box is still mirroring the start box.
        /// </summary>
        private string lastStartFloorText;

        public LayerEditorForm()
        {
            InitializeComponent();
            // Loading waits for Shown, so the controls exist before the item is written into them.
            Shown += OnEditorOpened;
        }

        /// <summary>
        /// Chains to this(), so InitializeComponent and the Shown hookup run first; the item is
        /// only stored here and is read later, in OnEditorOpened.
        /// </summary>
        public LayerEditorForm(RalvoDor.标准.MJdat item) : this()
        {
            editData = item;
        }

        #region 事件
        /// <summary>
        /// The order matters: LoadData first, then one RefreshPreview, then the preview
        /// subscriptions. This way the many assignments in LoadData do not each trigger a refresh.
        /// Handlers wired in InitializeComponent (floor visibility, UpdateRatioInput, start-to-end
        /// mirroring) do still fire during LoadData.
        /// </summary>
        private void OnEditorOpened(object sender, System.EventArgs e)
        {
            if (editData != null) LoadData(editData);
            RefreshPreview();
            defaultFloorRadio.CheckedChanged += new System.EventHandler(Preview_DefaultFloorChanged);
            floorRangeRadio.CheckedChanged += new System.EventHandler(Preview_FloorRangeChanged);
            startFloorComboBox.TextChanged += new System.EventHandler(Preview_StartFloorChanged);
            endFloorComboBox.TextChanged += new System.EventHandler(Preview_EndFloorChanged);
            fullRatioRadio.CheckedChanged += new System.EventHandler(Preview_FullRatioChanged);
            halfRatioRadio.CheckedChanged += new System.EventHandler(Preview_HalfRatioChanged);
            zeroRatioRadio.CheckedChanged += new System.EventHandler(Preview_ZeroRatioChanged);
            hollowRadio.CheckedChanged += new System.EventHandler(Preview_HollowChanged);
            customRatioRadio.CheckedChanged += new System.EventHandler(Preview_CustomRatioChanged);
            fixedValueRadio.CheckedChanged += new System.EventHandler(Preview_FixedValueChanged);
            ratioComboBox.TextChanged += new System.EventHandler(Preview_RatioChanged);
            topLayerCheckBox.CheckedChanged += new System.EventHandler(Preview_TopLayerChanged);
            nameTextBox.TextChanged += new EventHandler(Preview_NameChanged);
            totalAreaTextBox.TextChanged += new EventHandler(Preview_TotalAreaChanged);
            floorHeightTextBox.TextChanged += new System.EventHandler(Preview_FloorHeightChanged);
            markComboBox.TextChanged += new System.EventHandler(Preview_MarkChanged);
        }

        /// <summary>
        /// Validates without tips, so bad input only turns the offending field red. It then shows
        /// the code and text of whatever Result currently holds.
        /// </summary>
        private void RefreshPreview()
        {
            CheckInput(false);
            previewCodeLabel.Text = Result.code;
            previewTextLabel.Text = Result.GetText();
        }
        /// <summary>
        /// 验证内容
        /// </summary>
        /// <returns></returns>
        bool CheckInput(bool showTips = true)
        {
            // Each later radio check overwrites option, so the last checked radio in this order
            // decides the text. Custom and fixed-value modes insert ratioComboBox.Text into a
            // format string (tokens 6924 and 69746).
            string option = "";
            if (fullRatioRadio.Checked) option = Strings.GetStringByToken(6896);
            if (halfRatioRadio.Checked) option = Strings.GetStringByToken(6912);
            if (zeroRatioRadio.Checked) option = Strings.GetStringByToken(6918);
            if (hollowRadio.Checked) option = Strings.GetStringByToken(28110);
            if (customRatioRadio.Checked)
            {
                option = string.Format(Strings.GetStringByToken(6924), ratioComboBox.Text);
            }
            if (fixedValueRadio.Checked)
            {
                option = string.Format(Strings.GetStringByToken(69746), ratioComboBox.Text);
            }

            // A floor range is built only when the default-floor radio is unchecked; otherwise the
            // range stays empty.
            string floorRange = "";
            if (!defaultFloorRadio.Checked)
            {
                string start = "";
                string separator = Strings.GetStringByToken(17544);
                string end = "";
                // The first item of each floor combo (tokens 69760 and 69768) is replaced by the
                // token-3680 string before parsing.
                if (startFloorComboBox.Text == Strings.GetStringByToken(69760))
                {
                    start = Strings.GetStringByToken(3680);
                }
                else
                {
                    start = startFloorComboBox.Text;
                }
                if (endFloorComboBox.Text == Strings.GetStringByToken(69768))
                {
                    end = Strings.GetStringByToken(3680);
                }
                else
                {
                    end = endFloorComboBox.Text;
                }
                // The token-24892 string is swapped for the token-17544 string so int.TryParse can
                // read the value; the swap is reversed after parsing.
                start = start.Replace(Strings.GetStringByToken(24892), Strings.GetStringByToken(17544));
                end = end.Replace(Strings.GetStringByToken(24892), Strings.GetStringByToken(17544));

                int startValue = 0;
                // A bad start value returns false at once, so the end box is neither checked nor
                // recoloured in that pass.
                if (!int.TryParse(start, out startValue))
                {
                    startFloorComboBox.ForeColor = Color.Red;
                    if (showTips)
                    {
                        CoreSYS.Steep.SteepShowhd(startFloorComboBox, Strings.GetStringByToken(69776));
                    }
                    return false;
                }
                startFloorComboBox.ForeColor = Color.Black;

                int endValue = 0;
                if (!int.TryParse(end, out endValue))
                {
                    endFloorComboBox.ForeColor = Color.Red;
                    if (showTips)
                    {
                        CoreSYS.Steep.SteepShowhd(endFloorComboBox, Strings.GetStringByToken(69776));
                    }
                    return false;
                }
                endFloorComboBox.ForeColor = Color.Black;

                // A value equal to the token-3680 string becomes empty. With start "2" and end
                // "5", the range is "2", the token-17544 separator, then "5". With both set to
                // "3", the range is just "3".
                if (start == Strings.GetStringByToken(3680))
                    start = "";
                if (end == Strings.GetStringByToken(3680))
                    end = "";
                start = start.Replace(Strings.GetStringByToken(17544), Strings.GetStringByToken(24892));
                end = end.Replace(Strings.GetStringByToken(17544), Strings.GetStringByToken(24892));
                floorRange = string.Concat(start, separator, end);
                if (start == end)
                    floorRange = start;
                if (start == Strings.GetStringByToken(3680) && end == Strings.GetStringByToken(3680))
                {
                    floorRange = "";
                }
            }

            string str = option + floorRange;
            // The top-layer suffix (token 25254) is added unless the option text equals the hollow
            // text (token 28110). The comparison is by value.
            if (topLayerCheckBox.Checked && option != Strings.GetStringByToken(28110))
                str += Strings.GetStringByToken(25254);

            // Slots are positional: name, total area, floor height. A blank or zero value still
            // adds "", so the later slots keep their positions.
            List<string> cons = new List<string>();
            cons.Add(nameTextBox.Text.Trim());
            // Total area: unparsable or negative input turns the box red and returns false. Zero
            // stores "" and a positive value stores the trimmed text. double.TryParse uses the
            // current culture.
            if (totalAreaTextBox.Text.Trim() != "")
            {
                double outline = 0;
                if (!double.TryParse(totalAreaTextBox.Text, out outline))
                {
                    totalAreaTextBox.ForeColor = Color.Red;
                    if (showTips)
                    {
                        CoreSYS.Steep.SteepShowhd(totalAreaTextBox, Strings.GetStringByToken(69790));
                        return false;
                    }
                    return false;
                }
                if (outline < 0)
                {
                    totalAreaTextBox.ForeColor = Color.Red;
                    if (showTips)
                    {
                        CoreSYS.Steep.SteepShowhd(totalAreaTextBox, Strings.GetStringByToken(45628));
                        return false;
                    }
                    return false;
                }
                totalAreaTextBox.ForeColor = Color.Black;
                if (outline > 0)
                {
                    cons.Add(totalAreaTextBox.Text.Trim());
                }
                else
                {
                    cons.Add("");
                }
            }
            else
            {
                cons.Add("");
            }

            // Floor height follows the same rules as total area: parse failure or a negative value
            // rejects, zero gives an empty slot, and a positive value gives its trimmed text.
            if (floorHeightTextBox.Text.Trim() != "")
            {
                double value = 0;
                if (!double.TryParse(floorHeightTextBox.Text, out value))
                {
                    floorHeightTextBox.ForeColor = Color.Red;
                    if (showTips)
                    {
                        CoreSYS.Steep.SteepShowhd(floorHeightTextBox, Strings.GetStringByToken(69790));
                        return false;
                    }
                    return false;
                }
                if (value < 0)
                {
                    floorHeightTextBox.ForeColor = Color.Red;
                    if (showTips)
                    {
                        CoreSYS.Steep.SteepShowhd(floorHeightTextBox, Strings.GetStringByToken(45628));
                        return false;
                    }
                    return false;
                }
                floorHeightTextBox.ForeColor = Color.Black;
                if (value > 0)
                {
                    cons.Add(floorHeightTextBox.Text.Trim());
                }
                else
                {
                    cons.Add("");
                }
            }
            else
            {
                cons.Add("");
            }

            // Trailing empty slots are dropped. Name "A" with no area or height leaves just ["A"].
            // Name "" with height "3" keeps all three slots, the first two empty. If every slot is
            // empty, nothing is appended.
            while (cons.Count != 0 && cons[cons.Count - 1] == "")
            {
                cons.RemoveAt(cons.Count - 1);
            }
            if (cons.Count != 0)
            {
                // Joins the remaining slots through CoreSYS.ListHelper.ListToText, passing the
                // token-3448 string, which also precedes the joined text.
                string joined = CoreSYS.ListHelper.ListToText<string>(cons, Strings.GetStringByToken(3448), "", new int[0]);
                str = string.Concat(str, Strings.GetStringByToken(3448), joined);
            }
            // The mark is appended after the token-29766 string only when it is non-blank. The
            // untrimmed text is used.
            if (markComboBox.Text.Trim() != "")
            {
                str = string.Concat(str, Strings.GetStringByToken(29766), markComboBox.Text);
            }
            // Result is replaced only here, after every check has passed, with an MJdat built from
            // the assembled string.
            Result = new RalvoDor.标准.MJdat(str);
            return true;
        }
        /// <summary>
        /// 赋值数据
        /// 即将数据赋值到界面表现
        /// </summary>
        /// <param name="a"></param>
        private void LoadData(RalvoDor.标准.MJdat a)
        {
            // Writes the item's fields back onto the controls, in the same shape that CheckInput
            // reads them.
            topLayerCheckBox.Checked = a.是否顶面层;
            // Setting the start text raises StartFloorComboBox_TextChanged, which may copy it into
            // the end box. The next lines then overwrite the end box.
            startFloorComboBox.Text = a.StartFloor.ToString();
            if (startFloorComboBox.Text == Strings.GetStringByToken(3680))
            {
                startFloorComboBox.Text = Strings.GetStringByToken(69760);
            }
            endFloorComboBox.Text = a.EndFloor.ToString();
            if (endFloorComboBox.Text == Strings.GetStringByToken(3680))
            {
                endFloorComboBox.Text = Strings.GetStringByToken(69768);
            }
            // Both floors at 0 select the default radio; anything else selects the range radio.
            // Either choice fires DefaultFloorRadio_CheckedChanged, which shows or hides the floor
            // inputs.
            if (a.StartFloor == 0 && a.EndFloor == 0) defaultFloorRadio.Checked = true;
            else floorRangeRadio.Checked = true;
            // A ratio of 0 splits into hollow or zero by 是否镂空; 0.5 and 1 map to their preset
            // radios. Any other ratio picks fixed or custom by 是否固定值 and writes the ratio after
            // the radio, because UpdateRatioInput runs on the check. For example, Ratio 0.75 with
            // 是否固定值 false selects custom with text "0.75".
            if (a.Ratio == 0)
            {
                if (a.是否镂空) hollowRadio.Checked = true;
                else zeroRatioRadio.Checked = true;
            }
            else if (a.Ratio == 0.5) halfRatioRadio.Checked = true;
            else if (a.Ratio == 1) fullRatioRadio.Checked = true;
            else
            {
                if (a.是否固定值) fixedValueRadio.Checked = true;
                else customRatioRadio.Checked = true;
                ratioComboBox.Text = a.Ratio.ToString();
                ratioComboBox.Refresh();
            }
            // Height and total area are written only when positive, so zero or negative values
            // leave the boxes at their designer state.
            if (a.层高 > 0)
            {
                floorHeightTextBox.Text = a.层高.ToString();
            }
            nameTextBox.Text = a.name;
            if (a.TotalArea > 0)
            {
                totalAreaTextBox.Text = a.TotalArea.ToString();
            }
            if (a.标记.Trim() != "")
            {
                markComboBox.Text = a.标记;
            }
        }

        /// <summary>
        /// On failed validation the form stays open with a tip on the bad field, and IsConfirmed
        /// stays false.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            if (CheckInput(true))
            {
                IsConfirmed = true;
                Close();
            }
        }

        private void LayerEditorForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows or hides the start and end combos and both floor labels together. The designer
        /// creates them hidden, to match defaultFloorRadio starting checked.
        /// </summary>
        private void DefaultFloorRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (defaultFloorRadio.Checked)
            {
                startFloorComboBox.Visible = false;
                endFloorComboBox.Visible = false;
                floorToLabel.Visible = false;
                floorUnitLabel.Visible = false;
            }
            else
            {
                startFloorComboBox.Visible = true;
                endFloorComboBox.Visible = true;
                floorToLabel.Visible = true;
                floorUnitLabel.Visible = true;
            }
        }

        private void FloorRangeRadio_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The end box follows the start box while it is empty or still equals the previous start.
        /// Start "2" on an empty end gives end "2"; changing start to "5" moves end to "5". If the
        /// user typed end "8", a new start leaves it at "8".
        /// </summary>
        private void StartFloorComboBox_TextChanged(object sender, EventArgs e)
        {
            if (endFloorComboBox.Text.Trim() == "" || endFloorComboBox.Text == lastStartFloorText)
            {
                endFloorComboBox.Text = startFloorComboBox.Text;
            }
            lastStartFloorText = startFloorComboBox.Text;
        }

        /// <summary>
        /// Switching radios raises CheckedChanged on both the old and the new radio, so
        /// UpdateRatioInput runs twice. It reads the current Checked states, so both runs give the
        /// same result.
        /// </summary>
        private void FullRatioRadio_CheckedChanged(object sender, EventArgs e)
        {
            UpdateRatioInput();
        }

        private void HalfRatioRadio_CheckedChanged(object sender, EventArgs e)
        {
            UpdateRatioInput();
        }

        private void ZeroRatioRadio_CheckedChanged(object sender, EventArgs e)
        {
            UpdateRatioInput();
        }

        private void HollowRadio_CheckedChanged(object sender, EventArgs e)
        {
            UpdateRatioInput();
        }

        private void CustomRatioRadio_CheckedChanged(object sender, EventArgs e)
        {
            UpdateRatioInput();
        }

        private void FixedValueRadio_CheckedChanged(object sender, EventArgs e)
        {
            UpdateRatioInput();
        }

        /// <summary>
        /// Disabling first means the ratio panel stays disabled unless custom or fixed mode is
        /// checked. Preset modes write a fixed ratio text (tokens 3556, 6902, and 3680 for both
        /// zero and hollow). Once the preview handlers are attached, that text change also
        /// refreshes the preview.
        /// </summary>
        private void UpdateRatioInput()
        {
            ratioPanel.Enabled = false;
            if (fullRatioRadio.Checked)
            {
                ratioComboBox.Text = Strings.GetStringByToken(3556);
            }
            if (halfRatioRadio.Checked)
            {
                ratioComboBox.Text = Strings.GetStringByToken(6902);
            }
            if (zeroRatioRadio.Checked)
            {
                ratioComboBox.Text = Strings.GetStringByToken(3680);
            }
            if (hollowRadio.Checked)
            {
                ratioComboBox.Text = Strings.GetStringByToken(3680);
            }
            if (customRatioRadio.Checked)
            {
                // The custom and fixed modes share ratioComboBox and differ only in the label text
                // and the format CheckInput uses.
                ratioLabel.Text = Strings.GetStringByToken(69804);
                ratioPanel.Enabled = true;
                ratioComboBox.Focus();
            }
            if (fixedValueRadio.Checked)
            {
                ratioLabel.Text = Strings.GetStringByToken(69818);
                ratioPanel.Enabled = true;
                ratioComboBox.Focus();
            }
        }

        /// <summary>
        /// All sixteen Preview_ handlers are attached in OnEditorOpened, and each only calls
        /// RefreshPreview, so any edit rebuilds Result and the preview labels.
        /// </summary>
        private void Preview_DefaultFloorChanged(object sender, EventArgs e)
        {
            RefreshPreview();
        }

        private void Preview_FloorRangeChanged(object sender, EventArgs e)
        {
            RefreshPreview();
        }

        private void Preview_StartFloorChanged(object sender, EventArgs e)
        {
            RefreshPreview();
        }

        private void Preview_EndFloorChanged(object sender, EventArgs e)
        {
            RefreshPreview();
        }

        private void Preview_FullRatioChanged(object sender, EventArgs e)
        {
            RefreshPreview();
        }

        private void Preview_HalfRatioChanged(object sender, EventArgs e)
        {
            RefreshPreview();
        }

        private void Preview_ZeroRatioChanged(object sender, EventArgs e)
        {
            RefreshPreview();
        }

        private void Preview_HollowChanged(object sender, EventArgs e)
        {
            RefreshPreview();
        }

        private void Preview_CustomRatioChanged(object sender, EventArgs e)
        {
            RefreshPreview();
        }

        private void Preview_FixedValueChanged(object sender, EventArgs e)
        {
            RefreshPreview();
        }

        private void Preview_RatioChanged(object sender, EventArgs e)
        {
            RefreshPreview();
        }

        private void Preview_TopLayerChanged(object sender, EventArgs e)
        {
            RefreshPreview();
        }

        private void Preview_NameChanged(object sender, EventArgs e)
        {
            RefreshPreview();
        }

        private void Preview_TotalAreaChanged(object sender, EventArgs e)
        {
            RefreshPreview();
        }

        private void Preview_FloorHeightChanged(object sender, EventArgs e)
        {
            RefreshPreview();
        }

        private void Preview_MarkChanged(object sender, EventArgs e)
        {
            RefreshPreview();
        }
        #endregion

        #region  设计器支持类

        /// <summary>
        /// Disposes the components container when disposing and it is set, then lets the base form
        /// release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 设计器方法
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.topLayerPanel = new CoreUI.SkyPanel();
            this.topLayerHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            this.topLayerCheckBox = new System.Windows.Forms.CheckBox();
            this.floorHeightPanel = new CoreUI.SkyPanel();
            this.floorHeightHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            this.floorHeightTextBox = new System.Windows.Forms.TextBox();
            this.floorHeightLabel = new System.Windows.Forms.Label();
            this.floorPanel = new CoreUI.SkyPanel();
            this.floorHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            this.defaultFloorRadio = new System.Windows.Forms.RadioButton();
            this.floorRangeRadio = new System.Windows.Forms.RadioButton();
            this.endFloorComboBox = new System.Windows.Forms.ComboBox();
            this.floorToLabel = new System.Windows.Forms.Label();
            this.floorUnitLabel = new System.Windows.Forms.Label();
            this.startFloorComboBox = new System.Windows.Forms.ComboBox();
            this.ratioPanel = new CoreUI.SkyPanel();
            this.ratioComboBox = new System.Windows.Forms.ComboBox();
            this.ratioLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.totalAreaTextBox = new System.Windows.Forms.TextBox();
            this.namePanel = new CoreUI.SkyPanel();
            this.nameHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            this.totalAreaPanel = new CoreUI.SkyPanel();
            this.totalAreaHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            this.totalAreaLabel = new System.Windows.Forms.Label();
            this.previewPanel = new CoreUI.SkyPanel();
            this.previewTextLabel = new System.Windows.Forms.Label();
            this.previewCodeLabel = new System.Windows.Forms.Label();
            this.modePanel = new CoreUI.SkyPanel();
            this.modeHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            this.fixedValueRadio = new System.Windows.Forms.RadioButton();
            this.customRatioRadio = new System.Windows.Forms.RadioButton();
            this.hollowRadio = new System.Windows.Forms.RadioButton();
            this.zeroRatioRadio = new System.Windows.Forms.RadioButton();
            this.halfRatioRadio = new System.Windows.Forms.RadioButton();
            this.fullRatioRadio = new System.Windows.Forms.RadioButton();
            this.markPanel = new CoreUI.SkyPanel();
            this.markComboBox = new System.Windows.Forms.ComboBox();
            this.markHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            this.markLabel = new System.Windows.Forms.Label();
            this.topLayerPanel.SuspendLayout();
            this.floorHeightPanel.SuspendLayout();
            this.floorPanel.SuspendLayout();
            this.ratioPanel.SuspendLayout();
            this.namePanel.SuspendLayout();
            this.totalAreaPanel.SuspendLayout();
            this.previewPanel.SuspendLayout();
            this.modePanel.SuspendLayout();
            this.markPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // topLayerPanel
            // 
            this.topLayerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.topLayerPanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.topLayerPanel.Controls.Add(this.topLayerHelpButton);
            this.topLayerPanel.Controls.Add(this.topLayerCheckBox);
            this.topLayerPanel.Location = new System.Drawing.Point(338, 250);
            this.topLayerPanel.Name = Strings.GetStringByToken(10894);
            this.topLayerPanel.Size = new System.Drawing.Size(104, 36);
            this.topLayerPanel.TabIndex = 19;
            // 
            // topLayerHelpButton
            // 
            this.topLayerHelpButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.topLayerHelpButton.HelpCon = this.topLayerCheckBox;
            this.topLayerHelpButton.HelpText = Strings.GetStringByToken(69832);
            this.topLayerHelpButton.Location = new System.Drawing.Point(70, 6);
            this.topLayerHelpButton.Name = Strings.GetStringByToken(7878);
            this.topLayerHelpButton.Size = new System.Drawing.Size(24, 24);
            this.topLayerHelpButton.TabIndex = 3;
            this.topLayerHelpButton.Text = Strings.GetStringByToken(7878);
            // 
            // topLayerCheckBox
            // 
            this.topLayerCheckBox.AutoSize = true;
            this.topLayerCheckBox.ForeColor = System.Drawing.Color.Black;
            this.topLayerCheckBox.Location = new System.Drawing.Point(13, 11);
            this.topLayerCheckBox.Name = Strings.GetStringByToken(1414);
            this.topLayerCheckBox.Size = new System.Drawing.Size(60, 16);
            this.topLayerCheckBox.TabIndex = 0;
            this.topLayerCheckBox.Text = Strings.GetStringByToken(25254);
            this.topLayerCheckBox.UseVisualStyleBackColor = true;
            // 
            // floorHeightPanel
            // 
            this.floorHeightPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.floorHeightPanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.floorHeightPanel.Controls.Add(this.floorHeightHelpButton);
            this.floorHeightPanel.Controls.Add(this.floorHeightTextBox);
            this.floorHeightPanel.Controls.Add(this.floorHeightLabel);
            this.floorHeightPanel.Location = new System.Drawing.Point(22, 359);
            this.floorHeightPanel.Name = Strings.GetStringByToken(11152);
            this.floorHeightPanel.Size = new System.Drawing.Size(420, 38);
            this.floorHeightPanel.TabIndex = 20;
            // 
            // floorHeightHelpButton
            // 
            this.floorHeightHelpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.floorHeightHelpButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.floorHeightHelpButton.HelpCon = this.floorHeightTextBox;
            this.floorHeightHelpButton.HelpText = Strings.GetStringByToken(70136);
            this.floorHeightHelpButton.Location = new System.Drawing.Point(387, 8);
            this.floorHeightHelpButton.Name = Strings.GetStringByToken(7826);
            this.floorHeightHelpButton.Size = new System.Drawing.Size(24, 24);
            this.floorHeightHelpButton.TabIndex = 11;
            this.floorHeightHelpButton.Text = Strings.GetStringByToken(7826);
            // 
            // floorHeightTextBox
            // 
            this.floorHeightTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.floorHeightTextBox.Location = new System.Drawing.Point(164, 9);
            this.floorHeightTextBox.Name = Strings.GetStringByToken(4232);
            this.floorHeightTextBox.Size = new System.Drawing.Size(217, 21);
            this.floorHeightTextBox.TabIndex = 10;
            // 
            // floorHeightLabel
            // 
            this.floorHeightLabel.AutoSize = true;
            this.floorHeightLabel.Location = new System.Drawing.Point(83, 14);
            this.floorHeightLabel.Name = Strings.GetStringByToken(7080);
            this.floorHeightLabel.Size = new System.Drawing.Size(77, 12);
            this.floorHeightLabel.TabIndex = 8;
            this.floorHeightLabel.Text = Strings.GetStringByToken(70164);
            // 
            // floorPanel
            // 
            this.floorPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.floorPanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.floorPanel.Controls.Add(this.floorHelpButton);
            this.floorPanel.Controls.Add(this.defaultFloorRadio);
            this.floorPanel.Controls.Add(this.floorRangeRadio);
            this.floorPanel.Controls.Add(this.endFloorComboBox);
            this.floorPanel.Controls.Add(this.floorToLabel);
            this.floorPanel.Controls.Add(this.floorUnitLabel);
            this.floorPanel.Controls.Add(this.startFloorComboBox);
            this.floorPanel.Location = new System.Drawing.Point(22, 151);
            this.floorPanel.Name = Strings.GetStringByToken(11286);
            this.floorPanel.Size = new System.Drawing.Size(420, 63);
            this.floorPanel.TabIndex = 10;
            // 
            // floorHelpButton
            // 
            this.floorHelpButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.floorHelpButton.HelpCon = null;
            this.floorHelpButton.HelpText = Strings.GetStringByToken(70182);
            this.floorHelpButton.Location = new System.Drawing.Point(149, 4);
            this.floorHelpButton.Name = Strings.GetStringByToken(7526);
            this.floorHelpButton.Size = new System.Drawing.Size(24, 24);
            this.floorHelpButton.TabIndex = 23;
            this.floorHelpButton.Text = Strings.GetStringByToken(7526);
            // 
            // defaultFloorRadio
            // 
            this.defaultFloorRadio.AutoSize = true;
            this.defaultFloorRadio.Checked = true;
            this.defaultFloorRadio.Location = new System.Drawing.Point(12, 9);
            this.defaultFloorRadio.Name = Strings.GetStringByToken(10376);
            this.defaultFloorRadio.Size = new System.Drawing.Size(131, 16);
            this.defaultFloorRadio.TabIndex = 8;
            this.defaultFloorRadio.TabStop = true;
            this.defaultFloorRadio.Text = Strings.GetStringByToken(70366);
            this.defaultFloorRadio.UseVisualStyleBackColor = true;
            this.defaultFloorRadio.CheckedChanged += new System.EventHandler(this.DefaultFloorRadio_CheckedChanged);
            // 
            // floorRangeRadio
            // 
            this.floorRangeRadio.AutoSize = true;
            this.floorRangeRadio.Location = new System.Drawing.Point(12, 36);
            this.floorRangeRadio.Name = Strings.GetStringByToken(51172);
            this.floorRangeRadio.Size = new System.Drawing.Size(95, 16);
            this.floorRangeRadio.TabIndex = 9;
            this.floorRangeRadio.Text = Strings.GetStringByToken(70388);
            this.floorRangeRadio.UseVisualStyleBackColor = true;
            this.floorRangeRadio.CheckedChanged += new System.EventHandler(this.FloorRangeRadio_CheckedChanged);
            // 
            // endFloorComboBox
            // 
            this.endFloorComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.endFloorComboBox.FormattingEnabled = true;
            this.endFloorComboBox.Items.AddRange(new object[] {
            Strings.GetStringByToken(69768),
            Strings.GetStringByToken(3556),
            Strings.GetStringByToken(3550),
            Strings.GetStringByToken(27190),
            Strings.GetStringByToken(70404),
            Strings.GetStringByToken(70412),
            Strings.GetStringByToken(70420)});
            this.endFloorComboBox.Location = new System.Drawing.Point(237, 34);
            this.endFloorComboBox.Name = Strings.GetStringByToken(42044);
            this.endFloorComboBox.Size = new System.Drawing.Size(143, 20);
            this.endFloorComboBox.TabIndex = 5;
            this.endFloorComboBox.Visible = false;
            // 
            // floorToLabel
            // 
            this.floorToLabel.AutoSize = true;
            this.floorToLabel.Location = new System.Drawing.Point(200, 38);
            this.floorToLabel.Name = Strings.GetStringByToken(5902);
            this.floorToLabel.Size = new System.Drawing.Size(29, 12);
            this.floorToLabel.TabIndex = 5;
            this.floorToLabel.Text = Strings.GetStringByToken(70428);
            this.floorToLabel.Visible = false;
            // 
            // floorUnitLabel
            // 
            this.floorUnitLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.floorUnitLabel.AutoSize = true;
            this.floorUnitLabel.Location = new System.Drawing.Point(389, 38);
            this.floorUnitLabel.Name = Strings.GetStringByToken(6702);
            this.floorUnitLabel.Size = new System.Drawing.Size(17, 12);
            this.floorUnitLabel.TabIndex = 7;
            this.floorUnitLabel.Text = Strings.GetStringByToken(26296);
            this.floorUnitLabel.Visible = false;
            // 
            // startFloorComboBox
            // 
            this.startFloorComboBox.FormattingEnabled = true;
            this.startFloorComboBox.Items.AddRange(new object[] {
            Strings.GetStringByToken(69760),
            Strings.GetStringByToken(3556),
            Strings.GetStringByToken(3550),
            Strings.GetStringByToken(27190),
            Strings.GetStringByToken(70404),
            Strings.GetStringByToken(70412),
            Strings.GetStringByToken(70420)});
            this.startFloorComboBox.Location = new System.Drawing.Point(112, 34);
            this.startFloorComboBox.Name = Strings.GetStringByToken(42130);
            this.startFloorComboBox.Size = new System.Drawing.Size(81, 20);
            this.startFloorComboBox.TabIndex = 4;
            this.startFloorComboBox.Visible = false;
            this.startFloorComboBox.TextChanged += new System.EventHandler(this.StartFloorComboBox_TextChanged);
            // 
            // ratioPanel
            // 
            this.ratioPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ratioPanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.ratioPanel.Controls.Add(this.ratioComboBox);
            this.ratioPanel.Controls.Add(this.ratioLabel);
            this.ratioPanel.Location = new System.Drawing.Point(22, 250);
            this.ratioPanel.Name = Strings.GetStringByToken(8490);
            this.ratioPanel.Size = new System.Drawing.Size(317, 36);
            this.ratioPanel.TabIndex = 10;
            // 
            // ratioComboBox
            // 
            this.ratioComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ratioComboBox.FormattingEnabled = true;
            this.ratioComboBox.Items.AddRange(new object[] {
            Strings.GetStringByToken(3556),
            Strings.GetStringByToken(70436),
            Strings.GetStringByToken(70446),
            Strings.GetStringByToken(70456),
            Strings.GetStringByToken(70466),
            Strings.GetStringByToken(6902),
            Strings.GetStringByToken(70476),
            Strings.GetStringByToken(70486),
            Strings.GetStringByToken(70496),
            Strings.GetStringByToken(70506)});
            this.ratioComboBox.Location = new System.Drawing.Point(76, 9);
            this.ratioComboBox.Name = Strings.GetStringByToken(5842);
            this.ratioComboBox.Size = new System.Drawing.Size(225, 20);
            this.ratioComboBox.TabIndex = 5;
            this.ratioComboBox.Text = Strings.GetStringByToken(3556);
            // 
            // ratioLabel
            // 
            this.ratioLabel.AutoSize = true;
            this.ratioLabel.Location = new System.Drawing.Point(14, 12);
            this.ratioLabel.Name = Strings.GetStringByToken(5864);
            this.ratioLabel.Size = new System.Drawing.Size(59, 12);
            this.ratioLabel.TabIndex = 5;
            this.ratioLabel.Text = Strings.GetStringByToken(69804);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(374, 445);
            this.okButton.Name = Strings.GetStringByToken(1462);
            this.okButton.Size = new System.Drawing.Size(70, 34);
            this.okButton.TabIndex = 3;
            this.okButton.Text = Strings.GetStringByToken(69738);
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // nameTextBox
            // 
            this.nameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nameTextBox.Location = new System.Drawing.Point(164, 9);
            this.nameTextBox.Name = Strings.GetStringByToken(5812);
            this.nameTextBox.Size = new System.Drawing.Size(217, 21);
            this.nameTextBox.TabIndex = 1;
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(11, 13);
            this.nameLabel.Name = Strings.GetStringByToken(4070);
            this.nameLabel.Size = new System.Drawing.Size(149, 12);
            this.nameLabel.TabIndex = 0;
            this.nameLabel.Text = Strings.GetStringByToken(70516);
            // 
            // totalAreaTextBox
            // 
            this.totalAreaTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.totalAreaTextBox.Location = new System.Drawing.Point(164, 8);
            this.totalAreaTextBox.Name = Strings.GetStringByToken(6682);
            this.totalAreaTextBox.Size = new System.Drawing.Size(217, 21);
            this.totalAreaTextBox.TabIndex = 1;
            // 
            // namePanel
            // 
            this.namePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.namePanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.namePanel.Controls.Add(this.nameHelpButton);
            this.namePanel.Controls.Add(this.nameTextBox);
            this.namePanel.Controls.Add(this.nameLabel);
            this.namePanel.Location = new System.Drawing.Point(22, 285);
            this.namePanel.Name = Strings.GetStringByToken(4210);
            this.namePanel.Size = new System.Drawing.Size(420, 38);
            this.namePanel.TabIndex = 6;
            // 
            // nameHelpButton
            // 
            this.nameHelpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nameHelpButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.nameHelpButton.HelpCon = this.nameTextBox;
            this.nameHelpButton.HelpText = Strings.GetStringByToken(70546);
            this.nameHelpButton.Location = new System.Drawing.Point(387, 9);
            this.nameHelpButton.Name = Strings.GetStringByToken(8444);
            this.nameHelpButton.Size = new System.Drawing.Size(24, 24);
            this.nameHelpButton.TabIndex = 0;
            this.nameHelpButton.Text = Strings.GetStringByToken(8444);
            // 
            // totalAreaPanel
            // 
            this.totalAreaPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.totalAreaPanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.totalAreaPanel.Controls.Add(this.totalAreaTextBox);
            this.totalAreaPanel.Controls.Add(this.totalAreaHelpButton);
            this.totalAreaPanel.Controls.Add(this.totalAreaLabel);
            this.totalAreaPanel.Location = new System.Drawing.Point(22, 322);
            this.totalAreaPanel.Name = Strings.GetStringByToken(778);
            this.totalAreaPanel.Size = new System.Drawing.Size(420, 38);
            this.totalAreaPanel.TabIndex = 7;
            // 
            // totalAreaHelpButton
            // 
            this.totalAreaHelpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.totalAreaHelpButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.totalAreaHelpButton.HelpCon = this.totalAreaTextBox;
            this.totalAreaHelpButton.HelpText = Strings.GetStringByToken(70630);
            this.totalAreaHelpButton.Location = new System.Drawing.Point(387, 5);
            this.totalAreaHelpButton.Name = Strings.GetStringByToken(8214);
            this.totalAreaHelpButton.Size = new System.Drawing.Size(24, 24);
            this.totalAreaHelpButton.TabIndex = 2;
            this.totalAreaHelpButton.Text = Strings.GetStringByToken(8214);
            // 
            // totalAreaLabel
            // 
            this.totalAreaLabel.AutoSize = true;
            this.totalAreaLabel.Location = new System.Drawing.Point(11, 13);
            this.totalAreaLabel.Name = Strings.GetStringByToken(4176);
            this.totalAreaLabel.Size = new System.Drawing.Size(149, 12);
            this.totalAreaLabel.TabIndex = 0;
            this.totalAreaLabel.Text = Strings.GetStringByToken(70676);
            // 
            // previewPanel
            // 
            this.previewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.previewPanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.previewPanel.Controls.Add(this.previewTextLabel);
            this.previewPanel.Controls.Add(this.previewCodeLabel);
            this.previewPanel.Location = new System.Drawing.Point(22, 79);
            this.previewPanel.Name = Strings.GetStringByToken(50756);
            this.previewPanel.Size = new System.Drawing.Size(420, 73);
            this.previewPanel.TabIndex = 21;
            // 
            // previewTextLabel
            // 
            this.previewTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.previewTextLabel.Font = new System.Drawing.Font(Strings.GetStringByToken(1556), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.previewTextLabel.ForeColor = System.Drawing.Color.Green;
            this.previewTextLabel.Location = new System.Drawing.Point(8, 41);
            this.previewTextLabel.Name = Strings.GetStringByToken(4288);
            this.previewTextLabel.Size = new System.Drawing.Size(402, 30);
            this.previewTextLabel.TabIndex = 2;
            this.previewTextLabel.Text = Strings.GetStringByToken(70706);
            this.previewTextLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // previewCodeLabel
            // 
            this.previewCodeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.previewCodeLabel.Font = new System.Drawing.Font(Strings.GetStringByToken(1556), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.previewCodeLabel.ForeColor = System.Drawing.Color.Red;
            this.previewCodeLabel.Location = new System.Drawing.Point(8, 15);
            this.previewCodeLabel.Name = Strings.GetStringByToken(4252);
            this.previewCodeLabel.Size = new System.Drawing.Size(402, 20);
            this.previewCodeLabel.TabIndex = 1;
            this.previewCodeLabel.Text = Strings.GetStringByToken(6896);
            this.previewCodeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // modePanel
            // 
            this.modePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.modePanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.modePanel.Controls.Add(this.modeHelpButton);
            this.modePanel.Controls.Add(this.fixedValueRadio);
            this.modePanel.Controls.Add(this.customRatioRadio);
            this.modePanel.Controls.Add(this.hollowRadio);
            this.modePanel.Controls.Add(this.zeroRatioRadio);
            this.modePanel.Controls.Add(this.halfRatioRadio);
            this.modePanel.Controls.Add(this.fullRatioRadio);
            this.modePanel.Location = new System.Drawing.Point(22, 213);
            this.modePanel.Name = Strings.GetStringByToken(50526);
            this.modePanel.Size = new System.Drawing.Size(420, 38);
            this.modePanel.TabIndex = 22;
            // 
            // modeHelpButton
            // 
            this.modeHelpButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.modeHelpButton.HelpCon = null;
            this.modeHelpButton.HelpText = Strings.GetStringByToken(70718);
            this.modeHelpButton.Location = new System.Drawing.Point(387, 7);
            this.modeHelpButton.Name = Strings.GetStringByToken(7702);
            this.modeHelpButton.Size = new System.Drawing.Size(24, 24);
            this.modeHelpButton.TabIndex = 15;
            this.modeHelpButton.Text = Strings.GetStringByToken(7702);
            // 
            // fixedValueRadio
            // 
            this.fixedValueRadio.AutoSize = true;
            this.fixedValueRadio.Checked = true;
            this.fixedValueRadio.Location = new System.Drawing.Point(316, 10);
            this.fixedValueRadio.Name = Strings.GetStringByToken(70928);
            this.fixedValueRadio.Size = new System.Drawing.Size(71, 16);
            this.fixedValueRadio.TabIndex = 14;
            this.fixedValueRadio.TabStop = true;
            this.fixedValueRadio.Text = Strings.GetStringByToken(70956);
            this.fixedValueRadio.UseVisualStyleBackColor = true;
            this.fixedValueRadio.CheckedChanged += new System.EventHandler(this.FixedValueRadio_CheckedChanged);
            // 
            // customRatioRadio
            // 
            this.customRatioRadio.AutoSize = true;
            this.customRatioRadio.Checked = true;
            this.customRatioRadio.Location = new System.Drawing.Point(247, 10);
            this.customRatioRadio.Name = Strings.GetStringByToken(70968);
            this.customRatioRadio.Size = new System.Drawing.Size(59, 16);
            this.customRatioRadio.TabIndex = 13;
            this.customRatioRadio.TabStop = true;
            this.customRatioRadio.Text = Strings.GetStringByToken(70996);
            this.customRatioRadio.UseVisualStyleBackColor = true;
            this.customRatioRadio.CheckedChanged += new System.EventHandler(this.CustomRatioRadio_CheckedChanged);
            // 
            // hollowRadio
            // 
            this.hollowRadio.AutoSize = true;
            this.hollowRadio.Checked = true;
            this.hollowRadio.Location = new System.Drawing.Point(194, 10);
            this.hollowRadio.Name = Strings.GetStringByToken(71006);
            this.hollowRadio.Size = new System.Drawing.Size(47, 16);
            this.hollowRadio.TabIndex = 12;
            this.hollowRadio.TabStop = true;
            this.hollowRadio.Text = Strings.GetStringByToken(71034);
            this.hollowRadio.UseVisualStyleBackColor = true;
            this.hollowRadio.CheckedChanged += new System.EventHandler(this.HollowRadio_CheckedChanged);
            // 
            // zeroRatioRadio
            // 
            this.zeroRatioRadio.AutoSize = true;
            this.zeroRatioRadio.Checked = true;
            this.zeroRatioRadio.Location = new System.Drawing.Point(133, 10);
            this.zeroRatioRadio.Name = Strings.GetStringByToken(71042);
            this.zeroRatioRadio.Size = new System.Drawing.Size(47, 16);
            this.zeroRatioRadio.TabIndex = 11;
            this.zeroRatioRadio.TabStop = true;
            this.zeroRatioRadio.Text = Strings.GetStringByToken(71070);
            this.zeroRatioRadio.UseVisualStyleBackColor = true;
            this.zeroRatioRadio.CheckedChanged += new System.EventHandler(this.ZeroRatioRadio_CheckedChanged);
            // 
            // halfRatioRadio
            // 
            this.halfRatioRadio.AutoSize = true;
            this.halfRatioRadio.Checked = true;
            this.halfRatioRadio.Location = new System.Drawing.Point(70, 10);
            this.halfRatioRadio.Name = Strings.GetStringByToken(71078);
            this.halfRatioRadio.Size = new System.Drawing.Size(47, 16);
            this.halfRatioRadio.TabIndex = 10;
            this.halfRatioRadio.TabStop = true;
            this.halfRatioRadio.Text = Strings.GetStringByToken(71106);
            this.halfRatioRadio.UseVisualStyleBackColor = true;
            this.halfRatioRadio.CheckedChanged += new System.EventHandler(this.HalfRatioRadio_CheckedChanged);
            // 
            // fullRatioRadio
            // 
            this.fullRatioRadio.AutoSize = true;
            this.fullRatioRadio.Checked = true;
            this.fullRatioRadio.Location = new System.Drawing.Point(11, 10);
            this.fullRatioRadio.Name = Strings.GetStringByToken(10464);
            this.fullRatioRadio.Size = new System.Drawing.Size(47, 16);
            this.fullRatioRadio.TabIndex = 9;
            this.fullRatioRadio.TabStop = true;
            this.fullRatioRadio.Text = Strings.GetStringByToken(71114);
            this.fullRatioRadio.UseVisualStyleBackColor = true;
            this.fullRatioRadio.CheckedChanged += new System.EventHandler(this.FullRatioRadio_CheckedChanged);
            // 
            // markPanel
            // 
            this.markPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.markPanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.markPanel.Controls.Add(this.markComboBox);
            this.markPanel.Controls.Add(this.markHelpButton);
            this.markPanel.Controls.Add(this.markLabel);
            this.markPanel.Location = new System.Drawing.Point(22, 396);
            this.markPanel.Name = Strings.GetStringByToken(11468);
            this.markPanel.Size = new System.Drawing.Size(420, 38);
            this.markPanel.TabIndex = 23;
            // 
            // markComboBox
            // 
            this.markComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.markComboBox.FormattingEnabled = true;
            this.markComboBox.Items.AddRange(new object[] {
            Strings.GetStringByToken(25830)});
            this.markComboBox.Location = new System.Drawing.Point(166, 10);
            this.markComboBox.Name = Strings.GetStringByToken(7044);
            this.markComboBox.Size = new System.Drawing.Size(214, 20);
            this.markComboBox.TabIndex = 24;
            // 
            // markHelpButton
            // 
            this.markHelpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.markHelpButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.markHelpButton.HelpCon = this.markComboBox;
            this.markHelpButton.HelpText = Strings.GetStringByToken(71122);
            this.markHelpButton.Location = new System.Drawing.Point(387, 8);
            this.markHelpButton.Name = Strings.GetStringByToken(7344);
            this.markHelpButton.Size = new System.Drawing.Size(24, 24);
            this.markHelpButton.TabIndex = 11;
            this.markHelpButton.Text = Strings.GetStringByToken(7344);
            // 
            // markLabel
            // 
            this.markLabel.AutoSize = true;
            this.markLabel.Location = new System.Drawing.Point(83, 14);
            this.markLabel.Name = Strings.GetStringByToken(4126);
            this.markLabel.Size = new System.Drawing.Size(77, 12);
            this.markLabel.TabIndex = 8;
            this.markLabel.Text = Strings.GetStringByToken(71284);
            // 
            // LayerEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(469, 495);
            this.Controls.Add(this.markPanel);
            this.Controls.Add(this.modePanel);
            this.Controls.Add(this.topLayerPanel);
            this.Controls.Add(this.previewPanel);
            this.Controls.Add(this.namePanel);
            this.Controls.Add(this.totalAreaPanel);
            this.Controls.Add(this.floorHeightPanel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.floorPanel);
            this.Controls.Add(this.ratioPanel);
            this.Name = Strings.GetStringByToken(71302);
            this.Text = Strings.GetStringByToken(71324);
            this.Title = Strings.GetStringByToken(71324);
            this.Load += new System.EventHandler(this.LayerEditorForm_Load);
            this.Controls.SetChildIndex(this.ratioPanel, 0);
            this.Controls.SetChildIndex(this.floorPanel, 0);
            this.Controls.SetChildIndex(this.okButton, 0);
            this.Controls.SetChildIndex(this.floorHeightPanel, 0);
            this.Controls.SetChildIndex(this.totalAreaPanel, 0);
            this.Controls.SetChildIndex(this.namePanel, 0);
            this.Controls.SetChildIndex(this.previewPanel, 0);
            this.Controls.SetChildIndex(this.topLayerPanel, 0);
            this.Controls.SetChildIndex(this.modePanel, 0);
            this.Controls.SetChildIndex(this.markPanel, 0);
            this.topLayerPanel.ResumeLayout(false);
            this.topLayerPanel.PerformLayout();
            this.floorHeightPanel.ResumeLayout(false);
            this.floorHeightPanel.PerformLayout();
            this.floorPanel.ResumeLayout(false);
            this.floorPanel.PerformLayout();
            this.ratioPanel.ResumeLayout(false);
            this.ratioPanel.PerformLayout();
            this.namePanel.ResumeLayout(false);
            this.namePanel.PerformLayout();
            this.totalAreaPanel.ResumeLayout(false);
            this.totalAreaPanel.PerformLayout();
            this.previewPanel.ResumeLayout(false);
            this.modePanel.ResumeLayout(false);
            this.modePanel.PerformLayout();
            this.markPanel.ResumeLayout(false);
            this.markPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region 变量

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// These controls are created and laid out in InitializeComponent; CheckInput, LoadData and
        /// the handlers above read and write them directly.
        /// </summary>
        private System.Windows.Forms.ComboBox endFloorComboBox;
        private System.Windows.Forms.ComboBox startFloorComboBox;
        private System.Windows.Forms.Label floorToLabel;
        private System.Windows.Forms.Label floorUnitLabel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.TextBox totalAreaTextBox;
        private CoreUI.SkyPanel namePanel;
        private CoreUI.Cons.baseCon.HelpButtion nameHelpButton;
        private CoreUI.SkyPanel totalAreaPanel;
        private CoreUI.Cons.baseCon.HelpButtion totalAreaHelpButton;
        private System.Windows.Forms.Label totalAreaLabel;
        private System.Windows.Forms.ComboBox ratioComboBox;
        private System.Windows.Forms.Label ratioLabel;
        private CoreUI.SkyPanel ratioPanel;
        /// <summary>
        /// Both floor radios sit in floorPanel, so checking one unchecks the other, and only
        /// defaultFloorRadio's handler changes visibility.
        /// </summary>
        private System.Windows.Forms.RadioButton floorRangeRadio;
        private System.Windows.Forms.RadioButton defaultFloorRadio;
        private CoreUI.SkyPanel topLayerPanel;
        private CoreUI.Cons.baseCon.HelpButtion topLayerHelpButton;
        private System.Windows.Forms.CheckBox topLayerCheckBox;
        private CoreUI.SkyPanel floorPanel;
        private CoreUI.SkyPanel floorHeightPanel;
        private System.Windows.Forms.TextBox floorHeightTextBox;
        private System.Windows.Forms.Label floorHeightLabel;
        private CoreUI.Cons.baseCon.HelpButtion floorHeightHelpButton;
        private CoreUI.SkyPanel previewPanel;
        private System.Windows.Forms.Label previewTextLabel;
        private System.Windows.Forms.Label previewCodeLabel;
        private CoreUI.SkyPanel modePanel;
        /// <summary>
        /// The six mode radios share modePanel and so form one exclusive group. CheckInput,
        /// LoadData and UpdateRatioInput all branch on which one is checked.
        /// </summary>
        private System.Windows.Forms.RadioButton fixedValueRadio;
        private System.Windows.Forms.RadioButton customRatioRadio;
        private System.Windows.Forms.RadioButton hollowRadio;
        private System.Windows.Forms.RadioButton zeroRatioRadio;
        private System.Windows.Forms.RadioButton halfRatioRadio;
        private System.Windows.Forms.RadioButton fullRatioRadio;
        private CoreUI.Cons.baseCon.HelpButtion modeHelpButton;
        private CoreUI.Cons.baseCon.HelpButtion floorHelpButton;
        private CoreUI.SkyPanel markPanel;
        private CoreUI.Cons.baseCon.HelpButtion markHelpButton;
        private System.Windows.Forms.Label markLabel;
        private System.Windows.Forms.ComboBox markComboBox;

        #endregion

        #endregion
    }
}
