using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using RalvoDor;
using SkyGe.GisBase;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

/// <summary>
/// 图形编辑 (zb, jd, ksjd, jdpy, sd, mjsf) and 自动编号 (zdbh, ksbh, yxbh), run by their 默认命令 on small drawings.
/// </summary>
public class EditCommandTests
{
	// A new active drawing holding the polylines given as (layer, closed, "x,y x,y ...").
	static Polyline[] Drawing(params (string layer, bool closed, string xys)[] lines)
	{
		Cad.Start();
		AcadApp.DocumentManager.Add(null);
		o.d.layer.CreateLayer_(lines.Select(l => l.layer).Distinct().ToArray());
		var pls = lines.Select(l =>
		{
			var pl = new Polyline { Closed = l.closed, Layer = l.layer };
			foreach (string xy in l.xys.Split(' '))
			{
				double[] v = xy.Split(',').Select(double.Parse).ToArray();
				pl.AddVertexAt(pl.NumberOfVertices, new Point2d(v[0], v[1]), 0, 0, 0);
			}
			return pl;
		}).ToArray();
		o.t(t => { foreach (var pl in pls) o.AddEn_(pl); });
		return pls;
	}

	static (string, bool, string) Square(double x, double y, string layer = "0") =>
		(layer, true, $"{x},{y} {x + 10},{y} {x + 10},{y + 10} {x},{y + 10}");

	static string Xy(Polyline pl) =>
		string.Join(" ", Enumerable.Range(0, pl.NumberOfVertices).Select(i => pl.GetPoint2dAt(i)).Select(p => $"{Math.Round(p.X, 6)},{Math.Round(p.Y, 6)}"));

	static List<DBText> Texts(string layer)
	{
		var list = new List<DBText>();
		o.t(t => list.AddRange(o.btr_.Cast<ObjectId>().Select(id => o.GetEn_(id, OpenMode.ForRead)).OfType<DBText>().Where(x => x.Layer == layer)));
		return list;
	}

	static Point2d Centre(Entity en)
	{
		Extents3d e = en.GeometricExtents;
		return new Point2d(Math.Round((e.MinPoint.X + e.MaxPoint.X) / 2, 6), Math.Round((e.MinPoint.Y + e.MaxPoint.Y) / 2, 6));
	}

	static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

	// Runs the command; when its dialog T opens, fill(T) acts on it (the dialog's own buttons), once.
	static void RunWithDialog<T>(Action<T> fill, string command, params string[] answers) where T : Form
	{
		EventHandler idle = Cad.OnDialog(fill);
		try
		{
			Cad.Run(command, answers);
		}
		finally
		{
			Application.Idle -= idle;
		}
	}

	static void Click(Form form, string text) => All(form).OfType<Button>().First(b => b.Text == text).PerformClick();

	// Lets the delayed steps (o.e.eve.sRun) run until they have taken every answer.
	static void Pump()
	{
		for (int i = 0; i < 300 && AcadApp.Input.Peek() != -1; i++)
		{
			Application.DoEvents();
			System.Threading.Thread.Sleep(10);
		}
		Assert.Equal(-1, AcadApp.Input.Peek());
	}

	[Fact]
	public void ZbWritesTheEditedCoordinatesBack()
	{
		var pls = Drawing(Square(0, 0));
		RunWithDialog<LanriNex.Tool.ZBEdit.ZBForm>(form =>
		{
			var grid = All(form).OfType<DataGridView>().Single();
			Assert.Equal(4, grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
			grid.Rows[2].Cells[0].Value = "12.5";
			Click(form, "确定");
		}, "zb", pls[0].Handle.ToString());
		Assert.Equal("0,0 10,0 12.5,10 0,10", Xy(pls[0]));
		Assert.True(pls[0].Closed);
	}

	[Fact]
	public void JdAddsTheClickedPointToEveryVisiblePolylineThroughIt()
	{
		var pls = Drawing(Square(0, 0), Square(0, -10), Square(0, 0, "隐藏"));
		o.d.layer.SetLayerVis(false, new[] { "0" });
		Cad.Run("jd", "5,0");
		Assert.Equal("0,0 5,0 10,0 10,10 0,10", Xy(pls[0]));
		Assert.Equal("0,-10 10,-10 10,0 5,0 0,0", Xy(pls[1]));
		Assert.Equal(4, pls[2].NumberOfVertices);
	}

	[Fact]
	public void KsjdInsertsThePointIntoTheNearestSegmentOnly()
	{
		var pls = Drawing(Square(0, 0));
		Cad.Run("ksjd", pls[0].Handle.ToString(), "11,4");
		Assert.Equal("0,0 10,0 11,4 10,10 0,10", Xy(pls[0]));
		string output = Cad.Run("ksjd", pls[0].Handle.ToString(), "11,4");
		Assert.Contains("选中点与已存在点重合", output);
		Assert.Equal(5, pls[0].NumberOfVertices);
	}

	[Fact]
	public void JdpyMovesTheVertexThereAndInsertsTheTargetWhereThePointIsMidSegment()
	{
		var pls = Drawing(Square(0, 0), ("0", false, "10,-5 10,5"));
		Cad.Run("jdpy", "10,0", "11,-1");
		Assert.Equal("0,0 11,-1 10,10 0,10", Xy(pls[0]));
		Assert.Equal("10,-5 11,-1 10,5", Xy(pls[1]));
		pls = Drawing(Square(60, 0), Square(70, 0));
		Assert.Contains("已修改2处", Cad.Run("jdpy", "70,0", "70,-2"));
		Assert.Equal("60,0 70,-2 70,10 60,10", Xy(pls[0]));
		Assert.Equal("70,-2 80,0 80,10 70,10", Xy(pls[1]));
	}

	[Fact]
	public void SdRemovesTheVertexAndKeepsAClosedPolylineClosed()
	{
		var pls = Drawing(("0", true, "0,0 10,0 15,5 10,10 0,10"), ("0", false, "15,5 20,5 20,0"));
		string output = Cad.Run("sd", "15,5");
		Assert.Equal("0,0 10,0 10,10 0,10", Xy(pls[0]));
		Assert.True(pls[0].Closed);
		Assert.Equal("20,5 20,0", Xy(pls[1]));
		Assert.Contains("已删除2个点（其中非闭合1个）", output);
	}

	[Fact]
	public void MjsfScalesTheChosenPolylinesToTheAreaAboutTheirCentroid()
	{
		var pls = Drawing(Square(0, 0), ("0", false, "0,0 5,5"));
		RunWithDialog<fDlgWj>(form =>
		{
			All(form).OfType<TextBox>().Single().Text = "400";
			Click(form, "确定");
		}, "mjsf", "ALL");
		Assert.Equal("-5,-5 15,-5 15,15 -5,15", Xy(pls[0]));
		Assert.Equal("0,0 5,5", Xy(pls[1]));
	}

	[Fact]
	public void ZdbhPlacesNumberedTextsAtTheClicksAndRemembersTheNext()
	{
		Drawing(Square(0, 0));
		Cad.Run("zdbh", "A08", "5,5", "20,5", "");
		Pump();
		var texts = Texts("标注-编号");
		Assert.Equal(new[] { "A08", "A09" }, texts.Select(x => x.TextString));
		Assert.Equal(new Point2d(5, 5), Centre(texts[0]));
		Assert.Equal(new Point2d(20, 5), Centre(texts[1]));
		Assert.Equal("A10", AppHost.AppContext.zdbh默认文本);
		Cad.Run("zdbh", "", "0,0", "");
		Pump();
		Assert.Equal("A10", Texts("标注-编号").Last().TextString);
	}

	[Fact]
	public void KsbhNumbersThePolygonsRowByRowAndWritesTheNumberField()
	{
		var pls = Drawing(Square(20, 0), Square(0, 0));
		Cad.Run("ksbh", "ALL", "B1", "2", "");
		var guide = o.GetAllObjs_("编号-辅助线").Single();
		Assert.Equal(5, guide.ver.ps.Count);
		var texts = Texts("标注-编号");
		Assert.Equal(new[] { "B1", "B2" }, texts.Select(x => x.TextString));
		Assert.True(texts[0].Position.X < 10 && texts[1].Position.X > 20);
		Assert.Equal("B1", new ObjDat(pls[1], false, true).zd.GetZDvalue("标注-编号", "", CADCode.All));
		Assert.Equal("B2", new ObjDat(pls[0], false, true).zd.GetZDvalue("标注-编号", "", CADCode.All));
		Assert.Equal(2, Texts("编号_引线").Count);
	}

	[Fact]
	public void YxbhNumbersAlongTheGuideLineAndWritesNoFieldWhenAskedNot()
	{
		var pls = Drawing(Square(0, 0), Square(20, 0), ("0", false, "40,5 -5,5"));
		Cad.Run("yxbh", "ALL", pls[2].Handle.ToString(), "C01", "0");
		var texts = Texts("标注-编号");
		Assert.Equal(new[] { "C01", "C02" }, texts.Select(x => x.TextString));
		Assert.True(texts[0].Position.X > 20 && texts[1].Position.X < 10);
		Assert.Equal(new[] { "10.0000", "30.0000" }, Texts("编号_引线").Select(x => x.TextString));
		Assert.Equal("", new ObjDat(pls[1], false, true).zd.GetZDvalue("标注-编号", "", CADCode.All));
	}

	[Fact]
	public void AGuideThatCrossesNoPolygonOrdersThemByTheirNearestSegment()
	{
		var pls = Drawing(Square(0, 0), Square(20, 0), ("0", false, "25,20 25,15 5,15"));
		Cad.Run("yxbh", "ALL", pls[2].Handle.ToString(), "1", "0");
		var texts = Texts("标注-编号");
		Assert.Equal(new[] { "1", "2" }, texts.Select(x => x.TextString));
		Assert.True(texts[0].Position.X > 20);
	}

	[Fact]
	public void ScalingToAnAreaKeepsTheCentroidAndRefusesAFlatShape()
	{
		var ver = new ObjVer(new List<BoundaryPoint> { new BoundaryPoint(0, 0), new BoundaryPoint(4, 0), new BoundaryPoint(4, 2), new BoundaryPoint(0, 2), new BoundaryPoint(0, 0) });
		Assert.True(fDlgWj.按面积缩放(ver, 2));
		Assert.Equal(2, ver.Arem, 9);
		Assert.Equal(2, ver.z质心点.x, 9);
		Assert.Equal(1, ver.z质心点.y, 9);
		var flat = new ObjVer(new List<BoundaryPoint> { new BoundaryPoint(0, 0), new BoundaryPoint(4, 0) });
		Assert.False(fDlgWj.按面积缩放(flat, 2));
	}

	[Fact]
	public void MoveToPointCentresTheEntityOrACopyOnThePoint()
	{
		Drawing(Square(0, 0));
		o.t(t =>
		{
			var text = new DBText { TextString = "12", Height = 1, Position = new Point3d(100, 100, 0) };
			o.AddEn_(text);
			var copy = LanriNex.MatrixOp.MoveToPoint(text, new BoundaryPoint(3, 4), true);
			Assert.NotSame(text, copy);
			Assert.Equal(new Point3d(100, 100, 0), text.Position);
			Assert.Equal(new Point2d(3, 4), Centre(copy));
			Assert.Same(text, LanriNex.MatrixOp.MoveToPoint(text, new BoundaryPoint(-1, 0), false));
			Assert.Equal(new Point2d(-1, 0), Centre(text));
		});
	}
}
