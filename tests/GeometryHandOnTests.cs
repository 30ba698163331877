using System.Collections.Generic;
using System.Linq;
using SkyGIS.Engine.CadDatOp;
using SkyGe.GisBase;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

public class GeometryHandOnTests
{
	static List<BoundaryPoint> Ps(params double[] xy) =>
		Enumerable.Range(0, xy.Length / 2).Select(i => new BoundaryPoint(xy[2 * i], xy[2 * i + 1])).ToList();

	static ObjVer Square(double x, double y, double a) => new ObjVer(Ps(x, y, x + a, y, x + a, y + a, x, y + a, x, y));

	[Fact]
	public void LinesThatEncloseFacesPolygonizeIntoThoseFaces()
	{
		AcadApp.DocumentManager.Add(null);
		// 一个 20 x 10 的框，中间一条竖线（两头各出头 1）：两个 10 x 10 的面
		var lines = new List<ObjDat>
		{
			ObjDat.CreatePolyline_(Ps(0, 0, 20, 0, 20, 10, 0, 10), 1, "线", true),
			ObjDat.CreatePolyline_(Ps(10, -1, 10, 11), 1, "线", false),
		};
		List<ObjDat> faces = SkyGIS.AutoPolForm.TopToPol(lines, true, 0.001, "面");
		Assert.Equal(2, faces.Count);
		Assert.All(faces, f => Assert.Equal(("面", 100.0), (f.layerName, System.Math.Round(f.ver.g.Area, 6))));
		Assert.Equal(new[] { 5.0, 15.0 }, faces.Select(f => f.ver.z质心点.x).OrderBy(x => x).Select(x => System.Math.Round(x, 6)));
	}

	[Fact]
	public void TwoOverlappingParcelsGiveTheirIntersection()
	{
		ObjVer a = Square(0, 0, 10), b = Square(5, 5, 10);
		List<InterDat> inter = a.qjj交集检查(b);
		InterDat d = Assert.Single(inter);
		Assert.Equal((3, 25.0), (d.typeInt, d.Arge));
		Assert.True(new ObjVer(d.vs[0].vs).sfcd是否完全重叠(Square(5, 5, 5).ps));
		Assert.Equal(75.0, a.qcj差集检查(b).Sum(t => t.Arge), 9);
		Assert.False(a.qbh包含检查(b));
		Assert.True(a.qbh包含检查(Square(1, 1, 2)));
	}

	[Fact]
	public void ALineBufferedByAWidthIsAFaceOfThatWidth()
	{
		List<BoundaryPoint> face = LanriNex.Tool.FenDiForm.V_L_M(Ps(0, 0, 10, 0), 2);
		Assert.Equal(20.0, new ObjVer(face).Arem, 6);
		Assert.Equal(4, Square(0, 0, 3).GetMiniBoxForV3D().Count);
		Assert.Equal(4, new ObjVer(Ps(0, 0, 4, 0, 2, 1, 4, 4, 0, 4)).GetConvexHull().Count);
	}
}
