using System;
using System.Drawing;
using System.Windows.Forms;
using CoreUI;
using CoreUI.Cons.baseCon;

namespace ParcelDrawingSettings
{
	// 宗地绘制参数（四至）设置窗体的设计部分：它的设计文件丢失，这里按其余几部分用到的控件写出。
	// 每页的内容放在一个面板里（BuildLayerTree 把各页的第一个控件挂到左边的树上）。
	internal partial class ParcelDrawSettingsForm
	{
		/// <summary>四至描述（与外推起始距离 extraBox 分开的框）</summary>
		private TextBox descriptionBox;

		/// <summary>ParcelDataLoader 打开的形式：确定按钮写“开始绘制”。</summary>
		public ParcelDrawSettingsForm() : this("开始绘制")
		{
		}

		private void PrepareSortOptions()
		{
			sortDescRadio.Text = StringTable.StringTable.GetStringByToken(28008);
			sortAscRadio.Text = StringTable.StringTable.GetStringByToken(28024);
			sortNoneRadio.Text = StringTable.StringTable.GetStringByToken(26982);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			Title = "宗地绘制参数";
			ClientSize = new Size(760, 560);
			treeIcons = new ImageList(components);
			nodeIcons = new ImageList(components);

			mainSplit = new SplitContainer { Dock = DockStyle.Fill, SplitterDistance = 160 };
			treePanel = new SkyPanel { Dock = DockStyle.Fill };
			layerTree = new SkyTree { Dock = DockStyle.Fill, HideSelection = false, ImageList = treeIcons };
			navPanel = new SkyPanel { Dock = DockStyle.Fill };
			treePanel.Controls.Add(layerTree);
			mainSplit.Panel1.Controls.Add(treePanel);
			mainSplit.Panel2.Controls.Add(navPanel);

			settingsTabs = new TabControl();
			parcelTab = Page("权利人与面积");
			layerTab = Page("宗地号");
			extentTab = Page("四至");
			extraTab = Page("界址线与界址点");
			sortTab = Page("自然幢排序");
			ownerTab = Page("自然幢编号");
			treeTab = Page("图幅号");
			settingsTabs.TabPages.AddRange(new[] { parcelTab, layerTab, extentTab, extraTab, sortTab, ownerTab, treeTab });

			// 0 权利人、四舍五入
			filterTitle = Body(parcelTab, out ownerPanel);
			Row(ownerPanel, ownerLabel = new Label(), "权利人字段", modeCombo = new ComboBox(), ownerHelp = new HelpButtion());
			Row(ownerPanel, radioTitleLabel = new Label(), "四舍五入方式", roundingModeCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown }, radioHelp = new HelpButtion());
			roundingModeCombo.Items.AddRange(new object[] { "四舍五入", "只入不舍", "只舍不入" });
			Row(ownerPanel, roundDecimalsLabel = new Label(), "小数位", roundDecimalsBox = new TextBox(), decimalsHelp = new HelpButtion());
			Row(ownerPanel, null, null, confirmButton = new Button { Text = "恢复默认" }, null);

			// 1 宗地号字段
			codeTitle = Body(layerTab, out codePanel);
			Row(codePanel, parcelFieldLabel = new Label(), "", specifyParcelCheck = new CheckBox { Text = "指定宗地号字段" }, null);
			Row(codePanel, null, "宗地号字段", parcelFieldCombo = new ComboBox(), null);
			Row(codePanel, subzoneLabel = new Label(), "地籍子区", alignCombo = new ComboBox(), subzoneHelp = new HelpButtion());
			Row(codePanel, featureCodeLabel = new Label(), "特征码", featureCodeCombo = new ComboBox(), featureCodeHelp = new HelpButtion());
			Row(codePanel, orderLabel = new Label(), "顺序号", orderCombo = new ComboBox(), orderHelp = new HelpButtion());
			Row(codePanel, null, null, addItemButton = new Button { Text = "恢复默认" }, null);
			subzonePanel = codePanel; subdistrictPanel = codePanel; ownerBodyPanel = codePanel;
			specifyParcelCheck.CheckedChanged += OnSpecifyParcelChanged;

			// 2 四至
			extentTitle = Body(extentTab, out extentBodyPanel);
			Row(extentBodyPanel, extentLabel = new Label(), "外推距离", extentDistanceBox = new TextBox(), extentHelp = new HelpButtion());
			Row(extentBodyPanel, extraLabel = new Label(), "外推起始距离", extraBox = new TextBox(), null);
			Row(extentBodyPanel, new Label(), "四至描述", descriptionBox = new TextBox(), null);
			Row(extentBodyPanel, defaultExtentLabel = new Label(), "默认四至", defaultExtentCombo = new ComboBox(), defaultExtentHelp = new HelpButtion());
			Row(extentBodyPanel, originLabel = new Label(), "默认四至数量", defaultExtentCountBox = new TextBox(), null);
			Row(extentBodyPanel, groupBasisLabel = new Label(), "分组依据", groupBasisBox = new TextBox(), basisHelp = new HelpButtion());
			Row(extentBodyPanel, spacingLabel = new Label(), "权利人四至", fourSidesBox = new TextBox(), spacingHelp = new HelpButtion());
			Row(extentBodyPanel, extendLabel = new Label(), "", enableCheck = new CheckBox { Text = "权利人四至外推" }, extendHelp = new HelpButtion());
			Row(extentBodyPanel, null, "权利人外推距离", codeBox = new TextBox(), null);
			Row(extentBodyPanel, null, "外推超出标签", detailBox = new TextBox(), null);
			layerSelector = new SuperExcel.LaySelsViewTitle { Title = "地物图层", Size = new Size(420, 150) };
			Row(extentBodyPanel, pickLabel = new Label(), "地物图层", layerSelector, pickHelp = new HelpButtion());
			Row(extentBodyPanel, null, null, pickButton = new Button { Text = "检查图层" }, null);
			Row(extentBodyPanel, null, null, removeButton = new Button { Text = "恢复默认" }, null);
			pickButton.Click += OnCheckLayers;
			defaultExtentPanel = extentBodyPanel; originPanel = extentBodyPanel;

			// 3 界址线与界址点
			layerTitle = Body(extraTab, out boundaryPanel);
			Row(boundaryPanel, boundaryOffsetLabel = new Label(), "界址线内外推", boundaryOffsetBox = new TextBox(), boundaryOffsetHelp = new HelpButtion());
			Row(boundaryPanel, boundaryToleranceLabel = new Label(), "界址线容差", boundaryToleranceBox = new TextBox(), boundaryHelp = new HelpButtion());
			Row(boundaryPanel, decimalsLabel = new Label(), "统编界址点号起始", pointNumberBox = new TextBox(), null);
			Row(boundaryPanel, null, null, applyButton = new Button { Text = "恢复默认" }, null);
			layerPanel = boundaryPanel;

			// 4 自然幢排序
			sortTitle = Body(sortTab, out radioPanel);
			Row(radioPanel, radioLabel = new Label(), "排序", sortDescRadio = new RadioButton(), null);
			Row(radioPanel, null, null, sortAscRadio = new RadioButton(), null);
			Row(radioPanel, null, null, sortNoneRadio = new RadioButton(), null);

			// 5 自然幢编号，右键菜单改建筑结构
			helpTitle = Body(ownerTab, out groupPanel);
			Row(groupPanel, null, "编号方式", defaultRadio = new RadioButton { Text = "默认" }, null);
			Row(groupPanel, null, null, zrzTypeTwoRadio = new RadioButton { Text = "方式二" }, null);
			Row(groupPanel, null, null, zrzTypeThreeRadio = new RadioButton { Text = "方式三" }, null);
			Row(groupPanel, null, null, zrzNoneRadio = new RadioButton { Text = "不编号" }, null);
			Row(groupPanel, null, "", zrzTypeFiveRadio = new RadioButton { Text = "按字段" }, null);
			Row(groupPanel, null, "自然幢字段", zrzCombo = new ComboBox(), null);
			Row(groupPanel, null, null, zrzTypeSixRadio = new RadioButton { Text = "方式六" }, null);
			nodeMenu = new ContextMenuStrip(components);
			nodeMenu.Items.AddRange(new ToolStripItem[] {
				expandAllItem = new ToolStripMenuItem(StringTable.StringTable.GetStringByToken(7382), null, OnStructureItem1Click),
				collapseAllItem = new ToolStripMenuItem(StringTable.StringTable.GetStringByToken(7372), null, OnStructureItem2Click),
				checkAllItem = new ToolStripMenuItem(StringTable.StringTable.GetStringByToken(7404), null, OnStructureItem3Click),
				uncheckAllItem = new ToolStripMenuItem(StringTable.StringTable.GetStringByToken(7422), null, OnStructureItem4Click),
				renameItem = new ToolStripMenuItem(StringTable.StringTable.GetStringByToken(7434), null, OnStructureItem5Click),
				deleteItem = new ToolStripMenuItem(StringTable.StringTable.GetStringByToken(7446), null, OnStructureItem6Click) });
			nodeTree = new SkyTree { Size = new Size(420, 160), ImageList = nodeIcons };
			Row(groupPanel, notesLabel = new Label(), "建筑结构", nodeTree, nodeMenuHelp = new HelpButtion());
			Row(groupPanel, null, null, exportButton = new Button { Text = "恢复默认" }, exportHelp = new HelpButtion());
			notesPanel = groupPanel; decimalsPanel = groupPanel;

			// 6 图幅号
			layerSettingsView = new ConfigPanels.SplitSettingsPanel { Dock = DockStyle.Fill };
			treeTab.Controls.Add(layerSettingsView);

			// 下方按钮
			var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
			bottom.Controls.AddRange(new Control[] {
				closeButton = new Button { Text = "关闭" }, titleButton = new Button { AutoSize = true },
				extendButton = new Button { Text = "应用", AutoSize = true }, moveDownButton = new Button { Text = "另存设置", AutoSize = true },
				moveUpButton = new Button { Text = "打开设置", AutoSize = true }, loadButton = new Button { Text = "载入默认", AutoSize = true },
				applyAllButton = new Button { Text = "界址线标签", AutoSize = true }, applyButton2 = new Button { Text = "自然幢标签", AutoSize = true },
				fourSidesButton = new Button { Text = "宗地标签", AutoSize = true }, sortUpButton = new Button { Text = "反馈", AutoSize = true },
				helpTipButton = new Button { Text = "?", Width = 30 } });
			titleButton.Click += OnOkClick;
			closeButton.Click += (s, e) => Close();
			extendButton.Click += OnTabRefresh;
			moveUpButton.Click += OnOpenFileClick;
			moveDownButton.Click += OnSaveFileClick;
			loadButton.Click += OnLoadTipClick;
			applyAllButton.Click += OnLabButtonClick;
			applyButton2.Click += OnApplyClick;
			fourSidesButton.Click += OnOtherButtonClick;
			sortUpButton.Click += OnFeedbackClick;
			helpTipButton.Click += ShowHelpTip;
			Controls.Add(mainSplit);
			Controls.Add(bottom);
			mainSplit.BringToFront();
		}

		private static TabPage Page(string text)
		{
			return new TabPage(text);
		}

		// 页的内容：一个带标题的面板，里面是 body
		private static SkyTitlePanel Body(TabPage page, out SkyPanel body)
		{
			var title = new SkyTitlePanel { TitleText = page.Text, Dock = DockStyle.Fill, AutoScroll = true };
			body = new SkyPanel { Location = new Point(0, 30), Size = new Size(560, 0), AutoSize = true };
			title.AllCon = body;
			title.Controls.Add(body);
			page.Controls.Add(title);
			return title;
		}

		// 一行：说明、输入控件、帮助按钮，从上往下排
		private static void Row(SkyPanel body, Label label, string text, Control box, HelpButtion help)
		{
			int y = 8;
			foreach (Control c in body.Controls) y = Math.Max(y, c.Bottom + 6);
			if (label != null || text != null)
			{
				label = label ?? new Label();
				label.Text = text ?? "";
				label.Location = new Point(8, y + 3);
				label.AutoSize = true;
				body.Controls.Add(label);
			}
			box.Location = new Point(130, y);
			if (box is TextBox || box is ComboBox) box.Width = 260;
			if (box is CheckBox || box is RadioButton) box.AutoSize = true;
			body.Controls.Add(box);
			if (help != null)
			{
				help.HelpCon = box;
				help.Location = new Point(box.Right + 6, y);
				body.Controls.Add(help);
			}
		}
	}
}
