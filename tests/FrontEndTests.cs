using System.IO;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

public class FrontEndTests
{
	// A new active drawing with a closed square on 地块, an open line on 地块 and a closed square on 房屋.
	static Polyline[] Drawing()
	{
		AcadApp.DocumentManager.Add(null);
		AcadApp.Output = new StringWriter();
		o.d.layer.CreateLayer_("地块", "房屋");
		Polyline Pl(string layer, bool closed, double x)
		{
			var pl = new Polyline { Closed = closed, Layer = layer };
			foreach (var (dx, dy) in new[] { (0, 0), (10, 0), (10, 10), (0, 10) })
			{
				pl.AddVertexAt(pl.NumberOfVertices, new Point2d(x + dx, dy), 0, 0, 0);
			}
			return pl;
		}
		var pls = new[] { Pl("地块", true, 0), Pl("地块", false, 20), Pl("房屋", true, 40) };
		o.t(t => { foreach (var pl in pls) o.AddEn_(pl); });
		return pls;
	}

	static void Answer(params string[] lines) => AcadApp.Input = new StringReader(string.Join("\n", lines) + "\n");

	[Fact]
	public void ASelectionAnsweredAllWithALayerFilterGivesThatLayersPolylines()
	{
		Drawing();
		Answer("ALL");
		var dats = o.e.sel.SelectObjsPolAll_("选择", "地块", false);
		Assert.Equal(2, dats.Count);
		Assert.All(dats, x => Assert.Equal("地块", x.layerName));
		Assert.Equal(100, dats[0].ver.Arem, 9);
		Answer("W -1,-1 35,11");
		Assert.Equal(new[] { "地块", "地块" }, o.e.sel.SelectObjsPolAll_("选择", "", false).Select(x => x.layerName));
	}

	[Fact]
	public void ASelectionAnsweredWithHandlesGivesThoseObjectsToTheCallbackClosedOnly()
	{
		var pls = Drawing();
		Answer(pls[1].Handle + " " + pls[2].Handle);
		int seen = -1;
		o.e.sel.SelectObjsPolAll("选择", objs => seen = objs.Count, true);
		Assert.Equal(1, seen);
	}

	[Fact]
	public void ACreatedLayerIsInTheLayerTableAndShowOnlyHidesTheOthers()
	{
		Drawing();
		o.d.layer.CreateLayer1_("标注-编号", "", (short)1, true);
		Assert.Contains("标注-编号", o.d.layer.layerNames);
		Assert.Equal(1, o.d.layer.GetLayer("标注-编号").Color.ColorIndex);
		o.d.layer.SetLayerVis(false, new[] { "地块" }, "");
		Assert.Equal(new[] { "0", "房屋", "标注-编号" }, o.d.layer.layers.Where(l => l.IsOff).Select(l => l.Name));
	}
}
