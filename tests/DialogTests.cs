using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using RalvoDor;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

/// <summary>
/// The dialogs open on the test's display and are driven through their buttons, as their callers use them.
/// </summary>
public class DialogTests
{
	static T Field<T>(object form, string name) =>
		(T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);

	static T Shown<T>(T form) where T : Form
	{
		form.Show();
		return form;
	}

	/// <summary>Puts the layers in the drawing and starts from fresh settings saved to a temporary file.</summary>
	static void Drawing(string[] fw, string[] qs, string[] zrz)
	{
		Database db = AcadApp.DocumentManager.MdiActiveDocument.Database;
		using (Transaction tr = db.TransactionManager.StartTransaction())
		{
			var table = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForWrite);
			foreach (string name in new[] { "房屋", "权属", "自然幢" })
			{
				if (!table.Has(name))
				{
					table.Add(new LayerTableRecord { Name = name });
				}
			}
			tr.Commit();
		}
		AppHost.AppContext = new 记忆 { 保存路径 = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) };
		AppHost.AppContext.layer_fw.AddRange(fw);
		AppHost.AppContext.layer_qs.AddRange(qs);
		AppHost.AppContext.zrzLayers.AddRange(zrz);
	}

	[Fact]
	public void LayerDialogRefusesALayerThatIsBothHouseAndOwnership()
	{
		Drawing(new[] { "房屋" }, new[] { "房屋", "权属" }, new[] { "自然幢" });
		using (var form = Shown(new LayerSelection.LayerSelectForm("统一图层配置", "", "确定")))
		{
			form.OkButton.PerformClick();
			Assert.False(form.isOK);
			Assert.True(form.Visible);
			Assert.False(File.Exists(AppHost.AppContext.保存路径));
		}
	}

	[Fact]
	public void LayerDialogSavesTheLayersTickedInTheDrawing()
	{
		Drawing(new[] { "房屋" }, new[] { "权属", "不在图中" }, new[] { "自然幢" });
		using (var form = Shown(new LayerSelection.LayerSelectForm("统一图层配置", "", "确定")))
		{
			form.OkButton.PerformClick();
			Assert.True(form.isOK);
			Assert.Equal(new[] { "权属" }, AppHost.AppContext.layer_qs);
			Assert.Equal(new[] { "房屋" }, 序列化支持.读<记忆>(AppHost.AppContext.保存路径).layer_fw);
		}
	}

	[Fact]
	public void ItemPickerRefusesAnEmptyChoiceAndReturnsTheTrimmedOne()
	{
		using (var form = Shown(new ItemPicker.ItemPickerForm(new System.Collections.Generic.List<string> { "甲", "乙" })))
		{
			var button = Field<Button>(form, "confirmButton");
			button.PerformClick();
			Assert.False(form.Confirmed);
			Field<ComboBox>(form, "comboBox").Text = " 乙 ";
			button.PerformClick();
			Assert.True(form.Confirmed);
			Assert.Equal("乙", form.SelectedValue);
		}
	}

	[Fact]
	public void SumInputSplitsTheFloorCodeAndRefusesZero()
	{
		using (var form = Shown(new SumInputDialogs.SumInputForm("0")))
		{
			var ok = Field<Button>(form, "okButton");
			ok.PerformClick();
			Assert.False(form.hasChanged);
			Field<TextBox>(form, "valueTextBox").Text = "3.";   // no second part
			ok.PerformClick();
			Assert.False(form.hasChanged);
			Field<TextBox>(form, "valueTextBox").Text = "3.2";
			ok.PerformClick();
			Assert.True(form.hasChanged);
			Assert.Equal("3.2", form.lastInput);
			Assert.Equal(new[] { 3, 2, 5 }, new[] { form.firstOperand, form.secondOperand, form.sum });
		}
	}

	[Fact]
	public void SumInputJoinsThePartsIntoTheFloorCode()
	{
		using (var form = Shown(new SumInputDialogs.SumInputForm("1")))
		{
			Field<TextBox>(form, "secondTextBox").Text = "2";
			Assert.Equal("1.2", Field<TextBox>(form, "valueTextBox").Text);
			Field<Button>(form, "okButton").PerformClick();
			Assert.True(form.hasChanged);
			Assert.Equal(new[] { 1, 2, 3 }, new[] { form.firstOperand, form.secondOperand, form.sum });
		}
	}

	[Fact]
	public void TextWrapInsertsAtTheCaret()
	{
		using (var form = Shown(new TextWrapper.TextWrapForm("ab")))
		{
			var box = Field<TextBox>(form, "textBox");
			box.SelectionStart = 1;
			Field<Button>(form, "insertButton1").PerformClick();
			Field<Button>(form, "okButton").PerformClick();
			Assert.True(form.DialogAccepted);
			Assert.Equal("a" + StringTable.StringTable.GetStringByToken(24660) + "b", form.ResultText);
		}
	}

	[Fact]
	public void TextInputInsertsTheChosenTagAndRemembersTheText()
	{
		Drawing(new string[0], new string[0], new string[0]);
		AppHost.AppContext.TongShe文本 = "ab";
		using (var form = Shown(new App.TextInput.TextInputForm(new System.Collections.Generic.List<string> { "[层数]" })))
		{
			Field<TextBox>(form, "_txtText").SelectionStart = 1;
			Field<ComboBox>(form, "_cboBeiZhu").SelectedIndex = 0;
			Field<Button>(form, "_btnOK").PerformClick();
			Assert.True(form.IsConfirmed);
			Assert.Equal("a[层数]b", form.SavedText);
			Assert.Equal("a[层数]b", 序列化支持.读<记忆>(AppHost.AppContext.保存路径).TongShe文本);
		}
	}

	[Fact]
	public void FieldReferenceTakesOnlyAFieldOfTheListOrNone()
	{
		var field = new 字段项("", "宗地代码", "", "", "", default(autoType), "");
		using (var form = Shown(new FieldEditing.FieldReferenceForm(field, new System.Collections.Generic.List<string> { "权利人", "坐落" })))
		{
			var box = Field<ComboBox>(form, "referenceComboBox");
			box.Text = "不在表中";
			Field<Button>(form, "okButton").PerformClick();
			Assert.False(form.isOK);
			box.Text = "坐落";
			Field<Button>(form, "okButton").PerformClick();
			Assert.True(form.isOK);
			Assert.Equal("坐落", form.SelectedReference);
		}
	}

	[Fact]
	public void LabInputReturnsTheTextAndParseFlagAndRemembersThem()
	{
		Drawing(new string[0], new string[0], new string[0]);
		using (var form = Shown(new LabInput.LabInputForm()))
		{
			form.LoadLab(new CoreSYS2.AreaReport3(new System.Collections.Generic.List<CoreSYS2.DataLabel> { new CoreSYS2.DataLabel("层数", "3") }));
			form.MapView.textBox1.Text = "[层数]层";
			Field<CheckBox>(form, "executeLabelCheckBox").Checked = true;
			Field<Button>(form, "okButton").PerformClick();
			Assert.True(form.Confirmed && form.ParseRequested);
			Assert.Equal("[层数]层", form.InputText);
			var saved = 序列化支持.读<记忆>(AppHost.AppContext.保存路径);
			Assert.Equal("[层数]层", saved.TongShe文本);
			Assert.True(saved.TongShe解析 && saved.TongShe执行标签);
		}
	}

	[Fact]
	public void DrawLayerSettingsRefuseNoLayerAndSaveTheLayerAndClearFlag()
	{
		Drawing(new string[0], new string[0], new string[0]);
		AppHost.AppContext.zrz绘制前清空 = true;
		using (var form = Shown(new LayerSettings.LayerSettingsForm()))
		{
			Assert.True(Field<CheckBox>(form, "clearCheckBox").Checked);   // the saved flag is shown
			var box = Field<ComboBox>(form, "layerComboBox");
			Assert.Equal("自然幢", box.Text);
			box.Text = " ";
			Field<Button>(form, "okButton").PerformClick();
			Assert.False(form.accepted);
			box.Text = "幢 ";
			Field<CheckBox>(form, "clearCheckBox").Checked = true;
			Field<Button>(form, "okButton").PerformClick();
			Assert.True(form.accepted);
			var saved = 序列化支持.读<记忆>(AppHost.AppContext.保存路径);
			Assert.Equal("幢", saved.zrz绘制图层);
			Assert.True(saved.zrz绘制前清空);
		}
	}

	[Fact]
	public void HouseLayerSettingsRefuseNoLayerAndSaveTheTicked()
	{
		Drawing(new string[0], new string[0], new string[0]);
		using (var form = Shown(new App.LayerSettings.LayerSettingsForm()))
		{
			var ok = Field<Button>(form, "btOk");
			ok.PerformClick();
			Assert.False(form.isOK);
			Field<SuperExcel.LaySelsViewTitle>(form, "layerview1").SelCheck(true, new[] { "自然幢" });
			ok.PerformClick();
			Assert.True(form.isOK);
			Assert.Equal(new[] { "自然幢" }, 序列化支持.读<记忆>(AppHost.AppContext.保存路径).layer_fw);
		}
	}

	[Fact]
	public void HouseLayerSettingsKeepTheSavedOptions()
	{
		Drawing(new[] { "自然幢" }, new string[0], new string[0]);
		AppHost.AppContext.fw1_禁用重叠检查 = true;
		AppHost.AppContext.fw重构为顺时针 = false;
		using (var form = Shown(new App.LayerSettings.LayerSettingsForm()))
		{
			Assert.False(Field<CheckBox>(form, "ckOverlapCheck").Checked);
			Field<Button>(form, "btOk").PerformClick();
			Assert.True(form.isOK);
			var saved = 序列化支持.读<记忆>(AppHost.AppContext.保存路径);
			Assert.True(saved.fw1_禁用重叠检查);
			Assert.False(saved.fw重构为顺时针);
		}
	}

	[Fact]
	public void SummaryLayerDialogRefusesNoLayerAndLoadsTheDefault()
	{
		Drawing(new string[0], new string[0], new string[0]);
		using (var form = Shown(new LayerSelectionForms.LayerSelectForm()))
		{
			var button = Field<Button>(form, "loadDefaultButton");
			button.PerformClick();
			Assert.False(form.isOK);
			Assert.False(form.isLoadDefault);
			Field<SuperExcel.LaySelsView>(form, "layerSelsView").SelCheck(true, new[] { "房屋" });
			button.PerformClick();
			Assert.True(form.isOK && form.isLoadDefault);
			Assert.Equal(new[] { "房屋" }, 序列化支持.读<记忆>(AppHost.AppContext.保存路径).layer_fw);
		}
	}

	[Fact]
	public void MultiMapLayerDialogRefusesALayerInBothLists()
	{
		Drawing(new[] { "房屋" }, new[] { "房屋", "权属" }, new string[0]);
		using (var form = Shown(new LayerSelection4.LayerSelectForm()))
		{
			var ok = Field<Button>(form, "okButton");
			ok.PerformClick();
			Assert.False(form.isOK || form.IsConfirmed);
			Field<SuperExcel.LaySelsViewTitle>(form, "layersView").SelCheck(false, new[] { "房屋" });
			ok.PerformClick();
			Assert.True(form.isOK && form.IsConfirmed);
			var saved = 序列化支持.读<记忆>(AppHost.AppContext.保存路径);
			Assert.Equal(new[] { "权属" }, saved.layer_qs);
			Assert.Equal(new[] { "房屋" }, saved.layer_fw);
		}
	}

	[Fact]
	public void DrawSettingsDialogShowsTheSheetNumberSettings()
	{
		Drawing(new[] { "房屋" }, new[] { "权属" }, new[] { "自然幢" });
		AppHost.AppContext.TFH分幅大小X = 500;
		// as the parcel loader opens it: the lists of the checked objects first, then the dialog
		var none = new System.Collections.Generic.List<SkyGIS.Engine.CadDatOp.ObjDat>();
		using (var form = new ParcelDrawingSettings.ParcelDrawSettingsForm())
		{
			form.LoadLists(none, none, none);
			form.Show();
			Application.DoEvents();
			var panel = Field<ConfigPanels.SplitSettingsPanel>(form, "layerSettingsView");
			Assert.Equal("500", Field<TextBox>(panel, "xSheetSizeTextBox").Text);
		}
	}

	[Fact]
	public void AreaFactorPickerListsEachFormulaAndDeletesTheSelected()
	{
		using (var form = new Form())
		{
			var picker = new TreeSearchForms.TreeSearchForm();
			form.Controls.Add(picker);
			form.Show();
			picker.ApplyFilter("0.5;1");
			var tree = Field<CoreUI.SkyTree>(picker, "resultTree");
			Assert.Equal(2, tree.Nodes.Count);
			tree.SelectedNode = tree.Nodes[0];
			Field<Button>(picker, "deleteButton").PerformClick();
			Assert.Equal("1", picker.GetLastQuery());
			Assert.Single(tree.Nodes);
		}
	}

	[Fact]
	public void BuildingTypeEditorRefusesAUsedCodeAndKeepsTheCoefficient()
	{
		BuildingTypeTests.Library();
		var house = new jzw建筑物 { lx类型 = jzwType.房屋, dm代码 = "141101", mc名称 = "新房", mjxs面积系数 = "1" };
		using (var form = Shown(new ParcelAttributeEditor.ParcelAttributeForm(true, house)))
		{
			var ok = Field<Button>(form, "okButton");
			ok.PerformClick();
			Assert.False(form.ownershipChanged);
			Assert.Equal("1", house.mjxs面积系数);
			Field<TextBox>(form, "codeTextBox").Text = "999999";
			ok.PerformClick();
			Assert.True(form.ownershipChanged);
			Assert.Equal(new[] { "999999", jzwType.房屋, "1" }, new[] { house.dm代码, house.lx类型, house.mjxs面积系数 });
		}
	}

	[Fact]
	public void BuildingManagerAddsATypeAndSavesTheLibrary()
	{
		BuildingTypeTests.Library();
		System.EventHandler fill = Cad.OnDialog<ParcelAttributeEditor.ParcelAttributeForm>(editor =>
		{
			Field<TextBox>(editor, "codeTextBox").Text = "999999";
			Field<TextBox>(editor, "nameTextBox").Text = "新房";
			Field<Button>(editor, "okButton").PerformClick();
			if (!editor.IsDisposed) editor.Close();
		});
		using (var form = Shown(new ParcelBuildingEditor.BuildingManagerForm()))
		{
			Field<Button>(form, "button1").PerformClick();
			Application.Idle -= fill;
			var saved = 序列化支持.读<记忆>(AppHost.AppContext.保存路径).jz建筑;
			Assert.Equal("新房", saved.Get代码转名称("999999"));
			Assert.True(saved.Is是否房屋("999999"));
		}
	}

	[Fact]
	public void BuildingManagerMovesATypeDown()
	{
		jz建筑 jz = BuildingTypeTests.Library();
		jzw建筑物 first = jz.qb全部.First(t => t.lx类型 == jzwType.房屋);
		jzw建筑物 second = first.copy();
		second.dm代码 = "141102";
		jz.qb全部.Add(second);
		using (var form = Shown(new ParcelBuildingEditor.BuildingManagerForm()))
		{
			var tree = Field<CoreUI.SkyTree>(form, "natch");
			form.GetType().GetField("skyTree1", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, tree);
			tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(t => t.Nodes.Cast<TreeNode>())
				.First(t => t.Tag is System.Collections.Generic.List<jzw建筑物> tag && tag[0] == first);
			form.GetType().GetMethod("下移ToolStripMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null });
			Assert.True(jz.qb全部.IndexOf(second) < jz.qb全部.IndexOf(first));
		}
	}
}
