/*
 * Edits one building object's attributes in a dialog. The constructor copies the object's fields
 * into the controls and fills the boundary-category list. When the object's code equals
 * UnsetMarker, the form switches to a marker mode: the code box is locked and the three option
 * checkboxes start unchecked, greyed and prefixed with the marker until the user touches them.
 * OkButton_Click validates the inputs, writes every control back onto Building, sets
 * ownershipChanged and closes. The type combo handlers show the structure and ownership controls
 * only for the house type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using CoreUI;
using CoreUI.Cons;
using CoreUI.Cons.baseCon;
using CoreSYS;
using TreeSearchForms;
using RalvoDor;
namespace ParcelAttributeEditor
{
    internal class ParcelAttributeForm : CoreUI.CenForm
    {
        /// <summary>
        /// Set from the constructor's first argument; it picks the OK button caption and how
        /// strictly OkButton_Click rejects a code that is already taken.
        /// </summary>
        public bool IsCreateMode;
        /// <summary>
        /// The object being edited in place: OkButton_Click assigns straight to its fields, so the
        /// caller sees the new values after the form closes.
        /// </summary>
        public jzw建筑物 Building;
        bool isNew;
        /// <summary>
        /// Becomes true only when OkButton_Click passes every check and writes the values; any
        /// early return or other way of closing leaves it false.
        /// </summary>
        public bool ownershipChanged;
        private System.ComponentModel.IContainer components = null;
        private Label codeLabel;
        private TextBox nameTextBox;
        private Label nameLabel;
        private TextBox codeTextBox;
        private TextBox annotationTextBox;
        private Label annotationLabel;
        private Button okButton;
        private ComboBox typeComboBox;
        private Label typeLabel;
        private SkyTitlePanel attributePanel;
        private TreeSearchForm areaFactorSearch;
        private HelpButtion codeHelpButton;
        private HelpButtion typeHelpButton;
        private HelpButtion nameHelpButton;
        private HelpButtion annotationHelpButton;
        private HelpButtion structureHelpButton;
        private ComboBox structureComboBox;
        private Label structureLabel;
        private Label boundaryTypeLabel;
        private ComboBox boundaryTypeComboBox;
        private HelpButtion boundaryTypeHelpButton;
        public CheckBox BoundaryCheckBox;
        public CheckBox ExtentCheckBox;
        private SkyPanel boundaryPanel;
        private HelpButtion boundaryHelpButton;
        private SkyPanel extentPanel;
        private HelpButtion extentHelpButton;
        private SkyPanel ownershipPanel;
        public CheckBox OwnershipCheckBox;
        private HelpButtion ownershipHelpButton;

        /// <summary>
        /// Read from the string table by token on every access; fields equal to it skip the code,
        /// name and type checks in OkButton_Click.
        /// </summary>
        private static string UnsetMarker
        {
            get { return StringTable.StringTable.GetStringByToken(4642); }
        }

        /// <summary>
        /// Here a is the create-mode flag and b is the building whose values fill the controls.
        /// </summary>
        public ParcelAttributeForm(bool a, jzw建筑物 b)
        {
            InitializeComponent();
            IsCreateMode = a;
            Building = b;
            codeTextBox.Text = b.dm代码;
            nameTextBox.Text = b.mc名称;
            annotationTextBox.Text = b.zjwb注记文本;
            typeComboBox.Text = b.lx类型;
            structureComboBox.Text = b.建筑结构;
            ExtentCheckBox.Checked = b.开启四至运算;
            BoundaryCheckBox.Checked = b.开启界址线类别运算;

            OwnershipCheckBox.Checked = b.参与归属逻辑幢;
            // Groups all buildings by 四至类别 and takes the first of each group, giving one sample
            // per category; these are appended after the jzw建筑物.deffz defaults and then passed
            // through sc删除重复, keyed on the string itself.
            var group = DatServices.fz分组<jzw建筑物>(AppHost.AppContext.jz建筑.qb全部, (p, q) => p.四至类别 == q.四至类别);
            List<string> sList = new List<string>();
            string[] defG = jzw建筑物.deffz;
            for (int i = 0; i < defG.Length; i++)
            {
                string s = defG[i];
                sList.Add(s);
            }
            foreach (var groupItem in group)
            {
                var fir = groupItem[0];
                sList.Add(fir.四至类别);
            }

            sList = DatServices.sc删除重复<string>(sList, p => p);

            // Both branches set the same window title; only the OK button caption differs.
            if (a)
            {
                Text = "四至设置";
                okButton.Text = "保存修改";
            }
            else
            {
                Text = "四至设置";
                okButton.Text = "执行赋属";
            }
            areaFactorSearch.SetTitle("平差类或全类参与面积计算");
            areaFactorSearch.ApplyFilter(b.mjxs面积系数);
            // Appended after the items the designer already put in this combo, so both sets appear
            // in the list.
            foreach (var item in sList)
            {
                boundaryTypeComboBox.Items.Add(item);
            }
            boundaryTypeComboBox.Text = b.四至类别;
            // Marker mode. The CheckedChanged handlers are attached only after the boxes are
            // forced unchecked, so that forced change does not strip the prefix; the user's first
            // toggle does.
            if (b.dm代码 == UnsetMarker)
            {
                isNew = true;
                codeTextBox.Enabled = false;
                OwnershipCheckBox.Checked = false;
                BoundaryCheckBox.Checked = false;
                ExtentCheckBox.Checked = false;
                ExtentCheckBox.Text = UnsetMarker + ExtentCheckBox.Text;
                BoundaryCheckBox.Text = UnsetMarker + BoundaryCheckBox.Text;
                OwnershipCheckBox.Text = UnsetMarker + OwnershipCheckBox.Text;
                OwnershipCheckBox.ForeColor = Color.DimGray;
                BoundaryCheckBox.ForeColor = Color.DimGray;
                ExtentCheckBox.ForeColor = Color.DimGray;

                ExtentCheckBox.CheckedChanged += ExtentCheckBox_CheckedChanged;
                BoundaryCheckBox.CheckedChanged += BoundaryCheckBox_CheckedChanged;


                OwnershipCheckBox.CheckedChanged += OwnershipCheckBox_CheckedChanged;
            }
        }

        /// <summary>
        /// Checks run in order: code collision, blank name, type selection. Each failed check
        /// returns with the form still open and Building unchanged.
        /// </summary>
        private void OkButton_Click(object a, EventArgs b)
        {
            if (codeTextBox.Text != UnsetMarker)
            {
                // Collects every building whose code matches the typed code according to 是否包含.
                var d = AppHost.AppContext.jz建筑.qb全部.Where(p => AppHost.AppContext.jz建筑.是否包含(codeTextBox.Text, p.dm代码))
                    .ToList();
                if (IsCreateMode)
                {
                    if (d.Count != 0)
                    {
                        UiHelper.qpk气泡框(codeTextBox, $"代码值已被 {d[0].mc名称} 占用");
                        return;
                    }
                }
                else if (codeTextBox.Enabled && d.Count != 0)
                {
                    if (!AppHost.AppContext.jz建筑.是否包含(d[0].dm代码, Building.dm代码))
                    {
                        UiHelper.qpk气泡框(codeTextBox,
                            $"代码值已被 {d[0].mc名称} 占用");
                        return;
                    }
                }
            }

            // A blank or whitespace-only name is rejected unless the box holds the marker.
            if (nameTextBox.Text != UnsetMarker && nameTextBox.Text.Trim() == "")
            {
                UiHelper.qpk气泡框(nameTextBox, "请输入名称");
                return;
            }

            annotationTextBox.Text = annotationTextBox.Text.Trim();
            // If BoxSelection.isBoxSel returns false, the form stays open and nothing is written.
            if (typeComboBox.Text != UnsetMarker && !BoxSelection.isBoxSel(typeComboBox, true))
            {
                return;
            }
            // Of all the fields, only the area factor is left unchanged when it equals the marker.
            // Every other field is written as shown, even when it holds the marker.
            var SS = areaFactorSearch.GetLastQuery();
            if (SS != UnsetMarker)
            {
                Building.mjxs面积系数 = SS;
            }

            Building.dm代码 = codeTextBox.Text.Trim();
            Building.mc名称 = nameTextBox.Text;
            Building.zjwb注记文本 = annotationTextBox.Text.Trim();
            Building.lx类型 = typeComboBox.Text.Trim();
            Building.建筑结构 = structureComboBox.Text.Trim();
            Building.四至类别 = boundaryTypeComboBox.Text.Trim();
            Building.开启四至运算 = ExtentCheckBox.Checked;
            Building.开启界址线类别运算 = BoundaryCheckBox.Checked;

            Building.参与归属逻辑幢 = OwnershipCheckBox.Checked;

            ownershipChanged = true;

            Close();
        }

        /// <summary>
        /// Compares the whole text to jzwType.房屋: exactly that value shows the structure row and
        /// the ownership panel, and any other text, including partial typing, hides them.
        /// </summary>
        private void TypeComboBox_TextUpdate(object a, EventArgs b)
        {
            if (typeComboBox.Text == jzwType.房屋)
            {
                structureComboBox.Visible = true;
                structureLabel.Visible = true;
                structureHelpButton.Visible = true;
                ownershipPanel.Visible = true;
            }
            else
            {
                structureComboBox.Visible = false;
                structureLabel.Visible = false;
                structureHelpButton.Visible = false;
                ownershipPanel.Visible = false;
            }
        }

        /// <summary>
        /// Reuses the TextUpdate logic, because TextUpdate is raised by typing, while picking from
        /// the list raises SelectedIndexChanged.
        /// </summary>
        private void TypeComboBox_SelectedIndexChanged(object a, EventArgs b)
        {
            TypeComboBox_TextUpdate(null, null);
        }

        /// <summary>
        /// Attached only in marker mode. The first toggle removes every occurrence of the marker
        /// from the caption and restores black text; later toggles leave it unchanged.
        /// </summary>
        private void ExtentCheckBox_CheckedChanged(object a, EventArgs b)
        {
            ExtentCheckBox.Text = ExtentCheckBox.Text.Replace(UnsetMarker, "");
            ExtentCheckBox.ForeColor = Color.Black;
        }

        private void BoundaryCheckBox_CheckedChanged(object a, EventArgs b)
        {
            BoundaryCheckBox.Text = BoundaryCheckBox.Text.Replace(UnsetMarker, "");
            BoundaryCheckBox.ForeColor = Color.Black;
        }

        private void OwnershipCheckBox_CheckedChanged(object a, EventArgs b)
        {
            OwnershipCheckBox.Text = OwnershipCheckBox.Text.Replace(UnsetMarker, "");
            OwnershipCheckBox.ForeColor = Color.Black;
        }

        protected override void Dispose(bool a)
        {
            if (a && components != null)
            {
                components.Dispose();
            }

            base.Dispose(a);
        }

        /// <summary>
        /// Creates and lays out the controls. It also wires the OK click, both type combo events
        /// and Load, and gives the boundary-type combo its initial items.
        /// </summary>
        private void InitializeComponent()
        {
            this.codeLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.codeTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.attributePanel = new CoreUI.SkyTitlePanel();
            this.boundaryPanel = new CoreUI.SkyPanel();
            this.BoundaryCheckBox = new System.Windows.Forms.CheckBox();
            this.boundaryHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            this.extentPanel = new CoreUI.SkyPanel();
            this.ExtentCheckBox = new System.Windows.Forms.CheckBox();
            this.extentHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            this.boundaryTypeComboBox = new System.Windows.Forms.ComboBox();
            this.annotationTextBox = new System.Windows.Forms.TextBox();
            this.annotationLabel = new System.Windows.Forms.Label();
            this.annotationHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            this.nameHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            this.typeHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            this.typeComboBox = new System.Windows.Forms.ComboBox();
            this.typeLabel = new System.Windows.Forms.Label();
            this.structureComboBox = new System.Windows.Forms.ComboBox();
            this.structureLabel = new System.Windows.Forms.Label();
            this.boundaryTypeLabel = new System.Windows.Forms.Label();
            this.structureHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            this.boundaryTypeHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            this.ownershipPanel = new CoreUI.SkyPanel();
            this.OwnershipCheckBox = new System.Windows.Forms.CheckBox();
            this.ownershipHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            this.codeHelpButton = new CoreUI.Cons.baseCon.HelpButtion();
            this.areaFactorSearch = new TreeSearchForms.TreeSearchForm();
            this.attributePanel.SuspendLayout();
            this.boundaryPanel.SuspendLayout();
            this.extentPanel.SuspendLayout();
            this.ownershipPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // codeLabel
            // 
            this.codeLabel.AutoSize = true;
            this.codeLabel.ForeColor = System.Drawing.Color.Black;
            this.codeLabel.Location = new System.Drawing.Point(20, 38);
            this.codeLabel.Name = "codeLabel";
            this.codeLabel.Size = new System.Drawing.Size(47, 12);
            this.codeLabel.TabIndex = 0;
            this.codeLabel.Text = "代码值";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.nameTextBox.Location = new System.Drawing.Point(73, 133);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(446, 21);
            this.nameTextBox.TabIndex = 3;
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.ForeColor = System.Drawing.Color.Black;
            this.nameLabel.Location = new System.Drawing.Point(8, 137);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(59, 12);
            this.nameLabel.TabIndex = 2;
            this.nameLabel.Text = "名  称";
            // 
            // codeTextBox
            // 
            this.codeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.codeTextBox.Location = new System.Drawing.Point(73, 34);
            this.codeTextBox.Name = "codeTextBox";
            this.codeTextBox.Size = new System.Drawing.Size(446, 21);
            this.codeTextBox.TabIndex = 1;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(506, 526);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(58, 37);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "赋四至";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // attributePanel
            // 
            this.attributePanel.aliType = CoreUI.AliType.Top;
            this.attributePanel.AllCon = null;
            this.attributePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.attributePanel.BodyNoBackColor = false;

            this.attributePanel.direction = CoreUI.Direction.UPDown;
            this.attributePanel.Location = new System.Drawing.Point(12, 12);
            this.attributePanel.Name = "attributePanel";
            this.attributePanel.Size = new System.Drawing.Size(550, 280);
            this.attributePanel.TabIndex = 6;
            this.attributePanel.TitleHeight = 25;
            this.attributePanel.TitleText = "四至三段";
            this.attributePanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
            this.attributePanel.字体颜色 = Color.FromArgb(0, 0, 0);
            this.attributePanel.是否自动颜色 = false;
            this.attributePanel.标题填充颜色 = Color.FromArgb(230, 230, 230);
            this.attributePanel.边框颜色 = Color.FromArgb(180, 180, 180);

            this.attributePanel.Controls.Add(this.annotationTextBox);
            this.attributePanel.Controls.Add(this.annotationLabel);
            this.attributePanel.Controls.Add(this.boundaryTypeComboBox);
            this.attributePanel.Controls.Add(this.boundaryPanel);
            this.attributePanel.Controls.Add(this.nameTextBox);
            this.attributePanel.Controls.Add(this.typeLabel);
            this.attributePanel.Controls.Add(this.codeTextBox);
            this.attributePanel.Controls.Add(this.codeLabel);
            this.attributePanel.Controls.Add(this.extentPanel);
            this.attributePanel.Controls.Add(this.typeComboBox);
            this.attributePanel.Controls.Add(this.boundaryTypeHelpButton);
            this.attributePanel.Controls.Add(this.annotationHelpButton);
            this.attributePanel.Controls.Add(this.structureHelpButton);
            this.attributePanel.Controls.Add(this.structureComboBox);
            this.attributePanel.Controls.Add(this.structureLabel);
            this.attributePanel.Controls.Add(this.boundaryTypeLabel);
            this.attributePanel.Controls.Add(this.nameHelpButton);
            this.attributePanel.Controls.Add(this.nameLabel);
            this.attributePanel.Controls.Add(this.ownershipPanel);
            this.attributePanel.Controls.Add(this.typeHelpButton);
            this.attributePanel.Controls.Add(this.codeHelpButton);

            // 
            // boundaryPanel
            // 
            this.boundaryPanel.ColorBK = Color.FromArgb(180, 180, 180);
            this.boundaryPanel.Controls.Add(this.BoundaryCheckBox);
            this.boundaryPanel.Controls.Add(this.boundaryHelpButton);
            this.boundaryPanel.Location = new System.Drawing.Point(218, 235);
            this.boundaryPanel.Name = "boundaryPanel";
            this.boundaryPanel.Size = new System.Drawing.Size(162, 30);
            this.boundaryPanel.TabIndex = 31;
            // 
            // BoundaryCheckBox
            // 
            this.BoundaryCheckBox.AutoSize = true;
            this.BoundaryCheckBox.Location = new System.Drawing.Point(7, 7);
            this.BoundaryCheckBox.Name = "BoundaryCheckBox";
            this.BoundaryCheckBox.Size = new System.Drawing.Size(132, 16);
            this.BoundaryCheckBox.TabIndex = 26;
            this.BoundaryCheckBox.Text = "界线类别不相同时";
            this.BoundaryCheckBox.UseVisualStyleBackColor = true;
            // 
            // boundaryHelpButton
            // 
            this.boundaryHelpButton.HelpCon = this.BoundaryCheckBox;
            this.boundaryHelpButton.Location = new System.Drawing.Point(135, 2);
            this.boundaryHelpButton.Name = "boundaryHelpButton";
            this.boundaryHelpButton.Size = new System.Drawing.Size(24, 24);
            this.boundaryHelpButton.TabIndex = 29;
            this.boundaryHelpButton.Text = "boundaryHelpButton";
            this.boundaryHelpButton.HelpText = "<界址类别运算>\r\n当公共分割线两侧属性值为对立相邻类别时,取公共分割线属性与被赋属性共有属性\r\n如:围墙+围栏=单件围墙 >>取公共分割线几何和围墙属性组合\r\n\r\n一定程度上会增加四至空白,但总体效果合理\r\n";
            this.boundaryHelpButton.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // extentPanel
            // 
            this.extentPanel.ColorBK = Color.FromArgb(180, 180, 180);
            this.extentPanel.Controls.Add(this.ExtentCheckBox);
            this.extentPanel.Controls.Add(this.extentHelpButton);
            this.extentPanel.Location = new System.Drawing.Point(71, 235);
            this.extentPanel.Name = "extentPanel";
            this.extentPanel.Size = new System.Drawing.Size(148, 30);
            this.extentPanel.TabIndex = 30;
            // 
            // ExtentCheckBox
            // 
            this.ExtentCheckBox.AutoSize = true;
            this.ExtentCheckBox.Location = new System.Drawing.Point(5, 7);
            this.ExtentCheckBox.Name = "ExtentCheckBox";
            this.ExtentCheckBox.Size = new System.Drawing.Size(120, 16);
            this.ExtentCheckBox.TabIndex = 25;
            this.ExtentCheckBox.Text = "四至边界线自动断";
            this.ExtentCheckBox.UseVisualStyleBackColor = true;
            // 
            // extentHelpButton
            // 
            this.extentHelpButton.HelpCon = this.ExtentCheckBox;
            this.extentHelpButton.Location = new System.Drawing.Point(122, 2);
            this.extentHelpButton.Name = "extentHelpButton";
            this.extentHelpButton.Size = new System.Drawing.Size(24, 24);
            this.extentHelpButton.TabIndex = 28;
            this.extentHelpButton.Text = "extentHelpButton";
            this.extentHelpButton.HelpText = "<四至边界线自动断>\r\n跨越闭合赋属对象的边界线会自动断开(不考虑类别、含附属物)\r\n\r\n界址线跨过四至赋属面的边线亦不可参与四至赋属";
            this.extentHelpButton.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // boundaryTypeComboBox
            // 
            this.boundaryTypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.boundaryTypeComboBox.FormattingEnabled = true;
            this.boundaryTypeComboBox.Items.AddRange(new object[] {
            "砖",
            "混",
            "钢",
            "钢混",
            "木",
            "其他"});
            this.boundaryTypeComboBox.Location = new System.Drawing.Point(73, 203);
            this.boundaryTypeComboBox.Name = "boundaryTypeComboBox";
            this.boundaryTypeComboBox.Size = new System.Drawing.Size(446, 20);
            this.boundaryTypeComboBox.TabIndex = 24;
            // 
            // annotationTextBox
            // 
            this.annotationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.annotationTextBox.Location = new System.Drawing.Point(73, 168);
            this.annotationTextBox.Name = "annotationTextBox";
            this.annotationTextBox.Size = new System.Drawing.Size(446, 21);
            this.annotationTextBox.TabIndex = 7;
            // 
            // annotationLabel
            // 
            this.annotationLabel.AutoSize = true;
            this.annotationLabel.ForeColor = System.Drawing.Color.Black;
            this.annotationLabel.Location = new System.Drawing.Point(8, 173);
            this.annotationLabel.Name = "annotationLabel";
            this.annotationLabel.Size = new System.Drawing.Size(59, 12);
            this.annotationLabel.TabIndex = 6;
            this.annotationLabel.Text = "显示文本";
            // 
            // annotationHelpButton
            // 
            this.annotationHelpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.annotationHelpButton.HelpCon = this.annotationTextBox;
            this.annotationHelpButton.Location = new System.Drawing.Point(520, 165);
            this.annotationHelpButton.Name = "annotationHelpButton";
            this.annotationHelpButton.Size = new System.Drawing.Size(24, 24);
            this.annotationHelpButton.TabIndex = 17;
            this.annotationHelpButton.Text = "annotationHelpButton";
            this.annotationHelpButton.HelpText = "不同类型文本间可使用■▉等符号间隔";
            this.annotationHelpButton.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // nameHelpButton
            // 
            this.nameHelpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nameHelpButton.HelpCon = this.nameTextBox;
            this.nameHelpButton.Location = new System.Drawing.Point(520, 132);
            this.nameHelpButton.Name = "nameHelpButton";
            this.nameHelpButton.Size = new System.Drawing.Size(24, 24);
            this.nameHelpButton.TabIndex = 16;
            this.nameHelpButton.Text = "nameHelpButton";
            this.nameHelpButton.HelpText = "不同类型文本间可使用■▉等符号间隔";
            this.nameHelpButton.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // typeHelpButton
            // 
            this.typeHelpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.typeHelpButton.HelpCon = this.typeComboBox;
            this.typeHelpButton.Location = new System.Drawing.Point(520, 61);
            this.typeHelpButton.Name = "typeHelpButton";
            this.typeHelpButton.Size = new System.Drawing.Size(24, 24);
            this.typeHelpButton.TabIndex = 15;
            this.typeHelpButton.Text = "typeHelpButton";
            this.typeHelpButton.HelpText = "不同类型文本间可使用■▉等符号间隔";
            this.typeHelpButton.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // typeComboBox
            // 
            this.typeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.typeComboBox.FormattingEnabled = true;
            this.typeComboBox.Items.AddRange(new object[] {
            jzwType.房屋,
            jzwType.房屋附属,
            jzwType.其他设施,
            jzwType.非建筑物});
            this.typeComboBox.Location = new System.Drawing.Point(73, 67);
            this.typeComboBox.Name = "typeComboBox";
            this.typeComboBox.Size = new System.Drawing.Size(446, 20);
            this.typeComboBox.TabIndex = 13;
            this.typeComboBox.SelectedIndexChanged += new System.EventHandler(this.TypeComboBox_SelectedIndexChanged);
            this.typeComboBox.TextUpdate += new System.EventHandler(this.TypeComboBox_TextUpdate);
            // 
            // typeLabel
            // 
            this.typeLabel.AutoSize = true;
            this.typeLabel.ForeColor = System.Drawing.Color.Black;
            this.typeLabel.Location = new System.Drawing.Point(8, 69);
            this.typeLabel.Name = "typeLabel";
            this.typeLabel.Size = new System.Drawing.Size(59, 12);
            this.typeLabel.TabIndex = 12;
            this.typeLabel.Text = "归属标题";
            // 
            // structureComboBox
            // 
            this.structureComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.structureComboBox.FormattingEnabled = true;
            this.structureComboBox.Items.AddRange(new object[] {
            "砖",
            "混",
            "钢",
            "钢混",
            "木",
            "其他"});
            this.structureComboBox.Location = new System.Drawing.Point(73, 99);
            this.structureComboBox.Name = "structureComboBox";
            this.structureComboBox.Size = new System.Drawing.Size(446, 20);
            this.structureComboBox.TabIndex = 19;
            // 
            // structureLabel
            // 
            this.structureLabel.AutoSize = true;
            this.structureLabel.ForeColor = System.Drawing.Color.Black;
            this.structureLabel.Location = new System.Drawing.Point(8, 101);
            this.structureLabel.Name = "structureLabel";
            this.structureLabel.Size = new System.Drawing.Size(59, 12);
            this.structureLabel.TabIndex = 18;
            this.structureLabel.Text = "建筑结构";
            // 
            // boundaryTypeLabel
            // 
            this.boundaryTypeLabel.AutoSize = true;
            this.boundaryTypeLabel.ForeColor = System.Drawing.Color.Black;
            this.boundaryTypeLabel.Location = new System.Drawing.Point(8, 206);
            this.boundaryTypeLabel.Name = "boundaryTypeLabel";
            this.boundaryTypeLabel.Size = new System.Drawing.Size(59, 12);
            this.boundaryTypeLabel.TabIndex = 21;
            this.boundaryTypeLabel.Text = "四至类别";
            // 
            // structureHelpButton
            // 
            this.structureHelpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.structureHelpButton.HelpCon = this.structureComboBox;
            this.structureHelpButton.Location = new System.Drawing.Point(520, 97);
            this.structureHelpButton.Name = "structureHelpButton";
            this.structureHelpButton.Size = new System.Drawing.Size(24, 24);
            this.structureHelpButton.TabIndex = 20;
            this.structureHelpButton.Text = "structureHelpButton";
            this.structureHelpButton.HelpText = "S,F,Z砖,Y砼 >>咱们最常用的结构;\r\nG简体字钢,g镜象的G钢,艹G钢,皿钢\r\nk木质,w屋里的w木,口木,Mμ木\r\nC,T,Z茅草,c草结构(非普屋)，(T,C,Z,c是一种)\r\nZ砖，g砂子，砘砂卵石\r\ns石，G花岗岩,鱼石,s石头\r\nJ简易,j黄土坯类（注意土坯/膏/土臯结构）\r\n坦,塘,池,坡种地,埂葬地";
            this.structureHelpButton.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // boundaryTypeHelpButton
            // 
            this.boundaryTypeHelpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.boundaryTypeHelpButton.HelpCon = this.boundaryTypeComboBox;
            this.boundaryTypeHelpButton.Location = new System.Drawing.Point(520, 201);
            this.boundaryTypeHelpButton.Name = "boundaryTypeHelpButton";
            this.boundaryTypeHelpButton.Size = new System.Drawing.Size(24, 24);
            this.boundaryTypeHelpButton.TabIndex = 23;
            this.boundaryTypeHelpButton.Text = "boundaryTypeHelpButton";
            this.boundaryTypeHelpButton.HelpText = "S,F,Z砖,Y砼 >>咱们最常用的结构;\r\nG简体字钢,g镜象的G钢,艹G钢,皿钢\r\nk木质,w屋里的w木,口木,Mμ木\r\nC,T,Z茅草,c草结构(非普屋)，(T,C,Z,c是一种)\r\nZ砖，g砂子，砘砂卵石\r\ns石，G花岗岩,鱼石,s石头\r\nJ简易,j黄土坯类（注意土坯/膏/土臯结构）\r\n坦,塘,池,坡种地,埂葬地";
            this.boundaryTypeHelpButton.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // ownershipPanel
            // 
            this.ownershipPanel.ColorBK = Color.FromArgb(180, 180, 180);
            this.ownershipPanel.Controls.Add(this.OwnershipCheckBox);
            this.ownershipPanel.Controls.Add(this.ownershipHelpButton);
            this.ownershipPanel.Location = new System.Drawing.Point(379, 235);
            this.ownershipPanel.Name = "ownershipPanel";
            this.ownershipPanel.Size = new System.Drawing.Size(140, 30);
            this.ownershipPanel.TabIndex = 32;
            // 
            // OwnershipCheckBox
            // 
            this.OwnershipCheckBox.AutoSize = true;
            this.OwnershipCheckBox.Location = new System.Drawing.Point(7, 7);
            this.OwnershipCheckBox.Name = "OwnershipCheckBox";
            this.OwnershipCheckBox.Size = new System.Drawing.Size(108, 16);
            this.OwnershipCheckBox.TabIndex = 26;
            this.OwnershipCheckBox.Text = "参与归属逻辑幢";
            this.OwnershipCheckBox.UseVisualStyleBackColor = true;
            // 
            // ownershipHelpButton
            // 
            this.ownershipHelpButton.HelpCon = this.OwnershipCheckBox;
            this.ownershipHelpButton.Location = new System.Drawing.Point(113, 2);
            this.ownershipHelpButton.Name = "ownershipHelpButton";
            this.ownershipHelpButton.Size = new System.Drawing.Size(24, 24);
            this.ownershipHelpButton.TabIndex = 29;
            this.ownershipHelpButton.Text = "ownershipHelpButton";
            this.ownershipHelpButton.HelpText = "<界址类别运算>\r\n当公共分割线两侧属性值为对立相邻类别时,取公共分割线属性与被赋属性共有属性\r\n如:围墙+围栏=单件围墙 >>取公共分割线几何和围墙属性组合\r\n\r\n一定程度上会增加四至空白,但总体效果合理\r\n";
            this.ownershipHelpButton.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // codeHelpButton
            // 
            this.codeHelpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.codeHelpButton.HelpCon = this.codeTextBox;
            this.codeHelpButton.Location = new System.Drawing.Point(520, 32);
            this.codeHelpButton.Name = "codeHelpButton";
            this.codeHelpButton.Size = new System.Drawing.Size(24, 24);
            this.codeHelpButton.TabIndex = 14;
            this.codeHelpButton.Text = "codeHelpButton";
            this.codeHelpButton.HelpText = "不同类型文本间可使用■▉等符号间隔";
            this.codeHelpButton.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // areaFactorSearch
            // 
            this.areaFactorSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.areaFactorSearch.Location = new System.Drawing.Point(12, 298);
            this.areaFactorSearch.Name = "areaFactorSearch";
            this.areaFactorSearch.Size = new System.Drawing.Size(550, 218);
            this.areaFactorSearch.TabIndex = 7;
            // 
            // ParcelAttributeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(575, 571);
            this.Controls.Add(this.areaFactorSearch);
            this.Controls.Add(this.attributePanel);
            this.Controls.Add(this.okButton);
            this.Name = "ParcelAttributeForm";
            this.Text = "设置四至";
            this.Load += new System.EventHandler(this.ParcelAttributeForm_Load);
            this.attributePanel.ResumeLayout(false);
            this.attributePanel.PerformLayout();
            this.boundaryPanel.ResumeLayout(false);
            this.boundaryPanel.PerformLayout();
            this.extentPanel.ResumeLayout(false);
            this.extentPanel.PerformLayout();
            this.ownershipPanel.ResumeLayout(false);
            this.ownershipPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        private void ParcelAttributeForm_Load(object a, EventArgs b)
        {
        }
    }
}
