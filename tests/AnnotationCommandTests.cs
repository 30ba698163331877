using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using RalvoDor;
using SkyEngin.ZJEngin;
using SkyGe.GisBase;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

/// <summary>智能注记: each command run by its 默认命令 on a small drawing; its dialogs driven through their buttons.</summary>
public class AnnotationCommandTests
{
	static T Field<T>(object form, string name) =>
		(T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);

	/// <summary>A new drawing: squares of side 10 on 地块 at x = 0, 10 (sharing an edge), with the CASS codes (编码) 001, 002 and the fields 权利人 甲, 乙.</summary>
	static void Drawing()
	{
		Cad.Start();
		AcadApp.DocumentManager.Add(null);
		AppHost.AppContext = new 记忆 { 保存路径 = Path.GetTempFileName() };
		o.c.保存路径 = Path.GetTempFileName();
		o.d.layer.CreateLayer_("地块");
		o.t(t =>
		{
			for (int i = 0; i < 2; i++)
			{
				var pl = new Polyline { Closed = true, Layer = "地块" };
				foreach (var (dx, dy) in new[] { (0, 0), (10, 0), (10, 10), (0, 10) })
				{
					pl.AddVertexAt(pl.NumberOfVertices, new Point2d(i * 10 + dx, dy), 0, 0, 0);
				}
				o.AddEn_(pl);
				var obj = new ObjDat(pl, true, true);
				obj.zd.CASS码_完整 = "00" + (i + 1);
				obj.zd.SetZDvalue("权利人", i == 0 ? "甲" : "乙");
				obj.zd.SaveObjZD_();
			}
		});
	}

	static List<DBText> Texts(string layer) => o.GetAllObjs_(layer).Select(x => x.en).OfType<DBText>().ToList();

	static DBText At(List<DBText> texts, double x, double y) => texts.Single(t => Math.Abs(t.Position.X - x) < 1e-6 && Math.Abs(t.Position.Y - y) < 1e-6);

	/// <summary>When a form of type T shows, runs act on it (once).</summary>

	static void PickLayer(string layer) => Cad.OnDialog<LayerPicker.LayerPickerForm>(f =>
	{
		f.LayerSelector.SelCheck(true, new[] { layer });
		Field<Button>(f, "run").PerformClick();
	});

	[Fact]
	public void Zj1WritesTheScriptValueAtEachParcelsInside()
	{
		Drawing();
		Cad.Run("zj1", "ALL", "[编码]", "2", "注记1");
		var texts = Texts("注记1");
		Assert.Equal(2, texts.Count);
		Assert.Equal("001", At(texts, 5, 5).TextString);
		Assert.Equal("002", At(texts, 15, 5).TextString);
		Assert.All(texts, t => Assert.Equal(2, t.Height));
	}

	[Fact]
	public void Zj11AnnotatesTheLayerPickedInTheDialog()
	{
		Drawing();
		PickLayer("地块");
		Cad.Run("zj11", "编码", "", "注记11");
		Assert.Equal("地块", o.c.zjLayer1);
		Assert.Equal(new[] { "001", "002" }, Texts("注记11").Select(t => t.TextString).OrderBy(s => s));
	}

	[Fact]
	public void DhzjStacksTheLinesAroundTheInsidePoint()
	{
		Drawing();
		Cad.Run("dhzj", "ALL", "[编码];[权利人]", "1", "注记2");
		var texts = Texts("注记2");
		Assert.Equal("001", At(texts, 5, 5.75).TextString);
		Assert.Equal("甲", At(texts, 5, 4.25).TextString);
	}

	[Fact]
	public void Dhzj2AnnotatesTheLayerPickedInTheDialog()
	{
		Drawing();
		PickLayer("地块");
		Cad.Run("dhzj2", "[编码];[权利人]", "1", "注记22");
		Assert.Equal(4, Texts("注记22").Count);
	}

	[Fact]
	public void Zj2WritesNumeratorOverDenominatorWithABar()
	{
		Drawing();
		Cad.Run("zj2", "ALL", "[编码]", "[权利人]", "1", "注记3");
		var texts = Texts("注记3");
		Assert.Equal("002", At(texts, 15, 5.8).TextString);
		Assert.Equal("乙", At(texts, 15, 4.2).TextString);
		var bars = o.GetAllObjs_("注记3").Where(x => x.en is Polyline).ToList();
		Assert.Equal(2, bars.Count);
		Assert.All(bars, b => Assert.Equal(5, b.ver.ps[0].y, 9));
	}

	[Fact]
	public void Zj22AnnotatesTheLayerPickedInTheDialog()
	{
		Drawing();
		PickLayer("地块");
		Cad.Run("zj22", "[编码]", "[权利人]", "1", "注记33");
		Assert.Equal("地块", o.c.zjLayer2);
		Assert.Equal(4, Texts("注记33").Count);
	}

	[Fact]
	public void Zj3AddsTheAreaRightOfTheFraction()
	{
		Drawing();
		Cad.Run("zj3", "ALL", "[编码]", "[权利人]", "1", "注记4");
		var texts = Texts("注记4");
		Assert.Equal(6, texts.Count);
		var area = texts.Where(t => t.TextString == "100.00").ToList();
		Assert.Equal(2, area.Count);
		Assert.All(area, t => Assert.Equal(5, t.Position.Y, 9));
		Assert.Contains(area, t => t.Position.X > 5);
	}

	[Fact]
	public void Zj33AnnotatesTheLayerPickedInTheDialog()
	{
		Drawing();
		PickLayer("地块");
		Cad.Run("zj33", "[编码]", "[权利人]", "1", "注记44");
		Assert.Equal("地块", o.c.zjLayer3);
		Assert.Equal(2, Texts("注记44").Count(t => t.TextString == "100.00"));
	}

	[Fact]
	public void QyxDrawsALeaderBetweenThePickedPoints()
	{
		Drawing();
		Cad.OnDialog<LeaderLines.LeaderLineForm>(f => Field<Button>(f, "draw").PerformClick());
		Cad.Run("qyx", "5,5", "30,20", "");
		var lead = Assert.Single(o.GetAllObjs_("牵引线"));
		Assert.Equal(new[] { 5.0, 5, 30, 20 }, lead.ver.ps.SelectMany(p => new[] { p.x, p.y }));
	}

	[Fact]
	public void JlzjWritesEachEdgeLengthOutsideAndSharedEdgesOnce()
	{
		Drawing();
		Cad.OnDialog<DistanceLabelSettings.DistanceLabelForm>(f =>
		{
			Field<CheckBox>(f, "不重复").Checked = true;
			Field<Button>(f, "ok").PerformClick();
		});
		Cad.Run("jlzj", "ALL");
		var texts = Texts("ZJJL");
		Assert.Equal(7, texts.Count);
		Assert.All(texts, t => Assert.Equal("10.00", t.TextString));
		Assert.Contains(texts, t => Math.Abs(t.Position.X - 5) < 1e-9 && t.Position.Y < 0);
		Assert.True(AppHost.AppContext.jlzj.不进行重复注记);
		Assert.All(texts, t => Assert.True(t.TextStyle.IsNull));   // no 字体样式: the default style
		Cad.OnDialog<DistanceLabelSettings.DistanceLabelForm>(f =>
		{
			Field<TextBox>(f, "样式").Text = "Standard";
			Field<Button>(f, "ok").PerformClick();
		});
		Cad.Run("jlzj", "ALL");
		var styled = Texts("ZJJL").Where(t => !texts.Any(x => x.ObjectId == t.ObjectId)).ToList();
		Assert.Equal(7, styled.Count);
		Assert.False(o.d.font.GetObj("Standard").font.ObjectId.IsNull);
		Assert.All(styled, t => Assert.Equal(o.d.font.GetObj("Standard").font.ObjectId, t.TextStyle));
	}

	static void ZJDialog(bool collinear) => Cad.OnDialog<RalvoDor.SuperZJ.SuperZJForm>(f =>
	{
		Field<CheckBox>(f, "c单行").Checked = true;
		Field<TextBox>(f, "t单行").Text = "[权利人]";
		Field<CheckBox>(f, "c沿线").Checked = collinear;
		Field<CheckBox>(f, "c共线").Checked = collinear;
		Field<TextBox>(f, "t图层").Text = "自定义";
		Field<Button>(f, "ok").PerformClick();
	});

	[Fact]
	public void CjzjDrawsTheChosenAnnotationsAndKeepsTheConfig()
	{
		Drawing();
		ZJDialog(true);
		Cad.Run("cjzj", "ALL");
		var texts = Texts("自定义");
		Assert.Equal("甲", At(texts, 5, 5).TextString);
		Assert.Equal(8, texts.Count(t => t.TextString == "10.00"));
		Assert.Single(AppHost.AppContext.zjConf.沿线注记);
	}

	[Fact]
	public void Cjzj1AnnotatesTheLayerPickedInTheDialog()
	{
		Drawing();
		PickLayer("地块");
		ZJDialog(false);
		Cad.Run("cjzj1");
		Assert.Equal(new[] { "乙", "甲" }, Texts("自定义").Select(t => t.TextString).OrderBy(s => s));
	}

	static ObjDat Square() => new ObjDat(new List<BoundaryPoint> { new BoundaryPoint(0, 0), new BoundaryPoint(10, 0), new BoundaryPoint(10, 10), new BoundaryPoint(0, 10) }) { ver = { isClosed = true } };

	[Theory]
	[InlineData(true, -1)]
	[InlineData(false, 1)]
	public void AnEdgeLabelGoesOutsideOrInsideAndReadsUpright(bool outside, double y)
	{
		Drawing();
		o.t(t =>
		{
			var en = (DBText)沿线注记项.边注记("x", Square(), new BoundaryPoint(10, 0), new BoundaryPoint(0, 0), 1, 1, outside, "边");
			Assert.Equal(new[] { 5, y }, new[] { en.Position.X, en.Position.Y });
			Assert.Equal(0, en.Rotation, 9);
		});
	}

	[Fact]
	public void EdgeTextTakesTheLengthAndTheObjectsFields()
	{
		var obj = Square();
		obj.DatLab = new CoreSYS2.AreaReport3();
		obj.DatLab.SetDatsValue("编码", "7");
		Assert.Equal("7:12.35", 沿线注记项.长度文字(obj, "[编码]:[实测长度]", 12.346));
		Assert.Equal("", obj.DatLab.dats.Where(d => d.name == "实测长度").Select(d => d.value).FirstOrDefault() ?? "");
	}
}
