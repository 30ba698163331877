using System.Collections.Generic;
using System.IO;
using System.Linq;
using LanriNex.Engine.CadDatOp;
using SkyGIS.Engine.CadDatOp;
using SkyGe;
using SkyGe.GisBase;
using SkyGe.GisVer;
using Xunit;

public class VectorDataTests
{
	static List<BoundaryPoint> Ps(params double[] xy) =>
		Enumerable.Range(0, xy.Length / 2).Select(i => new BoundaryPoint(xy[2 * i], xy[2 * i + 1])).ToList();

	static ObjDat Square(double x, double y, double a) => new ObjDat(Ps(x, y, x + a, y, x + a, y + a, x, y + a, x, y));

	static string TempShp(string name) =>
		Path.Combine(Path.GetTempPath(), "ver-" + System.Guid.NewGuid().ToString("N"), name + ".shp");

	// 写一个线层：字段先建，值按字段次序（同 ExportBoundaryLayer）
	static string WriteLines(string shp, params (List<BoundaryPoint> ps, string[] values)[] lines)
	{
		GisVerOp.DelShp(shp);
		GisVerOp op = GisVerOp.CreateVerFile(shp, StringTable.StringTable.GetStringByToken(55638));
		Lay lay = op.ls.CreateLayer(Path.GetFileNameWithoutExtension(shp), GisType.Line, null);
		foreach (string f in new[] { "JZXH", "LX" })
		{
			if (lay.zdOp.GetObj(f) == null)
			{
				lay.zdOp.lay.lay.CreateField(new OSGeo.OGR.FieldDefn(f, ZDPro.ZDtypeToField(ZDType.Text)), 0);
			}
		}
		lay.zdOp.UpZD();
		foreach (var l in lines)
		{
			lay.verOp.AddVerObj(new VerObj(lay, l.ps, l.values.ToList()), false);
		}
		lay.Save();
		op.Save(false);
		op.Close();
		return shp;
	}

	[Fact]
	public void PolylinesWrittenToAShapefileComeBackWithTheirVerticesAndFields()
	{
		string shp = WriteLines(TempShp("界址线"), (Ps(0, 0, 10, 0, 10, 5), new[] { "1", "围墙" }), (Ps(3, 3, 4, 4), new[] { "2", "" }));
		string copy = Path.Combine(Path.GetDirectoryName(shp), "out", "copy.shp");
		GisVerOp.CopyShp(shp, copy);
		GisVerOp op = GisVerOp.OpenVerFile(copy);
		Lay lay = op.ls.lays[0];
		Assert.Equal((GisType.Line, 2, "JZXH,LX"), (lay.type, lay.Cout, string.Join(",", lay.zdOp.zds)));
		VerObj o = lay.verOp.GetObj(0);
		o.ReadVer();
		Assert.Equal(new[] { (0.0, 0.0), (10.0, 0.0), (10.0, 5.0) }, o.Ge.vs.AllV3d.Select(p => (p.x, p.y)));
		Assert.Equal(("1", "围墙"), (o.fe.GetFieldAsString("JZXH"), o.fe.GetFieldAsString("LX")));
		op.Close();
		GisVerOp.DelShp(copy);
		Assert.False(File.Exists(copy) || File.Exists(Path.ChangeExtension(copy, ".dbf")));
	}

	[Fact]
	public void ShapefilesMergeIntoOneWithAllTheirFeatures()
	{
		string a = WriteLines(TempShp("a"), (Ps(0, 0, 1, 1), new[] { "1", "x" }));
		string b = WriteLines(Path.Combine(Path.GetDirectoryName(a), "b.shp"), (Ps(2, 2, 3, 3), new[] { "2", "y" }), (Ps(4, 4, 5, 5), new[] { "3", "z" }));
		string merged = Path.Combine(Path.GetDirectoryName(a), "m", "merged.shp");
		Assert.Equal(3, ShpMergeForm.Merge(new List<string> { a, b }, merged));
		GisVerOp op = GisVerOp.OpenVerFile(merged);
		Assert.Equal(new[] { "1", "2", "3" }, Enumerable.Range(0, 3).Select(i => op.ls.lays[0].verOp.GetObj(i).fe.GetFieldAsString("JZXH")));
		op.Close();
	}

	[Fact]
	public void ForBJ2UnitesOverlappingPolygonsAndKeepsTheHoleARingEncloses()
	{
		List<OSGeo.OGR.Geometry> parts = PolsOp.ForBJ2(new List<ObjDat> { Square(0, 0, 10), Square(5, 5, 10), Square(30, 0, 2) });
		Assert.Equal(new[] { 4.0, 175.0 }, parts.Select(g => g.GetArea()).OrderBy(s => s));
		// 四条边框围出中间 2 x 2 的洞：并集一个面，外环与内环两串折点
		var frame = new List<ObjDat>
		{
			new ObjDat(Ps(0, 0, 4, 0, 4, 1, 0, 1, 0, 0)), new ObjDat(Ps(0, 3, 4, 3, 4, 4, 0, 4, 0, 3)),
			new ObjDat(Ps(0, 0, 1, 0, 1, 4, 0, 4, 0, 0)), new ObjDat(Ps(3, 0, 4, 0, 4, 4, 3, 4, 3, 0)),
		};
		VerGe ring = new VerGe(Assert.Single(PolsOp.ForBJ2(frame)));
		Assert.Equal(new[] { 16.0, 4.0 }, ring.vs.v.Select(v => new ObjVer(v.vs).Arem));
	}

	[Fact]
	public void ToPolsKeepsPolygonsAndJoinsAnIslandGroupIntoOneFaceWithAHole()
	{
		ObjDat outer = Square(0, 0, 10), hole = Square(2, 2, 2), island = Square(2.5, 2.5, 1), single = Square(20, 0, 5);
		ObjDat line = new ObjDat(Ps(0, 0, 5, 5));
		var groupOf = PolsOp.GroupOf;
		try
		{
			PolsOp.GroupOf = o => o == outer || o == hole || o == island ? "环岛" : null;
			List<ObjDat> pols = PolsOp.ToPols_(new List<ObjDat> { outer, hole, island, single, line }, out List<ObjDat> made, false);
			Assert.Equal(new[] { 1.0, 25.0, 96.0 }, pols.Select(p => p.ver.g.Area).OrderBy(s => s));
			Assert.Equal(new[] { 96.0, 1.0 }, made.Select(p => p.ver.g.Area));
			PolsDat pd = PolsOp.GetPolsDat(new List<ObjDat> { outer, hole, island });
			Assert.Equal((false, true, false), (pd.IsBody(outer), pd.IsBody(hole), pd.IsBody(island)));
			var overflow = new LanriNex.Engine.DatError.NodeItem("溢出", true, false, false);
			pd.SortPol();
			pd.环岛溢出(overflow);
			Assert.Empty(overflow.body);   // the island in the hole lies inside the outer ring
		}
		finally
		{
			PolsOp.GroupOf = groupOf;
		}
	}
}
