using System.IO;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using SkyGIS.Engine.CadDatOp;
using SkyGe.GisBase;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

public class CadDataTests
{
	// A closed 10 x 10 square on layer 0 with a CASS code, a floor count and one field.
	static Polyline Parcel(Database db)
	{
		var pl = new Polyline { Closed = true };
		foreach (var (x, y) in new[] { (0, 0), (10, 0), (10, 10), (0, 10) })
		{
			pl.AddVertexAt(pl.NumberOfVertices, new Point2d(x, y), 0, 0, 0);
		}
		using (Transaction tr = db.TransactionManager.StartTransaction())
		{
			var apps = (RegAppTable)tr.GetObject(db.RegAppTableId, OpenMode.ForWrite);
			apps.Add(new RegAppTableRecord { Name = "SOUTH" });
			apps.Add(new RegAppTableRecord { Name = "SKYZD" });
			((BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite)).AppendEntity(pl);
			tr.Commit();
		}
		pl.XData = new ResultBuffer(new TypedValue(1001, "SOUTH"), new TypedValue(1000, "141101"), new TypedValue(1071, 3));
		pl.XData = new ResultBuffer(new TypedValue(1001, "SKYZD"), new TypedValue(1000, "权利人"), new TypedValue(1000, "张三"));
		return pl;
	}

	static string Xy(ObjVer ver) => string.Join(" ", ver.ps.Select(p => p.x + "," + p.y));

	[Fact]
	public void AClosedPolylineGivesItsVerticesAreaAndFields()
	{
		Database db = AcadApp.DocumentManager.Add(null).Database;
		var dat = new ObjDat(Parcel(db), true, true);
		Assert.Equal(CadObjType.多段线, dat.type.typeCAD);
		Assert.True(dat.ver.isClosed);
		Assert.Equal("0,0 10,0 10,10 0,10 0,0", Xy(dat.ver));
		Assert.Equal(100, dat.ver.Arem, 9);
		Assert.True(dat.ver.点是否在多边形内(new BoundaryPoint(5, 5)));
		Assert.Equal(("141101", "3"), (dat.zd.CASS码_完整, dat.zd.CASS码楼层));
		Assert.Equal("张三", dat.zd.GetZDvalue("权利人", "", CADCode.All));
		Assert.Equal("无", dat.zd.GetZDvalue("面积", "无", CADCode.All));
	}

	[Fact]
	public void WhatIsSavedReadsBackTheSameFromTheSavedDrawing()
	{
		Database db = AcadApp.DocumentManager.Add(null).Database;
		var dat = new ObjDat(Parcel(db), true, true);
		dat.ver.ps.Insert(2, new BoundaryPoint(12, 5) { bulge = 0.5 });
		dat.ver.SaveVer_();
		dat.zd.SetZDvalue("权利人", "李四");
		dat.zd.SetZDvalue("面积", "105.0");
		dat.zd.CASS码_完整 = "141111";
		dat.zd.SaveObjZD_();
		string file = Path.Combine(Path.GetTempPath(), "caddata-" + System.Guid.NewGuid().ToString("N") + ".dxf");
		db.SaveAs(file, DwgVersion.Current);

		Database back = AcadApp.DocumentManager.Open(file).Database;
		using (Transaction tr = back.TransactionManager.StartTransaction())
		{
			var ms = (BlockTableRecord)tr.GetObject(back.CurrentSpaceId, OpenMode.ForRead);
			var again = new ObjDat(tr.GetObject(ms.Single(), OpenMode.ForRead), true, true);
			Assert.Equal(5, ((Polyline)again.en).NumberOfVertices);
			Assert.Equal(Xy(dat.ver), Xy(again.ver));
			Assert.Equal(0.5, again.ver.ps[2].bulge, 9);
			Assert.Equal(new[] { "权利人=李四", "面积=105.0" }, again.zd.xdat.Select(z => z.name + "=" + z.value));
			Assert.Equal(("141111", "3"), (again.zd.CASS码_完整, again.zd.CASS码楼层));
		}
	}

	[Fact]
	public void AFieldIsAddedOnlyWhenAskedTo()
	{
		var zd = new ObjZD();
		Assert.False(zd.SetZDvalue("宗地号", "001", false, false, CADCode.All));
		Assert.Null(zd.GetZDdat("宗地号", false));
		Assert.True(zd.SetZDvalue("宗地号", "001", true, false, CADCode.All));
		Assert.Equal("001", zd.GetZDdat("宗地号", false).value);
	}

	[Fact]
	public void ANewPolylineGoesOnItsLayerClosedWithoutRepeatingItsFirstPoint()
	{
		Database db = AcadApp.DocumentManager.Add(null).Database;
		var ps = new[] { (0, 0), (4, 0), (4, 3), (0, 0) }.Select(p => new BoundaryPoint(p.Item1, p.Item2)).ToList();
		ObjDat dat = ObjDat.CreatePolyline_(ps, 3, "辅助线", false);
		var pl = (Polyline)dat.en;
		Assert.Equal(("辅助线", 4, false), (pl.Layer, pl.NumberOfVertices, pl.Closed));
		dat.ver.SaveVer_();
		Assert.Equal((3, true), (pl.NumberOfVertices, pl.Closed));
		Assert.Equal(6, dat.ver.Arem, 9);
	}

	[Fact]
	public void TheBestInnerPointOfAUShapeLiesInsideIt()
	{
		var u = new[] { (0, 0), (10, 0), (10, 10), (8, 10), (8, 2), (2, 2), (2, 10), (0, 10), (0, 0) };
		var ver = new ObjDat(u.Select(p => new BoundaryPoint(p.Item1, p.Item2)).ToList()).ver;
		Assert.False(ver.点是否在多边形内(ver.z质心点));
		Assert.True(ver.点是否在多边形内(ver.z质心最佳点));
	}

	[Fact]
	public void BringingToTopDrawsTheEntityLast()
	{
		Database db = AcadApp.DocumentManager.Add(null).Database;
		ObjDat first = ObjDat.CreateCircle_(new BoundaryPoint(0, 0), 1, "0", 1);
		ObjDat.CreateCircle_(new BoundaryPoint(5, 0), 1, "0", 2);
		Level.ToTop_(first.id);
		using (Transaction tr = db.TransactionManager.StartTransaction())
		{
			Assert.Equal(first.id, ((BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForRead)).Cast<ObjectId>().Last());
		}
	}
}
