using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using LanriNex.Engine.DatError;
using SkyGe.GisBase;
using SkyGIS.Engine.CadDatOp;
using TopologyRules;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

/// <summary>
/// The CadCheckRules check families on small drawings: each finds the fault it is for and passes a clean drawing.
/// </summary>
public class CheckRuleTests
{
	// Polylines (x,y pairs) in a new drawing, as ObjDat; closed when asked.
	static List<ObjDat> Draw(bool closed, params double[][] lines)
	{
		Database db = AcadApp.DocumentManager.Add(null).Database;
		var objs = new List<ObjDat>();
		using (Transaction tr = db.TransactionManager.StartTransaction())
		{
			var space = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
			foreach (double[] xy in lines)
			{
				var pl = new Polyline();
				for (int i = 0; i < xy.Length / 2; i++)
				{
					pl.AddVertexAt(i, new Point2d(xy[2 * i], xy[2 * i + 1]), 0, 0, 0);
				}
				pl.Closed = closed;
				space.AppendEntity(pl);
				objs.Add(new ObjDat(pl, true, true));
			}
			tr.Commit();
		}
		return objs;
	}

	// Each object names the others as its neighbours (the box relation the callers build before a check).
	static List<ObjDat> Linked(List<ObjDat> objs)
	{
		foreach (ObjDat a in objs)
		{
			objs.Where(b => b != a).ToList().ForEach(b => a.body.Add("邻", b));
		}
		return objs;
	}

	static double[] Square(double x, double y, double s) => new[] { x, y, x + s, y, x + s, y + s, x, y + s };

	static int Overlaps(List<ObjDat> objs)
	{
		Linked(objs).CheckOverlaps(0, out NodeItem a, out NodeItem b, out NodeItem c, "邻");
		return a.body.Count + b.body.Count + c.body.Count;
	}

	[Fact]
	public void OverlappingParcelsAreFound()
	{
		Assert.True(Overlaps(Draw(true, Square(0, 0, 10), Square(5, 5, 10))) > 0);
		Assert.Equal(0, Overlaps(Draw(true, Square(0, 0, 10), Square(20, 0, 10))));
	}

	[Fact]
	public void UndershootAndCrossingLinesAreFound()
	{
		List<ObjDat> square = Draw(true, Square(0, 0, 10));
		Assert.True(square.CheckUndershoots(Draw(false, new[] { 10.5, 5, 15.0, 5 })).body.Count > 0);
		Assert.Empty(square.CheckUndershoots(Draw(false, new[] { 20.0, 5, 30, 5 })).body);

		List<ObjDat> lines = Draw(false, new[] { 0.0, 0, 10, 0 }, new[] { 5, -0.5, 5, 10.0 });
		Assert.True(lines.CheckCrossingLines(lines).body.Count > 0);
		List<ObjDat> apart = Draw(false, new[] { 0.0, 0, 10, 0 }, new[] { 5, 2, 5, 10.0 });
		Assert.Empty(apart.CheckCrossingLines(apart).body);
	}

	[Fact]
	public void ShortSegmentsAndClosePointsAreFound()
	{
		RalvoDor.AppHost.AppContext.tp拓扑.zdjl最短距离 = 0.001;
		List<ObjDat> faulty = Draw(true, new[] { 0, 0, 10, 0, 10.01, 0, 10, 10, 0, 10 });
		Assert.True(faulty.CheckPointSpacing(0.05, 0).body.Count > 0);
		Assert.Empty(Draw(true, Square(0, 0, 10)).CheckPointSpacing(0.05, 0).body);

		List<ObjDat> near = Draw(true, Square(0, 0, 10), Square(10.02, 0, 10));
		Linked(near).CheckTooCloseFeatures(0.05, 0, out NodeItem vertices, out NodeItem segments, "邻");
		Assert.True(vertices.body.Count + segments.body.Count > 0);
		Linked(Draw(true, Square(0, 0, 10), Square(20, 0, 10))).CheckTooCloseFeatures(0.05, 0, out vertices, out segments, "邻");
		Assert.Equal(0, vertices.body.Count + segments.body.Count);
	}

	[Fact]
	public void AcuteAnglesAreFound()
	{
		Draw(true, new[] { 0, 0, 10, 0, 0, 1.0 }).CollectAngleErrorsCounted(30, 175, 0.5, out int count);
		Assert.True(count > 0);
		Draw(true, Square(0, 0, 10)).CollectAngleErrorsCounted(30, 175, 0.5, out count);
		Assert.Equal(0, count);
	}

	[Fact]
	public void DuplicatePointsAreFound()
	{
		List<ObjDat> faulty = Draw(true, new[] { 0, 0, 10, 0, 10, 0.0001, 10, 10, 0, 10 });
		Assert.True(faulty.CollectDistanceErrors(0.001).body.Count > 0);
		Assert.Empty(Draw(true, Square(0, 0, 10)).CollectDistanceErrors(0.001).body);
	}

	[Fact]
	public void UndershootGapIsMeasuredFromTheLineEndAtEitherEnd()
	{
		List<ObjDat> square = Draw(true, Square(0, 0, 10));
		NodeItem atStart = square.CheckUndershoots(Draw(false, new[] { 10.3, 5, 15.0, 5 }));
		Assert.Equal(0.3, ((BoundaryPoint)Assert.Single(atStart.body).tag).tagDis, 6);
		NodeItem atEnd = square.CheckUndershoots(Draw(false, new[] { 15.0, 5, 10.3, 5 }));
		Assert.Equal(0.3, ((BoundaryPoint)Assert.Single(atEnd.body).tag).tagDis, 6);
		Assert.Empty(square.CheckUndershoots(Draw(false, new[] { 10.0, 5, 15, 5 })).body);
	}

	[Fact]
	public void AVertexNearASegmentIsFiledAsLineToLine()
	{
		Linked(Draw(true, Square(0, 0, 10), Square(10.02, 2, 10))).CheckTooCloseFeatures(0.05, 0, out NodeItem vertices, out NodeItem segments, "邻");
		Assert.Empty(vertices.body);
		Assert.NotEmpty(segments.body);
	}

	[Fact]
	public void WindingErrorsFollowTheClockwiseSetting()
	{
		bool clockwise = RalvoDor.AppHost.AppContext.fw重构为顺时针;
		try
		{
			RalvoDor.AppHost.AppContext.fw重构为顺时针 = true;
			List<ObjDat> ccw = Draw(true, Square(0, 0, 10));
			NodeItem root = ccw.CollectWindingErrors();
			Assert.Single(root.body);
			Assert.Empty(Draw(true, new[] { 0.0, 10, 10, 10, 10, 0, 0, 0 }).CollectWindingErrors().body);
			root.RunXF();
			Assert.Equal(1, GisMath.GisCalc.ClockWise(ccw[0].ver.ps, ccw[0].ver.z质心最佳点));
			RalvoDor.AppHost.AppContext.fw重构为顺时针 = false;
			Assert.Empty(Draw(true, Square(0, 0, 10)).CollectWindingErrors().body);
		}
		finally
		{
			RalvoDor.AppHost.AppContext.fw重构为顺时针 = clockwise;
		}
	}

	[Fact]
	public void SpikesAreRemovedOnEitherSide()
	{
		foreach (double y in new[] { -0.015, 0.015 })
		{
			var ps = new List<BoundaryPoint> { new BoundaryPoint(0, 0), new BoundaryPoint(10, 0), new BoundaryPoint(0, y) };
			CadCheckRules.RemoveSelfIntersections(ps, 0.03, 0.1, out List<List<BoundaryPoint>> removed);
			Assert.Single(removed);
		}
	}

	[Fact]
	public void PointsNearAnEdgeAreInsertedInOrderAlongIt()
	{
		var ps = new List<BoundaryPoint> { new BoundaryPoint(0, 0), new BoundaryPoint(10, 0), new BoundaryPoint(10, 5), new BoundaryPoint(7, 0.005), new BoundaryPoint(3, 0.005), new BoundaryPoint(0, 5) };
		List<BoundaryPoint> r = CadCheckRules.RemoveSelfIntersections(ps, 0.03, 0.1, out _);
		Assert.Equal(new[] { 0.0, 3, 7, 10 }, r.Take(4).Select(p => System.Math.Round(p.x, 3)));
	}
}
