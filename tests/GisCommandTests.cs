using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using LanriNex.Engine.CadDatOp;
using RalvoDor;
using SkyGe;
using SkyGe.GisBase;
using SkyGe.GisVer;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

public class GisCommandTests
{
	// A fresh drawing and fresh settings saved to a temporary file.
	static void Drawing()
	{
		Cad.Start();
		AcadApp.DocumentManager.Add(null);
		AppHost.AppContext = new 记忆 { 保存路径 = Temp() + ".LOG" };
	}

	static string Temp() => Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

	// A square polyline of side s at (x, y) with the given fields.
	static Polyline Square(string layer, double x, double y, double s, bool closed = true, params (string, string)[] fields)
	{
		o.d.layer.CreateLayer_(layer);
		var pl = new Polyline { Closed = closed, Layer = layer };
		foreach (var (dx, dy) in new[] { (0, 0), (s, 0), (s, s), (0, s) })
		{
			pl.AddVertexAt(pl.NumberOfVertices, new Point2d(x + dx, y + dy), 0, 0, 0);
		}
		o.t(t => o.AddEn_(pl));
		var dat = new ObjDat(pl, false, true);
		foreach (var (n, v) in fields)
		{
			dat.zd.SetZDvalue(n, v);
		}
		dat.zd.SaveObjZD_();
		return pl;
	}

	static string Field(Entity en, string name) => new ObjDat(en, false, true).zd.GetZDvalue(name, null, CADCode.All);

	static string Handles(params Entity[] ens) => string.Join(" ", ens.Select(e => e.Handle.ToString()));

	static List<Group> Groups()
	{
		var list = new List<Group>();
		o.t(x =>
		{
			var t = (Transaction)x;
			foreach (var e in (DBDictionary)t.GetObject(o.db.GroupDictionaryId, OpenMode.ForRead))
			{
				list.Add((Group)t.GetObject(e.Value, OpenMode.ForRead));
			}
		});
		return list;
	}

	static List<Polyline> Polylines() => o.GetAllObjs_().Select(d => d.en).OfType<Polyline>().ToList();

	// Acts on the dialog of type T once the command shows it.

	static T Private<T>(object form, string name) => (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);

	// A shapefile of squares (x, y, side) with the field 名称.
	static string Shp(params (double x, double y, double s, string name)[] squares)
	{
		string shp = Path.Combine(Directory.CreateDirectory(Temp()).FullName, "地块.shp");
		GisVerOp op = GisVerOp.CreateVerFile(shp, GisVerOp.ShpDriver);
		Lay lay = op.ls.CreateLayer("地块", GisType.vecPolygon, null);
		lay.lay.CreateField(new OSGeo.OGR.FieldDefn("名称", OSGeo.OGR.FieldType.OFTString), 1);
		lay.zdOp.UpZD();
		foreach (var q in squares)
		{
			var ps = new List<BoundaryPoint> { new BoundaryPoint(q.x, q.y), new BoundaryPoint(q.x + q.s, q.y), new BoundaryPoint(q.x + q.s, q.y + q.s), new BoundaryPoint(q.x, q.y + q.s) };
			lay.verOp.AddVerObj(new VerObj(lay, ps, new List<string> { q.name }), true);
		}
		lay.Save();
		op.Close();
		return shp;
	}

	static List<(double area, double minX, string name)> Read(string shp)
	{
		GisVerOp op = GisVerOp.OpenVerFile(shp);
		Lay lay = op.ls.lays[0];
		var r = Enumerable.Range(0, lay.Cout).Select(i => lay.verOp.GetObj(i)).Select(v => (v.fe.GetGeometryRef().GetArea(), v.fe.GetGeometryRef().g.EnvelopeInternal.MinX, v.fe.GetFieldAsString("名称"))).ToList();
		op.Close();
		return r;
	}

	[Fact]
	public void SxWritesTheEditedFieldToEverySelectedPolygon()
	{
		Drawing();
		Polyline a = Square("地块", 0, 0, 10, true, ("名称", "甲")), b = Square("地块", 20, 0, 10, true, ("名称", "乙"));
		Cad.OnDialog<SkyGIS.MainUI.PolEditView>(f =>
		{
			Assert.Equal("", f.grid.Rows[0].Cells[1].Value);
			f.grid.Rows[0].Cells[1].Value = "丙";
			f.ok.PerformClick();
		});
		Cad.Run("sx", Handles(a, b));
		Assert.Equal("丙", Field(a, "名称"));
		Assert.Equal("丙", Field(b, "名称"));
	}

	[Fact]
	public void M1ReplacesEachShapeByTheReferenceShapeOverlappingItMost()
	{
		Drawing();
		string code = Shp((0, 0, 10, "甲"), (100, 100, 10, "乙"));
		string reference = Shp((1, 1, 10, "r1"), (5, 5, 2, "r2"));
		string outDir = Temp();
		AppHost.AppContext.m1CodeShp = code;
		AppHost.AppContext.m1RefShp = reference;
		AppHost.AppContext.m1outPath = "";
		Cad.OnDialog<App.Overlay.OverlayForm>(f =>
		{
			Private<Button>(f, "okButton").PerformClick();
			Assert.True(f.Visible);
			Private<Control>(f, "outputDirDialog").Text = outDir;
			Private<Button>(f, "okButton").PerformClick();
		});
		Cad.Run("m1");
		var r = Read(Path.Combine(outDir, "地块.shp"));
		Assert.Equal((100.0, 1.0, "甲"), r[0]);
		Assert.Equal((100.0, 100.0, "乙"), r[1]);
	}

	[Fact]
	public void HdGroupsOverlappingPolygonsAsAnIslandAndHddCopiesTheInnerOne()
	{
		Drawing();
		Polyline outer = Square("地块", 0, 0, 10), inner = Square("地块", 3, 3, 4);
		Cad.Run("hd", Handles(outer, inner));
		Group g = Assert.Single(Groups());
		Assert.Equal("环岛", g.Description);
		Assert.Equal(2, g.GetAllEntityIds().Length);
		Assert.Equal(2, Polylines().Count);

		Drawing();
		outer = Square("地块", 0, 0, 10);
		inner = Square("地块", 3, 3, 4);
		Cad.Run("hdd", Handles(outer, inner));
		Assert.Equal(2, Assert.Single(Groups()).GetAllEntityIds().Length);
		Assert.Equal(3, Polylines().Count);
		Assert.Equal(2, Polylines().Count(p => new ObjDat(p, true, false).ver.Arem == 16));
	}

	[Fact]
	public void AddingToAnExistingIslandAsksFirstAndANoAddsNothing()
	{
		Drawing();
		Polyline outer = Square("地块", 0, 0, 10), inner = Square("地块", 1, 1, 2);
		Cad.Run("hd", Handles(outer, inner));
		Cad.Messages.Clear();
		Cad.Run("hdd", Handles(outer, Square("地块", 6, 6, 3)));
		Assert.Contains(Cad.Messages, m => m.Contains("确认继续"));
		Assert.Equal(2, Assert.Single(Groups()).GetAllEntityIds().Length);
		Assert.Equal(3, Polylines().Count);
	}

	[Fact]
	public void SelectingPolygonsOfTwoIslandsOrOnlyGroupedOnesMakesNothing()
	{
		Drawing();
		Polyline a = Square("地块", 0, 0, 10), b = Square("地块", 2, 2, 2), c = Square("地块", 50, 0, 10), d = Square("地块", 52, 2, 2);
		Cad.Run("hd", Handles(a, b));
		Cad.Run("hd", Handles(c, d));
		Cad.Run("hd", Handles(a, c, Square("地块", 5, 5, 1)));
		Cad.Run("hd", Handles(a, b));
		Assert.Equal(new[] { 2, 2 }, Groups().Select(g => g.GetAllEntityIds().Length));
	}

	[Fact]
	public void JshdDeletesTheIslandGroupAndKeepsThePolygons()
	{
		Drawing();
		Polyline outer = Square("地块", 0, 0, 10), inner = Square("地块", 3, 3, 4);
		Cad.Run("hd", Handles(outer, inner));
		string said = Cad.Run("jshd", Handles(outer, inner));
		Assert.Empty(Groups());
		Assert.Equal(2, Polylines().Count);
		Assert.Contains("删除了1个闭合图线", said);
	}

	[Fact]
	public void AnIslandIsOneFaceWithItsInnerPolygonsAsHolesKnownByEntity()
	{
		Drawing();
		Polyline outer = Square("地块", 0, 0, 10), inner = Square("地块", 3, 3, 4), alone = Square("地块", 50, 0, 10);
		Cad.Run("hd", Handles(outer, inner));
		List<ObjDat> all = o.GetAllObjs_("地块");
		Assert.Null(all.Single(x => x.en == alone).PolsGroup);
		List<ObjDat> faces = PolsOp.ToPols_(all, false);
		Assert.Equal(new[] { 84.0, 100.0 }, faces.Select(f => f.ver.g.Area).OrderBy(x => x));
		PolsDat pd = PolsOp.GetPolsDat(all.Single(x => x.en == outer).PolsGroup);
		Assert.True(pd.IsBody(all.Single(x => x.en == inner)));
		Assert.False(pd.IsBody(all.Single(x => x.en == outer)));
	}

	[Fact]
	public void HdhelpShowsWhatAnIslandIs()
	{
		Drawing();
		string shown = null;
		Cad.OnDialog<LanriNex.Tool.Pols.HDForm>(f => { shown = f.Title; f.Close(); });
		Cad.Run("hdhelp");
		Assert.Equal("什么是环岛", shown);
	}

	[Fact]
	public void SxtcTogglesTheAttributeViewerAndSavesIt()
	{
		Drawing();
		Cad.Run("sxtc");
		Assert.True(AppHost.AppContext.sx启用属性实时查看器);
		Assert.True(LanriNex.FireSteep.CassHelp.isOffSXView);
		Assert.True(File.Exists(AppHost.AppContext.保存路径));
		Cad.Run("sxtc");
		Assert.False(LanriNex.FireSteep.CassHelp.isOffSXView);
	}

	[Fact]
	public void DcshpWritesTheTickedLayerWithItsFields()
	{
		Drawing();
		Square("地块", 0, 0, 10, true, ("名称", "甲"));
		Square("地块", 20, 0, 5, true, ("名称", "乙"));
		Square("房屋", 0, 0, 1);
		string dir = Temp();
		Cad.OnDialog<TDQQ.outShp.OutShpForm>(f =>
		{
			f.layers.SetItemChecked(f.layers.Items.IndexOf("地块"), true);
			f.ok.PerformClick();
			Assert.False(f.isOK);
			f.outDir.Text = dir;
			f.ok.PerformClick();
		});
		Cad.Run("dcshp");
		Assert.Equal(new[] { (100.0, 0.0, "甲"), (25.0, 20.0, "乙") }, Read(Path.Combine(dir, "地块.shp")));
		Assert.False(File.Exists(Path.Combine(dir, "房屋.shp")));
	}

	[Fact]
	public void AnOpenPolylineLayerIsExportedAsLinesAndImportedOpen()
	{
		Drawing();
		Square("线", 0, 0, 10, false);
		string shp = Path.Combine(Directory.CreateDirectory(Temp()).FullName, "线.shp");
		Assert.Equal(1, TDQQ.outShp.OutShpForm.Export("线", shp));
		Drawing();
		Assert.Equal(1, LanriNex.DatIO.OpenIn(LanriNex.Engine.Exp.GisExp.shp, false, shp));
		Polyline pl = Assert.Single(Polylines());
		Assert.False(pl.Closed);
		Assert.Equal(4, pl.NumberOfVertices);
	}

	[Fact]
	public void DrshpImportsEachFeatureOnALayerNamedAfterTheFile()
	{
		Drawing();
		string shp = Shp((0, 0, 10, "甲"), (20, 0, 5, "乙"));
		Cad.OnDialog<CoreUI.TitleCenForm>(f =>
		{
			f.Controls["path"].Text = shp;
			((Button)f.Controls["ok"]).PerformClick();
		});
		Cad.Run("drshp");
		List<Polyline> pls = Polylines();
		Assert.Equal(2, pls.Count);
		Assert.All(pls, p => { Assert.Equal("地块", p.Layer); Assert.True(p.Closed); Assert.Equal(4, p.NumberOfVertices); });
		Assert.Equal(new[] { "甲", "乙" }, pls.Select(p => Field(p, "名称")));
		Assert.Equal(100, new ObjDat(pls[0], true, false).ver.Arem, 9);
	}

	[Fact]
	public void HbshpMergesTheFolderIntoOneShapefile()
	{
		Drawing();
		string dir = Directory.CreateDirectory(Temp()).FullName;
		File.Copy(Shp((0, 0, 10, "甲")), Path.Combine(dir, "a.shp"));
		string b = Shp((20, 0, 5, "乙"));
		foreach (string ext in new[] { ".shp", ".shx", ".dbf" })
		{
			File.Copy(Path.ChangeExtension(Shp((0, 0, 10, "甲")), ext), Path.Combine(dir, "a" + ext), true);
			File.Copy(Path.ChangeExtension(b, ext), Path.Combine(dir, "b" + ext), true);
		}
		string merged = Temp() + ".shp";
		Cad.OnDialog<ShpMergeForm>(f =>
		{
			Private<TextBox>(f, "inDir").Text = dir;
			Private<TextBox>(f, "outShp").Text = merged;
			Private<Button>(f, "ok").PerformClick();
			f.Close();
		});
		Cad.Run("hbshp");
		Assert.Equal(new[] { "甲", "乙" }, Read(merged).Select(r => r.name));
	}

	[Fact]
	public void PyshpShiftsEveryShapefileOfTheFolder()
	{
		Drawing();
		string shp = Shp((0, 0, 10, "甲"));
		string outDir = Temp();
		Cad.OnDialog<ShiftTools.ShiftShpForm>(f =>
		{
			f.inDir.Text = Path.GetDirectoryName(shp);
			f.outDir.Text = outDir;
			f.dx.Text = "39000000";
			f.ok.PerformClick();
		});
		Cad.Run("pyshp");
		Assert.Equal((100.0, 39000000.0, "甲"), Assert.Single(Read(Path.Combine(outDir, "地块.shp"))));
		Assert.Equal(0.0, Read(shp)[0].minX);
	}

	[Fact]
	public void APathBoxTakesOnlyAnExistingFileOfItsExtension()
	{
		string shp = Shp((0, 0, 1, "甲"));
		var box = new CoreUI.Cons.baseCon.SkyFileDialog { KZMALL = "shp", otype = CoreUI.Cons.baseCon.OpenFileType.OpenFile };
		string value = "old";
		box.Text = Path.ChangeExtension(shp, ".dbf");
		Assert.False(box.YZ(ref value));
		box.Text = shp + "x";
		Assert.False(box.YZ(ref value));
		Assert.Equal("old", value);
		box.Text = shp;
		Assert.True(box.YZ(ref value));
		Assert.Equal(shp, value);
	}

	// sxb: picks the layer in its dialog; returns the layer's view in the right-hand tab.
	static SuperExcel.ExcelCore.ExcelEditView Sxb(string layer)
	{
		Cad.OnDialog<LanriNex.SystemPlugin.LayerMangager.SelectLayForm>(f =>
		{
			f.LayerSelector.SelCheck(true, new[] { layer });
			f.isOK = true;
			f.Close();
		});
		Cad.Run("sxb");
		return (SuperExcel.ExcelCore.ExcelEditView)SkyGIS.MainUI.TabOpRight.tabView.tabConX1.TabList.Single(t => t.name == "图层信息-" + layer).con;
	}

	static List<string> Row(DataGridView grid, int i) => grid.Rows[i].Cells.Cast<DataGridViewCell>().Select(c => (string)c.Value).ToList();

	[Fact]
	public void SxbShowsTheLayersObjectsByFieldAndSavesAnEditedCell()
	{
		Drawing();
		SkyGIS.MainUI.TabOpRight.tabView?.Close();
		Polyline a = Square("地块", 0, 0, 10, true, ("名称", "甲"), ("用途", "宅基地"));
		Polyline b = Square("地块", 20, 0, 10, true, ("名称", "乙"));
		Square("房屋", 0, 0, 1, true, ("层数", "2"));
		Cad.OnDialog<LanriNex.SystemPlugin.LayerMangager.SelectLayForm>(f => f.Controls.OfType<Button>().Single(b => b.Text == "确认").PerformClick());
		Cad.Run("sxb");   // nothing ticked: not confirmed, no table
		Assert.Null(SkyGIS.MainUI.TabOpRight.tabView?.tabConX1.TabList.FirstOrDefault());
		var view = Sxb("地块");
		var grid = view.officeOp1;
		Assert.Equal(new[] { "名称", "用途" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
		Assert.Equal(2, grid.Rows.Count);
		Assert.Equal(new[] { "甲", "宅基地" }, Row(grid, 0));
		Assert.Equal(new[] { "乙", "" }, Row(grid, 1));
		Assert.True(grid.Saved);
		grid.Sort(grid.Columns[0], System.ComponentModel.ListSortDirection.Ascending);   // 乙 first
		grid.Rows[0].Cells[0].Value = "丙";
		Assert.False(grid.Saved);
		view.save.PerformClick();
		Assert.True(grid.Saved);
		Assert.Equal("丙", Field(b, "名称"));
		Assert.Null(Field(b, "用途"));
		Assert.Equal("甲", Field(a, "名称"));
		Assert.Equal("宅基地", Field(a, "用途"));
		Square("空", 0, 0, 1, true);
		Assert.Empty(Sxb("空").officeOp1.Columns);   // objects with no fields: a table with no columns
	}

	[Fact]
	public void SxbAgainOnALayerWithUnsavedEditsKeepsItsOwnTabAmongOthers()
	{
		Drawing();
		SkyGIS.MainUI.TabOpRight.tabView?.Close();
		Square("地块", 0, 0, 10, true, ("名称", "甲"));
		Polyline house = Square("房屋", 0, 0, 1, true, ("层数", "2"));
		Sxb("地块");
		var view = Sxb("房屋");
		view.officeOp1.Rows[0].Cells[0].Value = "3";
		Assert.Same(view, Sxb("房屋"));
		Assert.Equal("3", view.officeOp1.Rows[0].Cells[0].Value);
		Assert.Equal("2", Field(house, "层数"));
		view.save.PerformClick();
		Assert.Equal("3", Field(house, "层数"));
		view.officeOp1.Focus();
		Assert.NotSame(view, Sxb("房屋"));
		Assert.Equal(2, SkyGIS.MainUI.TabOpRight.tabView.tabConX1.TabList.Count);
	}

}
