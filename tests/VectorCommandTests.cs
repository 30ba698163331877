using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using RalvoDor;
using SkyGe.GisBase;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

/// <summary>矢量处理's commands run by their 默认命令 on small drawings; then the rules they rest on.</summary>
public class VectorCommandTests
{
	static Database Db => AcadApp.DocumentManager.MdiActiveDocument.Database;

	static string Layer() => "v" + Guid.NewGuid().ToString("N").Substring(0, 8);

	static T Write<T>(Func<Transaction, BlockTableRecord, T> fn)
	{
		Cad.Start();
		using (Transaction tr = Db.TransactionManager.StartTransaction())
		{
			var ms = (BlockTableRecord)tr.GetObject(Db.CurrentSpaceId, OpenMode.ForWrite);
			T r = fn(tr, ms);
			tr.Commit();
			return r;
		}
	}

	static string Add(Entity en, string layer) => Write((tr, ms) =>
	{
		var table = (LayerTable)tr.GetObject(Db.LayerTableId, OpenMode.ForWrite);
		if (!table.Has(layer))
		{
			table.Add(new LayerTableRecord { Name = layer });
		}
		en.Layer = layer;
		ms.AppendEntity(en);
		tr.AddNewlyCreatedDBObject(en, true);
		return en.Handle.ToString();
	});

	static string Pl(string layer, bool closed, params double[] xy)
	{
		var pl = new Polyline();
		for (int i = 0; i < xy.Length / 2; i++)
		{
			pl.AddVertexAt(i, new Point2d(xy[2 * i], xy[2 * i + 1]), 0, 0, 0);
		}
		pl.Closed = closed;
		return Add(pl, layer);
	}

	static string Square(string layer, double x, double y, double a) => Pl(layer, true, x, y, x + a, y, x + a, y + a, x, y + a);

	static string Text(string layer, string text, double x, double y) =>
		Add(new DBText { TextString = text, Position = new Point3d(x, y, 0), Height = 1 }, layer);

	static List<Polyline> On(string layer) => Write((tr, ms) => ms.Cast<ObjectId>()
		.Select(id => tr.GetObject(id, OpenMode.ForRead)).OfType<Polyline>()
		.Where(p => !p.IsErased && p.Layer == layer).ToList());

	static double Area(Polyline pl)
	{
		var ps = Enumerable.Range(0, pl.NumberOfVertices).Select(i => pl.GetPoint2dAt(i)).ToList();
		return Math.Abs(Enumerable.Range(0, ps.Count).Sum(i => ps[i].X * ps[(i + 1) % ps.Count].Y - ps[(i + 1) % ps.Count].X * ps[i].Y)) / 2;
	}

	static string Sel(params string[] handles) => string.Join(" ", handles);

	/// <summary>When the dialog T opens, act on it (set its values, click OK).</summary>

	static void TickAndOk(App.LayerParamForm f, string layer)
	{
		f.LayerSelector.SelCheck(true, new[] { layer });
		f.OkButton.PerformClick();
	}

	[Fact]
	public void TbgmDrawsTheConvexHullOnTheSheetLayer()
	{
		string l = Layer();
		Cad.Run("tbgm", Sel(Pl(l, false, 0, 0, 10, 0, 5, 2), Pl(l, false, 5, 8, 5, 3)));
		Polyline hull = Assert.Single(On(l + "_分幅"));
		Assert.Equal(3, hull.NumberOfVertices);
		Assert.Equal(40, Area(hull), 6);
	}

	[Fact]
	public void ZdbwDrawsTheBoundingBox()
	{
		string l = Layer();
		Cad.Run("zdbw", Sel(Pl(l, false, 0, 0, 4, 3, 1, 5)));
		Assert.Equal(20, Area(Assert.Single(On(l + "_最大包围"))), 6);
	}

	[Fact]
	public void ZxbwDrawsTheTurnedMinimumBox()
	{
		string l = Layer();
		Cad.Run("zxbw", Sel(Pl(l, true, 0, 5, 5, 0, 10, 5, 5, 10)));
		Polyline box = Assert.Single(On(l + "_最小包围"));
		Assert.Equal(4, box.NumberOfVertices);
		Assert.Equal(50, Area(box), 6);
	}

	[Fact]
	public void GmBuildsTheFacesOfOverlappingPolygons()
	{
		string l = Layer();
		Cad.Run("gm", Sel(Square(l, 0, 0, 10), Square(l, 5, 0, 10)));
		Assert.Equal(new[] { 50.0, 50, 50 }, On(l).Where(p => p.Closed).Skip(2).Select(p => Math.Round(Area(p), 6)).OrderBy(a => a));
	}

	[Fact]
	public void JjMakesTheOverlapAndDeletesEverySelectedPolygon()
	{
		string l = Layer();
		Cad.Run("jj", Sel(Square(l, 0, 0, 10), Square(l, 5, 5, 10), Square(l, 100, 100, 5)));
		Assert.Equal(25, Area(Assert.Single(On(l))), 6);
	}

	[Fact]
	public void BjReplacesOverlappingPolygonsByTheirUnion()
	{
		string l = Layer();
		Cad.Run("bj", Sel(Square(l, 0, 0, 10), Square(l, 5, 0, 10)));
		Assert.Equal(150, Area(Assert.Single(On(l))), 6);
	}

	[Fact]
	public void XqgmSplitsAPolygonByALine()
	{
		string l = Layer();
		Cad.Run("xqgm", Sel(Square(l, 0, 0, 10), Pl(l, false, 3, -1, 3, 11)));
		Assert.Equal(new[] { 30.0, 70 }, On(l).Select(p => Math.Round(Area(p), 6)).OrderBy(a => a));
		l = Layer();   // two lines: the part the first cut makes is cut by the second too
		Cad.Run("xqgm", Sel(Square(l, 0, 0, 10), Pl(l, false, 3, -1, 3, 11), Pl(l, false, -1, 5, 11, 5)));
		Assert.Equal(new[] { 15.0, 15, 35, 35 }, On(l).Select(p => Math.Round(Area(p), 6)).OrderBy(a => a));
	}

	[Fact]
	public void CdfxxCutsTheOverlapOutOfTheLaterPolygon()
	{
		string l = Layer();
		Cad.Run("cdfxx", Sel(Square(l, 0, 0, 10), Square(l, 8, 0, 10)));
		Assert.Equal(new[] { 80.0, 100 }, On(l).Select(p => Math.Round(Area(p), 6)).OrderBy(a => a));
	}

	[Fact]
	public void CadftgmSplitsAPolygonByTheAreasWrittenInside()
	{
		string l = Layer(), a = Layer(), b = Layer();
		string sq = Square(l, 0, 0, 10);
		Cad.Run("cadftgm", Sel(sq, Text(l, a + "-30", 2, 5), Text(l, b + "-70", 7, 5)));
		Assert.Empty(On(l));
		Assert.Equal(30, Area(Assert.Single(On(a))), 3);
		Assert.Equal(70, Area(Assert.Single(On(b))), 3);
		l = Layer(); a = Layer(); b = Layer();   // in survey coordinates, far from the origin
		sq = Square(l, 500000, 3400000, 10);
		Cad.Run("cadftgm", Sel(sq, Text(l, a + "-30", 500002, 3400005), Text(l, b + "-70", 500007, 3400005)));
		Assert.Equal(30, Area(Assert.Single(On(a))), 3);
		Assert.Equal(70, Area(Assert.Single(On(b))), 3);
	}

	[Fact]
	public void YxgmBuildsAFaceOfTheSetWidthAlongALine()
	{
		string l = Layer();
		Cad.OnDialog<WidthSettingForm>(f => { f.FieldBox.Text = ""; f.WidthBox.Text = "2"; f.DeleteBox.Checked = true; f.OkButton.PerformClick(); });
		Cad.Run("yxgm", Sel(Pl(l, false, 0, 0, 10, 0)));
		Polyline face = Assert.Single(On(l));
		Assert.True(face.Closed);
		Assert.Equal(20, Area(face), 6);
	}

	[Fact]
	public void TpcgSnapsNearVerticesOfTheTickedLayer()
	{
		string l = Layer();
		Square(l, 0, 0, 10);
		Square(l, 10.005, 0, 10);
		Cad.OnDialog<App.拓扑重构>(f => TickAndOk(f, l));
		Cad.Run("tpcg");
		List<Polyline> pls = On(l);
		Assert.Equal(200.05, pls.Sum(Area), 6);
		Assert.DoesNotContain(pls, p => Enumerable.Range(0, p.NumberOfVertices).Any(i => p.GetPoint2dAt(i).X == 10.005));
	}

	[Fact]
	public void CdfxFillsASmallGapBetweenPolygonsOfTheTickedLayer()
	{
		string l = Layer();
		Square(l, 0, 0, 10);
		Pl(l, true, 10, 0, 20, 0, 20, 10, 10, 10, 10, 6, 10.5, 5, 10, 4);
		Cad.OnDialog<App.RepairTool2>(f => TickAndOk(f, l));
		Cad.Run("cdfx");
		Assert.Equal(200, On(l).Sum(Area), 6);
	}

	[Fact]
	public void GmmBuildsFacesFromTheLinesOfTheTickedLayer()
	{
		string l = Layer();
		Pl(l, false, 0, 0, 10, 0, 10, 10, 0, 10, 0, 0);
		Pl(l, false, 5, -1, 5, 11);
		Cad.OnDialog<SkyGIS.AutoPolForm>(f => TickAndOk(f, l));
		Cad.Run("gmm");
		Assert.Equal(new[] { 50.0, 50 }, On(l).Where(p => p.Closed).Select(p => Math.Round(Area(p), 6)));
	}

	static List<BoundaryPoint> Ps(params double[] xy) =>
		Enumerable.Range(0, xy.Length / 2).Select(i => new BoundaryPoint(xy[2 * i], xy[2 * i + 1])).ToList();

	[Fact]
	public void BacktracksAreRemovedUntilNoneIsLeft()
	{
		// 5,0 goes back to 3,0, then 3,0 back again: two rounds
		List<List<BoundaryPoint>> errors;
		var r = 矢量处理.Get回头线(Ps(0, 0, 5, 0, 3, 0, 4, 0, 4, 4), 0.001, 0.1, out errors);
		Assert.Equal("0,0;3,0;4,0;4,0;4,4", string.Join(";", r.Select(p => p.x + "," + p.y)));
		Assert.True(errors.Count >= 2);
		Assert.Equal("0,0;3,0;4,0;4,4", string.Join(";", 矢量处理.ChongGou(Ps(0, 0, 5, 0, 3, 0, 4, 0, 4, 4)).Select(p => p.x + "," + p.y)));
	}

	[Fact]
	public void ChongGouDropsRepeatedPoints()
	{
		Assert.Equal(3, 矢量处理.ChongGou(Ps(0, 0, 0, 0, 5, 0, 5, 5)).Count);
	}

	[Fact]
	public void CutterGivesTheLargerPieceAndNothingForALineThatMisses()
	{
		var sq = Ps(0, 0, 10, 0, 10, 10, 0, 10);
		Assert.Equal(70, new SkyGIS.Engine.CadDatOp.ObjVer(SkyGIS.GisMath.PolygonCutter.SplitByLine(sq, Ps(3, -1, 3, 11))).Arem, 6);
		Assert.Null(SkyGIS.GisMath.PolygonCutter.SplitByLine(sq, Ps(20, 0, 20, 10)));
		Assert.Null(SkyGIS.GisMath.PolygonCutter.Difference(sq, sq));
	}

	[Fact]
	public void ApportionFailsWhenTheSharesExceedTheArea()
	{
		string l = Layer();
		string h = Square(l, 0, 0, 10), single = Square(l, 20, 0, 10);
		Assert.Contains("应用完成0个,失败1,零拟合1", Cad.Run("cadftgm", Sel(h, Text(l, "80", 2, 5), Text(l, "30", 7, 5), single, Text(l, "50", 25, 5))));
		Assert.Equal(2, On(l).Count);
		Assert.All(On(l), kept => Assert.Equal(LanriNex.CADColorIndex.黄, kept.ColorIndex));
	}
}
