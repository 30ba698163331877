using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using CoreSYS;
using CSScriptLibrary;
using RalvoDor;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

public class EngineTests
{
	[Fact]
	public void ScriptStandInCompilesAndRunsAClass()
	{
		string code = "namespace S { public class Twice { public int Of(int x) { return x * 2; } } }";
		Assert.True(System.IO.File.Exists(CSScript.CompileCode(code, null, false)));
		using (var helper = new AsmHelper(CSScript.LoadCode(code)))
		{
			object twice = helper.CreateObject("S.Twice");
			Assert.Equal(42, twice.GetType().GetMethod("Of").Invoke(twice, new object[] { 21 }));
		}
	}

	[Fact]
	public void GroupingKeepsFirstSeenOrderAndDuplicatesGoByKey()
	{
		var words = new List<string> { "b1", "a1", "b2", "c1", "a2" };
		List<List<string>> byPair = DatServices.fz分组(words, (x, y) => x[0] == y[0]);
		Assert.Equal(new[] { "b1,b2", "a1,a2", "c1" }, byPair.Select(g => string.Join(",", g)));
		Assert.Equal(byPair, DatServices.fz分组(words, w => w[0]));
		Assert.Equal(new[] { "b1", "a1", "c1" }, DatServices.sc删除重复(words, w => w[0]));
		Assert.Equal(new[] { "b1", "a1", "c1" }, words.Distinct(w => w[0]));
	}

	[Fact]
	public void SortSkyPutsTheGreaterAfterAndKeepsTiesInOrder()
	{
		var items = new List<(int n, string tag)> { (3, "x"), (1, "a"), (3, "y"), (2, "b") };
		items.SortSky((a, b) => a.n > b.n);
		Assert.Equal("abxy", string.Concat(items.Select(t => t.tag)));
		items.SortSky((a, b) => b.n.CompareTo(a.n));
		Assert.Equal("xyba", string.Concat(items.Select(t => t.tag)));
	}

	[Theory]
	[InlineData("JC007", "JC", "007", 7)]
	[InlineData("12", "", "12", 12)]
	[InlineData("东区", "东区", "", -1)]
	public void NumberingTextSplitsIntoPrefixAndNumber(string text, string prefix, string number, long sort)
	{
		YZ.TextToTextOrNum(text, out string p, out string n);
		Assert.Equal((prefix, number), (p, n));
		Assert.Equal(sort, YZ.TextToNum(text));
		if (n != "")
		{
			Assert.Equal(p + n, p + Z.NumToText(int.Parse(n), n.Length, "r"));
		}
	}

	[Theory]
	[InlineData("320102", @"\d{6}", true)]
	[InlineData("32010", @"\d{6}", false)]
	[InlineData("任意", "", true)]
	public void TextIsCheckedAgainstItsRule(string text, string rule, bool ok)
	{
		Assert.Equal(ok, TextYZ.YZ(text, rule));
	}

	[Fact]
	public void FieldTypeNamesRoundTrip()
	{
		foreach (string name in enumOp.EnumToListForString(autoType.只读字段))
		{
			Assert.Equal(name, enumOp.TextToEnum<autoType>(name).ToString());
		}
	}

	[Fact]
	public void LayersAreHiddenAndShownByName()
	{
		Database db = AcadApp.DocumentManager.Add(null).Database;
		using (Transaction tr = db.TransactionManager.StartTransaction())
		{
			var table = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForWrite);
			table.Add(new LayerTableRecord { Name = "宗地" });
			table.Add(new LayerTableRecord { Name = "房屋" });
			tr.Commit();
		}
		cad.图层.隐藏(cad.图层.名称集.ToArray());
		cad.图层.显示("房屋");
		using (Transaction tr = db.TransactionManager.StartTransaction())
		{
			var table = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
			Assert.Equal(new[] { "房屋" }, table.Cast<ObjectId>().Select(id => (LayerTableRecord)tr.GetObject(id, OpenMode.ForRead)).Where(l => !l.IsOff).Select(l => l.Name));
		}
	}

	[Fact]
	public void SettingsSurviveSaveAndReload()
	{
		Cad.Start();
		AppHost.zd字典.dats.Add(new 字典 { 名称 = "土地用途", dats = new List<字典项> { new 字典项 { 编码 = "0701", 名称 = "城镇住宅用地" } } });
		AppHost.zd字典.保存();
		AppHost.读取字典();
		Assert.Equal("城镇住宅用地", AppHost.zd字典.GetObj("土地用途").dats[0].名称);
		AppHost.zd字典.dats.RemoveAll(d => d.名称 == "土地用途");
		AppHost.zd字典.保存();
	}

	[Fact]
	public void TokensGiveTheirTextOrTheirNumber()
	{
		Assert.Equal("/数据/字典.LOG", StringTable.StringTable.GetStringByToken(31840));
		Assert.Equal("31841", StringTable.StringTable.GetStringByToken(31841));
	}
}
