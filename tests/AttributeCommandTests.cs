using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using LanriNex.Engine.DatError;
using LanriNex.Tool;
using SkyGe.GisBase;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

/// <summary>The 属性处理 and 拓扑检查 commands, run by their 默认命令 with their dialogs filled and confirmed.</summary>
public class AttributeCommandTests
{
	// A new drawing: 10x10 squares on 地块 at x = 0, 20, ... with the given fields, and texts (layer 注记) at the given points.
	static List<ObjectId> Drawing(Dictionary<string, string>[] fields, params (string text, double x, double y)[] texts)
	{
		Cad.Start();
		AcadApp.DocumentManager.Add(null);
		o.d.layer.CreateLayer_("地块", "注记");
		var ids = new List<ObjectId>();
		o.t(t =>
		{
			for (int i = 0; i < fields.Length; i++)
			{
				var pl = new Polyline { Closed = true, Layer = "地块" };
				foreach (var (dx, dy) in new[] { (0, 0), (10, 0), (10, 10), (0, 10) })
				{
					pl.AddVertexAt(pl.NumberOfVertices, new Point2d(20 * i + dx, dy), 0, 0, 0);
				}
				ids.Add(o.AddEn_(pl));
				var dat = new ObjDat(pl, false, true);
				foreach (var f in fields[i])
				{
					dat.zd.SetZDvalue(f.Key, f.Value);
				}
				dat.zd.SaveObjZD_();
			}
			foreach (var (text, x, y) in texts)
			{
				o.AddEn_(new DBText { TextString = text, Position = new Point3d(x, y, 0), Layer = "注记" });
			}
		});
		return ids;
	}

	static Dictionary<string, string> F(params string[] kv)
	{
		var d = new Dictionary<string, string>();
		for (int i = 0; i + 1 < kv.Length; i += 2)
		{
			d[kv[i]] = kv[i + 1];
		}
		return d;
	}

	static string Field(ObjectId id, string name)
	{
		string v = null;
		o.t(t => v = new ObjDat(o.GetEn_(id, OpenMode.ForRead), false, true).zd.GetZDvalue(name, null, CADCode.All));
		return v;
	}

	static string Layer(ObjectId id)
	{
		string v = null;
		o.t(t => v = o.GetEn_(id, OpenMode.ForRead).Layer);
		return v;
	}

	// When the dialog T opens, fill it and confirm it.
	static void OnDialog<T>(Action<T> fill, Action<T> confirm = null) where T : Form
	{
		Cad.OnDialog<T>(f =>
		{
			fill(f);
			(confirm ?? (x => ((FieldForm)(Form)x).okButton.PerformClick()))(f);
		});
	}

	[Fact]
	public void PlfsxWritesTheFieldToEverySelectedObject()
	{
		var ids = Drawing(new[] { F(), F("权利人", "李四") });
		OnDialog<IdListForm>(f => { f.fieldBox.Text = "权利人"; f.valueBox.Text = "张三"; });
		Cad.Run("plfsx", "ALL");
		Assert.All(ids, id => Assert.Equal("张三", Field(id, "权利人")));
	}

	[Fact]
	public void TpsxWritesTheTextInsideEachPolygon()
	{
		var ids = Drawing(new[] { F(), F() }, ("A1", 5, 5));
		OnDialog<PropertyForm>(f => { f.textLayerBox.Text = "注记"; f.polygonLayerBox.Text = "地块"; f.fieldBox.Text = "宗地号"; });
		Cad.Run("tpsx");
		Assert.Equal("A1", Field(ids[0], "宗地号"));
		Assert.Null(Field(ids[1], "宗地号"));
	}

	[Fact]
	public void JlsxListsPolygonsWithoutATextAndWritesTheNearestText()
	{
		var ids = Drawing(new[] { F("宗地号", ""), F("宗地号", "") }, ("A1", 5, 5), ("B2", 33, 5));
		Cad.Run("jlsx", "ALL");
		Assert.Equal(4, ViewCon.errorList.Count);
		Assert.Empty(ViewCon.errorList[0].body);
		Assert.Empty(ViewCon.errorList[1].body);
		OnDialog<LayerNameForm>(f => f.fieldBox.Text = "宗地号");
		Cad.Messages.Clear();
		FindButton("屏蔽提示").PerformClick();
		Assert.Contains("属性赋值完成。", Cad.Messages);
		Assert.Equal("A1", Field(ids[0], "宗地号"));
		Assert.Equal("B2", Field(ids[1], "宗地号"));
	}

	static Button FindButton(string text)
	{
		return Application.OpenForms.Cast<Form>().SelectMany(f => All(f)).OfType<Button>().Last(b => b.Text == text);
	}

	static IEnumerable<Control> All(Control c)
	{
		return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
	}

	[Fact]
	public void XlsdrWritesTheRowWhoseKeyMatches()
	{
		var ids = Drawing(new[] { F("编号", "1"), F("编号", "2") });
		string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
		var book = new NPOI.XSSF.UserModel.XSSFWorkbook();
		var sheet = book.CreateSheet("表");
		var row1 = sheet.CreateRow(1);
		row1.CreateCell(0).SetCellValue("2");
		row1.CreateCell(1).SetCellValue("王五");
		var row0 = sheet.CreateRow(0);
		row0.CreateCell(0).SetCellValue("编号");
		row0.CreateCell(1).SetCellValue("权利人");
		using (var s = File.Create(file)) book.Write(s);
		OnDialog<ExcelImportForm>(f => { f.fileBox.Text = file; f.layerBox.Text = "地块"; f.keyBox.Text = "编号"; });
		Cad.Run("xlsdr");
		Assert.Null(Field(ids[0], "权利人"));
		Assert.Equal("王五", Field(ids[1], "权利人"));
	}

	[Fact]
	public void ZdsxWritesTheValuesEnteredInTheGrid()
	{
		var ids = Drawing(new[] { F(), F() });
		OnDialog<BatchEntryForm>(f => { f.layerBox.Text = "地块"; f.fieldBox.Text = "地类"; f.Read(); f.grid.Sort(f.grid.Columns[0], System.ComponentModel.ListSortDirection.Descending); f.grid.Rows[0].Cells[1].Value = "耕地"; });   // sorted: the second parcel first
		Cad.Run("zdsx");
		Assert.Equal("", Field(ids[0], "地类"));
		Assert.Equal("耕地", Field(ids[1], "地类"));
	}

	[Fact]
	public void DqfxqCopiesTheBigAreasFieldsToTheSmallAreasInside()
	{
		var ids = Drawing(new[] { F("村名", "甲"), F("村名", "乙") });
		o.d.layer.CreateLayer_("大区");
		o.t(t =>
		{
			var big = new Polyline { Closed = true, Layer = "大区" };
			foreach (var (x, y) in new[] { (-1, -1), (12, -1), (12, 12), (-1, 12) })
			{
				big.AddVertexAt(big.NumberOfVertices, new Point2d(x, y), 0, 0, 0);
			}
			o.AddEn_(big);
			var dat = new ObjDat(big, false, true);
			dat.zd.SetZDvalue("村名", "丙");
			dat.zd.SaveObjZD_();
		});
		OnDialog<MappingForm>(f => { f.bigLayerBox.Text = "大区"; f.smallLayerBox.Text = "地块"; });
		Cad.Run("dqfxq");
		Assert.Equal("丙", Field(ids[0], "村名"));
		Assert.Equal("乙", Field(ids[1], "村名"));
	}

	[Fact]
	public void PltcMovesEachObjectToTheLayerNamedByItsValue()
	{
		var ids = Drawing(new[] { F("用途", "住宅"), F("用途", "商业"), F() });
		o.c.保存路径 = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		o.c.tool_lay分组图层 = new List<string> { "地块" };
		OnDialog<LayerPicker.LayerPickerForm>(f => { }, f => ((Button)typeof(LayerPicker.LayerPickerForm).GetField("run", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).PerformClick());
		OnDialog<GroupLayerForm>(f => f.fieldBox.Text = "用途");
		Cad.Run("pltc");
		Assert.Equal(new[] { "住宅", "商业", "地块" }, ids.Select(Layer));
	}

	[Fact]
	public void PlbjMovesTheObjectsWhoseFieldMatches()
	{
		var ids = Drawing(new[] { F("状态", "待查"), F("状态", "已查") });
		OnDialog<BatchAttributeForm>(f => { f.fieldBox.Text = "状态"; f.valueBox.Text = "待查"; f.layerBox.Text = "待查图层"; });
		Cad.Run("plbj", "ALL");
		Assert.Equal(new[] { "待查图层", "地块" }, ids.Select(Layer));
	}

	[Fact]
	public void TpjcListsOpenSelfCrossingAndOverlappingPolylines()
	{
		Drawing(new[] { F(), F() });
		o.t(t =>
		{
			var pl = new Polyline { Closed = true, Layer = "地块" };
			foreach (var (x, y) in new[] { (5, 5), (15, 5), (15, 8), (5, 8) })
			{
				pl.AddVertexAt(pl.NumberOfVertices, new Point2d(x, y), 0, 0, 0);
			}
			o.AddEn_(pl);
			var open = new Polyline { Layer = "地块" };
			open.AddVertexAt(0, new Point2d(50, 0), 0, 0, 0);
			open.AddVertexAt(1, new Point2d(60, 0), 0, 0, 0);
			o.AddEn_(open);
		});
		OnDialog<TopologyForms.PolylineTopologyForm>(f => f.layerBox.Text = "地块");
		Cad.Run("tpjc");
		Assert.Equal(new[] { 1, 0, 1 }, ViewCon.errorList.Select(n => n.body.Count));
	}

	[Fact]
	public void BhjcListsTextsOutsideAndPolygonsWithNoneOrMany()
	{
		Drawing(new[] { F(), F(), F() }, ("A", 2, 2), ("B", 8, 8), ("C", 25, 5), ("D", 100, 100));
		OnDialog<ContainmentForms.CurrentForm>(f => { f.polygonLayerBox.Text = "地块"; f.textLayerBox.Text = "注记"; });
		Cad.Run("bhjc");
		Assert.Equal(new[] { 1, 1, 1 }, ViewCon.errorList.Select(n => n.body.Count));
		Assert.Equal("D", ViewCon.errorList[0].body[0].obj.zd.Text);
	}

	[Fact]
	public void BoundaryLinesCloseTheRingOnlyForClosedPolylines()
	{
		var ps = new List<BoundaryPoint> { new BoundaryPoint(0, 0), new BoundaryPoint(1, 0), new BoundaryPoint(1, 1) };
		var ver = new ObjVer(ps) { isClosed = true };
		Assert.Equal(3, ver.ReadJZX(true).Count);
		ver.isClosed = false;
		Assert.Equal(2, ver.ReadJZX(true).Count);
	}

	[Fact]
	public void RelationsByNameCountTheirObjects()
	{
		var a = new ObjDat();
		var b = new ObjDat();
		a.par.Add("小区-宗地关系", b);
		Assert.Equal(1, a.par.GetObjRef("小区-宗地关系").Cout);
		Assert.Same(b, a.par.GetObjRef("小区-宗地关系").oneObj);
		Assert.Null(a.body.GetObjRef("小区-宗地关系").oneObj);
	}
}
