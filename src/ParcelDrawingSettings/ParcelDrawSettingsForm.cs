/*
 * A WinForms settings dialog that gathers name lists from three sets of drawing objects, turns its
 * tab pages into tree-driven pages, and fills its controls from a saved settings object. The
 * constructor creates empty name lists and the designer controls and sets the title. LoadLists
 * then replaces those lists from the three object sets, rebuilds the navigation tree and
 * subscribes OnLoadSettings to Shown, so it must be called before the form is shown. ShowSettings
 * copies each remembered value into its control, using the name lists as combo entries. BindEvents
 * attaches the button handlers and those of the embedded layer settings view.
 */
namespace ParcelDrawingSettings {
    internal partial class ParcelDrawSettingsForm : CoreUI.TitleCenForm {
        private CadAreaCheck.ParcelAreaChecker parcelSource;
        /// <summary>
        /// Label names from the first object list given to LoadLists; they supply the entries of
        /// alignCombo, featureCodeCombo, orderCombo, parcelFieldCombo and defaultExtentCombo in
        /// ShowSettings.
        /// </summary>
        private System.Collections.Generic.List<string> labelNames;
        /// <summary>
        /// Label names from the second object list; ShowSettings uses them as the entries of
        /// zrzCombo.
        /// </summary>
        private System.Collections.Generic.List<string> zrzNames;
        /// <summary>
        /// Label names from the third object list, built by LoadLists in the same way as the other
        /// two.
        /// </summary>
        private System.Collections.Generic.List<string> thirdSetNames;
        /// <summary>
        /// Names from the zd member of each item in the first list; ShowSettings adds them to
        /// modeCombo.
        /// </summary>
        private System.Collections.Generic.List<string> zdNamesFirst;
        /// <summary>
        /// zd names from the second object list, filled by LoadLists.
        /// </summary>
        private System.Collections.Generic.List<string> zdNamesSecond;
        /// <summary>
        /// zd names from the third object list, filled by LoadLists.
        /// </summary>
        private System.Collections.Generic.List<string> zdNamesThird;
        public static System.Collections.Generic.List<string> DefaultLabels;
        private LanriNex.CADBase.Tool.ZJDraw.MapForm.LabBrowseForm labBrowse;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button titleButton;
        private System.Windows.Forms.TabControl settingsTabs;
        private System.Windows.Forms.TabPage parcelTab;
        private System.Windows.Forms.TabPage layerTab;
        private CoreUI.SkyPanel treePanel;
        private CoreUI.SkyTree layerTree;
        private CoreUI.SkyPanel navPanel;
        private System.Windows.Forms.TabPage extentTab;
        private System.Windows.Forms.ImageList treeIcons;
        private CoreUI.SkyTitlePanel filterTitle;
        private CoreUI.SkyPanel ownerPanel;
        private System.Windows.Forms.ComboBox modeCombo;
        private System.Windows.Forms.Label ownerLabel;
        private CoreUI.Cons.baseCon.HelpButtion ownerHelp;
        private System.Windows.Forms.Button confirmButton;
        private CoreUI.SkyPanel extentPanel;
        private System.Windows.Forms.TextBox roundDecimalsBox;
        private System.Windows.Forms.Label roundDecimalsLabel;
        private System.Windows.Forms.TabPage extraTab;
        private CoreUI.SkyTitlePanel codeTitle;
        private System.Windows.Forms.Button addItemButton;
        private CoreUI.SkyPanel codePanel;
        private System.Windows.Forms.ComboBox featureCodeCombo;
        private CoreUI.Cons.baseCon.HelpButtion featureCodeHelp;
        private System.Windows.Forms.Label featureCodeLabel;
        private CoreUI.SkyPanel subdistrictPanel;
        private System.Windows.Forms.ComboBox orderCombo;
        private CoreUI.Cons.baseCon.HelpButtion orderHelp;
        private System.Windows.Forms.Label orderLabel;
        private CoreUI.SkyPanel subzonePanel;
        private System.Windows.Forms.ComboBox alignCombo;
        private CoreUI.Cons.baseCon.HelpButtion subzoneHelp;
        private System.Windows.Forms.Label subzoneLabel;
        private System.Windows.Forms.SplitContainer mainSplit;
        private CoreUI.SkyTitlePanel extentTitle;
        private System.Windows.Forms.Button removeButton;
        private CoreUI.SkyPanel extentBodyPanel;
        private CoreUI.Cons.baseCon.HelpButtion extentHelp;
        private System.Windows.Forms.TextBox extentDistanceBox;
        private System.Windows.Forms.Label extentLabel;
        private CoreUI.SkyPanel defaultExtentPanel;
        private System.Windows.Forms.ComboBox defaultExtentCombo;
        private CoreUI.Cons.baseCon.HelpButtion defaultExtentHelp;
        private System.Windows.Forms.Label defaultExtentLabel;
        private System.Windows.Forms.Button helpTipButton;
        private System.Windows.Forms.Button closeButton;
        private SuperExcel.LaySelsViewTitle layerSelector;
        private CoreUI.SkyTitlePanel layerTitle;
        private System.Windows.Forms.Button applyButton;
        private CoreUI.SkyPanel layerPanel;
        private System.Windows.Forms.TextBox boundaryOffsetBox;
        private CoreUI.Cons.baseCon.HelpButtion boundaryOffsetHelp;
        private System.Windows.Forms.Label boundaryOffsetLabel;
        private CoreUI.SkyPanel boundaryPanel;
        private CoreUI.Cons.baseCon.HelpButtion boundaryHelp;
        private System.Windows.Forms.TextBox boundaryToleranceBox;
        private System.Windows.Forms.Label boundaryToleranceLabel;
        private System.Windows.Forms.TabPage ownerTab;
        private CoreUI.SkyPanel ownerBodyPanel;
        private System.Windows.Forms.ComboBox parcelFieldCombo;
        private System.Windows.Forms.CheckBox specifyParcelCheck;
        private System.Windows.Forms.Label parcelFieldLabel;
        private System.Windows.Forms.TabPage sortTab;
        private System.Windows.Forms.ComboBox zrzCombo;
        private System.Windows.Forms.RadioButton zrzTypeFiveRadio;
        private System.Windows.Forms.RadioButton defaultRadio;
        private System.Windows.Forms.RadioButton zrzNoneRadio;
        private CoreUI.SkyTitlePanel sortTitle;
        private CoreUI.SkyTitlePanel helpTitle;
        private System.Windows.Forms.Button exportButton;
        private CoreUI.Cons.baseCon.HelpButtion exportHelp;
        private System.Windows.Forms.TabPage treeTab;
        private ConfigPanels.SplitSettingsPanel layerSettingsView;
        private CoreUI.SkyTree nodeTree;
        private System.Windows.Forms.ImageList nodeIcons;
        private System.Windows.Forms.ContextMenuStrip nodeMenu;
        private System.Windows.Forms.ToolStripMenuItem expandAllItem;
        private CoreUI.Cons.baseCon.HelpButtion nodeMenuHelp;
        private System.Windows.Forms.ToolStripMenuItem collapseAllItem;
        private System.Windows.Forms.ToolStripMenuItem checkAllItem;
        private System.Windows.Forms.ToolStripMenuItem uncheckAllItem;
        private System.Windows.Forms.ToolStripMenuItem renameItem;
        private System.Windows.Forms.ToolStripMenuItem deleteItem;
        private CoreUI.SkyPanel notesPanel;
        private System.Windows.Forms.RichTextBox notesBox;
        private System.Windows.Forms.Label notesLabel;
        private System.Windows.Forms.RadioButton zrzTypeTwoRadio;
        private System.Windows.Forms.RadioButton zrzTypeThreeRadio;
        private CoreUI.SkyPanel originPanel;
        private System.Windows.Forms.Label originLabel;
        private System.Windows.Forms.TextBox defaultExtentCountBox;
        private System.Windows.Forms.Label extraLabel;
        private System.Windows.Forms.TextBox extraBox;
        private System.Windows.Forms.Button moveUpButton;
        private System.Windows.Forms.Button moveDownButton;
        private System.Windows.Forms.Button sortUpButton;
        private System.Windows.Forms.Button loadButton;
        private CoreUI.SkyPanel groupPanel;
        private System.Windows.Forms.CheckBox groupCheck;
        private CoreUI.Cons.baseCon.HelpButtion groupHelp;
        private System.Windows.Forms.ComboBox roundingModeCombo;
        private CoreUI.SkyPanel decimalsPanel;
        private CoreUI.Cons.baseCon.HelpButtion decimalsHelp;
        private System.Windows.Forms.TextBox pointNumberBox;
        private System.Windows.Forms.Label decimalsLabel;
        private CoreUI.Cons.baseCon.HelpButtion basisHelp;
        private System.Windows.Forms.Button pickButton;
        private CoreUI.Cons.baseCon.HelpButtion pickHelp;
        private System.Windows.Forms.Label pickLabel;
        private System.Windows.Forms.Button applyButton2;
        private System.Windows.Forms.Button applyAllButton;
        private System.Windows.Forms.TextBox groupBasisBox;
        private System.Windows.Forms.Label groupBasisLabel;
        private System.Windows.Forms.Label spacingLabel;
        private CoreUI.Cons.baseCon.HelpButtion spacingHelp;
        private System.Windows.Forms.TextBox fourSidesBox;
        private System.Windows.Forms.Button fourSidesButton;
        private System.Windows.Forms.TextBox detailBox;
        private System.Windows.Forms.TextBox codeBox;
        private System.Windows.Forms.CheckBox enableCheck;
        private System.Windows.Forms.Label extendLabel;
        private CoreUI.Cons.baseCon.HelpButtion extendHelp;
        private System.Windows.Forms.Button extendButton;
        private System.Windows.Forms.RadioButton zrzTypeSixRadio;
        private CoreUI.SkyPanel radioPanel;
        private System.Windows.Forms.RadioButton sortAscRadio;
        private System.Windows.Forms.RadioButton sortDescRadio;
        private System.Windows.Forms.Label radioLabel;
        private System.Windows.Forms.RadioButton sortNoneRadio;
        private CoreUI.Cons.baseCon.HelpButtion radioHelp;
        private System.Windows.Forms.Label radioTitleLabel;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ParcelDrawSettingsForm(string title) {
            // Each list starts out empty, so ShowSettings can add items from it even if LoadLists
            // has not replaced it yet.
            this.labelNames = new System.Collections.Generic.List<string>();
            this.zrzNames = new System.Collections.Generic.List<string>();
            this.thirdSetNames = new System.Collections.Generic.List<string>();
            this.zdNamesFirst = new System.Collections.Generic.List<string>();
            this.zdNamesSecond = new System.Collections.Generic.List<string>();
            this.zdNamesThird = new System.Collections.Generic.List<string>();
            // The title is set after InitializeComponent because titleButton only exists once the
            // designer code has created it; assigning it earlier would throw a
            // NullReferenceException.
            this.InitializeComponent();
            this.titleButton.Text = title;
        }

        /// <summary>
        /// All three lists must be non-null, and each item must have non-null Lab and zd members,
        /// because the helpers enumerate them directly. Every call adds one more Shown
        /// subscription, so a second call makes OnLoadSettings run twice when the form appears.
        /// BuildLayerTree also empties the tab pages, so this method is meant to run once per form.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LoadLists(System.Collections.Generic.List<SkyGIS.Engine.CadDatOp.ObjDat> first, System.Collections.Generic.List<SkyGIS.Engine.CadDatOp.ObjDat> second, System.Collections.Generic.List<SkyGIS.Engine.CadDatOp.ObjDat> third) {
            // The same helper runs on each of the three lists. For example, the second list goes
            // into zrzNames, and its zd names go into zdNamesSecond.
            this.labelNames = this.GetLabelNames(first);
            this.zrzNames = this.GetLabelNames(second);
            this.thirdSetNames = this.GetLabelNames(third);
            this.zdNamesFirst = this.GetZdNames(first);
            this.zdNamesSecond = this.GetZdNames(second);
            this.zdNamesThird = this.GetZdNames(third);
            this.nodeTree.isSels = true;
            this.BuildLayerTree();
            this.Shown += new System.EventHandler(this.OnLoadSettings);
        }

        /// <summary>
        /// Adds the GetZDnames result of each item to one running list and passes that list through
        /// sc删除重复, keyed by the string itself, after every item. An empty input list returns an
        /// empty list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.Collections.Generic.List<string> GetZdNames(System.Collections.Generic.List<SkyGIS.Engine.CadDatOp.ObjDat> items) {
            System.Collections.Generic.List<string> a = new System.Collections.Generic.List<string>();
            foreach (SkyGIS.Engine.CadDatOp.ObjDat current in items) {
                a.AddRange(current.zd.GetZDnames());
                // The result replaces the running list, so the next item's names are appended to
                // the list this call returns.
                a = RalvoDor.DatServices.sc删除重复<string>(a, new RalvoDor.DatServices.一参数<string>(x => x));
            }
            return a;
        }

        /// <summary>
        /// Collects each item's Lab.names_中括号_无图形 the same way GetZdNames collects zd names. It
        /// then substitutes one string-table text with another inside every collected name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.Collections.Generic.List<string> GetLabelNames(System.Collections.Generic.List<SkyGIS.Engine.CadDatOp.ObjDat> items) {
            System.Collections.Generic.List<string> a = new System.Collections.Generic.List<string>();
            foreach (SkyGIS.Engine.CadDatOp.ObjDat current in items) {
                a.AddRange(current.Lab.names_中括号_无图形);
                // sc删除重复 runs again after each item, keyed by the whole string, and its returned
                // list becomes the new accumulator.
                a = RalvoDor.DatServices.sc删除重复<string>(a, new RalvoDor.DatServices.一参数<string>(x => x));
            }
            // An index loop is used because a foreach variable cannot be assigned back into the
            // list. The replacement runs after the merging step, so two names that become equal
            // only after Replace both stay in the list.
            for (int i = 0; i < a.Count; ++i) {
                a[i] = a[i].Replace(StringTable.StringTable.GetStringByToken(24892), StringTable.StringTable.GetStringByToken(3380));
            }
            return a;
        }

        /// <summary>
        /// Makes a tree node for each tab page and moves the page's first control onto that node's
        /// Tag. OnTreeNodeSelected then has the content of each tab to work with.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BuildLayerTree() {
            this.layerTree.Nodes.Clear();
            foreach (System.Windows.Forms.Control control in this.settingsTabs.TabPages) {
                System.Windows.Forms.TreeNode treeNode = new System.Windows.Forms.TreeNode(control.Text);
                // A tab with no child controls gets no node, and the TreeNode created above is
                // simply discarded.
                if (control.Controls.Count < 1) {
                    continue;
                }
                // Only the first child is kept. Clear detaches every child from the tab page, so
                // any further children on that page are dropped along with it. After this the tab
                // pages are empty, which is why a second call would find nothing to add.
                System.Windows.Forms.Control content = control.Controls[0];
                control.Controls.Clear();
                treeNode.Tag = content;
                this.layerTree.Nodes.Add(treeNode);
            }
            // The handler is attached before the first node is selected. Setting SelectedNode in
            // code still raises AfterSelect, so OnTreeNodeSelected runs for the first page at
            // once. If no tab had content, Nodes[0] throws ArgumentOutOfRangeException.
            this.layerTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnTreeNodeSelected);
            this.layerTree.SelectedNode = this.layerTree.Nodes[0];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShowSettings(RalvoDor.记忆 memory) {
            this.modeCombo.Items.AddRange(this.zdNamesFirst.ToArray());
            this.modeCombo.Text = memory.sz权利人;
            this.roundingModeCombo.Text = memory.sz四舍五入方式;
            this.roundDecimalsBox.Text = memory.sz四舍五入小数位.ToString();
            this.alignCombo.Items.AddRange(this.labelNames.ToArray());
            this.alignCombo.Text = memory.szzd地籍子区;
            this.featureCodeCombo.Items.AddRange(this.labelNames.ToArray());
            // A fixed string-table entry is inserted at index 0, ahead of the label names, so it
            // is the first choice in featureCodeCombo. orderCombo gets the same treatment with its
            // own entry below.
            this.featureCodeCombo.Items.Insert(0, StringTable.StringTable.GetStringByToken(72198));
            this.featureCodeCombo.Text = memory.szzd特征码;
            this.orderCombo.Items.AddRange(this.labelNames.ToArray());
            this.orderCombo.Items.Insert(0, StringTable.StringTable.GetStringByToken(72206));
            this.orderCombo.Text = memory.szzd顺序号;
            this.parcelFieldCombo.Items.AddRange(this.labelNames.ToArray());
            this.parcelFieldCombo.Text = memory.szzd宗地字段;
            this.specifyParcelCheck.Checked = memory.szzd指定宗地字段;
            this.extraBox.Text = memory.sz外推起始距离.ToString();
            this.extentDistanceBox.Text = memory.sz外推距离.ToString();
            this.defaultExtentCombo.Items.AddRange(this.labelNames.ToArray());
            this.defaultExtentCombo.Text = memory.sz默认四至;
            this.descriptionBox.Text = memory.sz四至描述;
            this.groupBasisBox.Text = memory.sz分组依据;
            this.fourSidesBox.Text = memory.sz_qlr四至;
            this.enableCheck.Checked = memory.sz_qlr开启外推;
            this.codeBox.Text = memory.sz_qlr外推距离.ToString();
            this.detailBox.Text = memory.sz_qlr外推超出标签;
            this.defaultExtentCountBox.Text = memory.sz默认四至数量.ToString();
            this.layerSelector.namesText = SkyGIS.o.d.layer.layerNames;

            // Builds the initial layer selection. It starts with the sz地物 names. Each layer_fw
            // name is added both as it is and with a string-table suffix. Then all layer_qs names
            // are added. For example, layer_fw {"A"} contributes "A" and "A" followed by the
            // suffix. The combined list goes through sc删除重复 before ApplySelection marks the names
            // as selected.
            System.Collections.Generic.List<string> list = System.Linq.Enumerable.ToList<string>(memory.sz地物);
            foreach (string layerName in memory.layer_fw) {
                list.Add(layerName);
                list.Add(layerName + StringTable.StringTable.GetStringByToken(19044));
            }
            list.AddRange(memory.layer_qs);
            list = RalvoDor.DatServices.sc删除重复<string>(list, new RalvoDor.DatServices.一参数<string>(x => x));
            ApplySelection(this.layerSelector, true, list.ToArray());

            this.boundaryOffsetBox.Text = memory.sz界址线内外推.ToString();
            this.boundaryToleranceBox.Text = memory.sz界址线容差.ToString();
            this.pointNumberBox.Text = memory.sz统编界址点号.ToString();

            this.PrepareSortOptions();
            // zrzSort is compared with two string-table texts. Any other value, including null,
            // checks sortNoneRadio, so one of the three sort radios always ends up checked.
            if (memory.zrzSort == StringTable.StringTable.GetStringByToken(28008)) {
                this.sortDescRadio.Checked = true;
            } else if (memory.zrzSort == StringTable.StringTable.GetStringByToken(28024)) {
                this.sortAscRadio.Checked = true;
            } else {
                this.sortNoneRadio.Checked = true;
            }
            this.zrzCombo.Items.AddRange(this.zrzNames.ToArray());
            this.zrzCombo.Text = memory.szzrzZD;

            // szZRZType values 1 to 6 each check one radio, with 1 mapping to defaultRadio and 4
            // to zrzNoneRadio. Because the values are mutually exclusive, at most one branch runs.
            // A value outside 1–6 checks nothing and leaves the radios in their designer state.
            if (memory.szZRZType == 1) {
                this.defaultRadio.Checked = true;
            }
            if (memory.szZRZType == 2) {
                this.zrzTypeTwoRadio.Checked = true;
            }
            if (memory.szZRZType == 3) {
                this.zrzTypeThreeRadio.Checked = true;
            }
            if (memory.szZRZType == 4) {
                this.zrzNoneRadio.Checked = true;
            }
            if (memory.szZRZType == 5) {
                this.zrzTypeFiveRadio.Checked = true;
            }
            if (memory.szZRZType == 6) {
                this.zrzTypeSixRadio.Checked = true;
            }
            // The embedded layer settings view reads its own part of the same memory object, after
            // every control on this form has been filled.
            this.layerSettingsView.LoadSettings(memory);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BindEvents() {
            this.layerSettingsView.BindEvents();
            this.confirmButton.Click += new System.EventHandler(this.OnModeChanged);
            this.addItemButton.Click += new System.EventHandler(this.OnResetCombos);
            this.removeButton.Click += new System.EventHandler(this.OnFieldsRefresh);
            this.applyButton.Click += new System.EventHandler(this.OnClearFields);
            this.exportButton.Click += new System.EventHandler(this.OnSelectDefaultRadio);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShowHelpTip(object sender, System.EventArgs e) {
            CoreSYS.Steep.SteepShowhd(this.helpTipButton, StringTable.StringTable.GetStringByToken(72240));
        }
    }
}
