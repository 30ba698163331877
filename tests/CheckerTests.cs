using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using LanriNex.Engine.DatError;
using OwnershipBoundaryCheck;
using RalvoDor;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

/// <summary>
/// The checkers the program reaches, each on a small drawing: the ownership checks and the annex linking of
/// ParcelAreaChecker (BoundaryChecker, ObjDatClassifier), the 权属挂接 check of the attribute grid (AttachChecker with
/// DatErrorChecker) and its 挂接修一修 palette (AttachmentCheckPanel on an Excel sheet).
/// </summary>
public class CheckerTests
{
	// A new drawing with the settings fresh; squares (layer, x, y, size, 宗地编号 or null) as ObjDat.
	static List<ObjDat> Draw(params (string layer, double x, double y, double s, string number)[] squares)
	{
		Cad.Start();
		AcadApp.DocumentManager.Add(null);
		AppHost.AppContext = new 记忆 { 保存路径 = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) };
		AppHost.AppContext.layer_qs.Add("权属");
		o.d.layer.CreateLayer_(squares.Select(q => q.layer).Distinct().ToArray());
		var objs = new List<ObjDat>();
		o.t(t =>
		{
			foreach (var q in squares)
			{
				var pl = new Polyline { Closed = true, Layer = q.layer };
				foreach (var (dx, dy) in new[] { (0.0, 0.0), (q.s, 0.0), (q.s, q.s), (0.0, q.s) })
				{
					pl.AddVertexAt(pl.NumberOfVertices, new Point2d(q.x + dx, q.y + dy), 0, 0, 0);
				}
				o.AddEn_(pl);
				var dat = new ObjDat(pl, true, true);
				if (q.number != null)
				{
					dat.zd.SetZDvalue("宗地编号", q.number);
					dat.zd.SaveObjZD_();
				}
				objs.Add(dat);
			}
		});
		return objs;
	}

	[Fact]
	public void OwnershipCheckLinksContainedBuildingsAndReportsOnesCrossingTheParcel()
	{
		List<ObjDat> objs = Draw(("权属", 0, 0, 20, null), ("房屋", 2, 2, 5, null), ("房屋", 18, 10, 5, null), ("房屋", 40, 0, 5, null));
		List<ObjDat> zones = objs.Take(1).ToList(), buildings = objs.Skip(1).ToList();

		NodeItem node = BoundaryChecker.BuildOwnershipNode(zones, buildings, "宗地", "房屋", "房屋权属", new List<ObjDat>(), 3);
		Assert.Equal(new[] { buildings[0], buildings[1] }, zones[0].body.GetObjRefObjDats("宗地"));
		Assert.Empty(buildings[2].par.GetObjRefObjDats("房屋"));
		NodeItem crossing = Assert.Single(node.body);
		Assert.Equal(buildings[1], Assert.Single(crossing.objs));
		Assert.Equal(15.0, (double)crossing.tag, 3);
	}

	[Fact]
	public void OverlapCheckFindsOverlappingParcelsAndPassesCleanOnes()
	{
		AppHost.AppContext.tp拓扑.tprc拓扑容差 = 0.001;
		List<ObjDat> overlapping = Draw(("权属", 0, 0, 10, null), ("权属", 5, 5, 10, null));
		Assert.NotEmpty(BoundaryChecker.CheckOverlaps(overlapping, new List<ObjDat>(), false).body);
		Assert.True(BoundaryChecker.IntersectsBoundary(overlapping[0], overlapping[1]));

		List<ObjDat> apart = Draw(("权属", 0, 0, 10, null), ("权属", 10, 0, 10, null));
		Assert.Empty(BoundaryChecker.CheckOverlaps(apart, new List<ObjDat>(), false).body);
		Assert.False(BoundaryChecker.IntersectsBoundary(apart[0], apart[1]));
	}

	[Fact]
	public void AnnexesGoToTheBuildingTheyShareAnEdgeWithOrAreConnectedTo()
	{
		string connector = "房屋" + StringTable.StringTable.GetStringByToken(21246);
		List<ObjDat> objs = Draw(("房屋", 0, 0, 10, null), ("房屋", 60, 0, 10, null), ("房屋", 10, 0, 4, null), ("房屋", 30, 0, 4, null), ("房屋", 50, 0, 4, null));
		o.d.layer.CreateLayer_(connector);
		var line = new Polyline { Layer = connector };
		o.t(t =>
		{
			line.AddVertexAt(0, new Point2d(52, 2), 0, 0, 0);
			line.AddVertexAt(1, new Point2d(65, 5), 0, 0, 0);
			o.AddEn_(line);
		});
		List<ObjDat> buildings = objs.Take(2).ToList(), annexes = objs.Skip(2).ToList();

		CadBuildingGrouping.ObjDatClassifier.LinkAndClassify(buildings, annexes, new List<ObjDat> { new ObjDat(line, true, true) }, new List<ObjDat>(), 0.1, false);
		string owner = StringTable.StringTable.GetStringByToken(20314);
		Assert.Equal(new[] { buildings[0] }, annexes[0].body.GetObjRefObjDats(owner));
		Assert.Empty(annexes[1].body.GetObjRefObjDats(owner));
		Assert.Equal(new[] { buildings[1] }, annexes[2].body.GetObjRefObjDats(owner));
	}

	// The length an annex shares with a building (its run of vertices on the building's edge): two runs parted by one
	// vertex off the edge count each on its own, not joined across the gap.
	[Fact]
	public void SharedEdgeLengthIsTheLongestRunOfVerticesOnTheEdge()
	{
		var edge = new List<SkyGe.GisBase.BoundaryPoint> { new SkyGe.GisBase.BoundaryPoint(0, 0), new SkyGe.GisBase.BoundaryPoint(20, 0) };
		var annex = new[] { (0, 0), (10, 0), (11, 5), (12, 0), (20, 0), (20, 10), (0, 10), (0, 0) }.Select(p => new SkyGe.GisBase.BoundaryPoint(p.Item1, p.Item2)).ToList();
		Assert.Equal(10, CadBuildingGrouping.ObjDatClassifier.GetMaxInnerSpan(annex, edge, 0.001), 6);
	}

	// Parcels on 权属 with these numbers, as the attribute grid hands its loaded rows on.
	static List<CadLabeling.CadLabelTag> Parcels(string[] numbers) =>
		Draw(numbers.Select((n, i) => ("权属", 20.0 * i, 0.0, 10.0, n)).ToArray()).Select(d => new CadLabeling.CadLabelTag { Dat = d }).ToList();

	// The 权属挂接 check over the grid's parcels (the grid's 挂接 run), numbers read by the field script.
	static PropertyLineCheck.AttachChecker AttachCheck(params string[] numbers)
	{
		var checker = new PropertyLineCheck.AttachChecker { AttachConfig = new GJdat { gj挂接方案 = 2, gj挂接字段 = "宗地编号" } };
		checker.RunCheckFromItems(Parcels(numbers), false);
		return checker;
	}

	static T Field<T>(object obj, string name) => (T)obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);

	[Fact]
	public void AttachCheckFindsMissingDuplicateIllegalAndSkippedNumbers()
	{
		var checker = AttachCheck("1", "1", "", "5", "6-1");
		Assert.Equal(new[] { 1, 1, 1, 1 }, ViewCon.errorList.Select(n => n.body.Count));
		Field<Button>(checker, "attachButton").PerformClick();
		Assert.Null(checker.PaletteHost);
		checker.ErrorView.Close();

		checker = AttachCheck("1", "2", "3");
		Assert.All(ViewCon.errorList, n => Assert.Empty(n.body));
		checker.ErrorView.Close();

		checker = AttachCheck("1", "", "");   // two missing numbers are no duplicate
		Assert.Equal(new[] { 0, 2, 0, 0 }, ViewCon.errorList.Select(n => n.body.Count));
		checker.ErrorView.Close();
	}

	// 挂接修一修 after a clean check of parcels with these numbers, the sheet's rows (宗地编号[,关系]) read as households
	// (the grid's 户信息 setting) or, through the import dialog, as plain rows. Returns the counts of the palette's
	// trees (rows, then parcels) and whether 确认挂接 handed the parcels on.
	static (int[] trees, bool handedOn) AttachPanel(bool households, string[] numbers, params string[] rows)
	{
		string xlsx = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
		var book = new NPOI.XSSF.UserModel.XSSFWorkbook();
		var sheet = book.CreateSheet("户");
		string[] lines = new[] { "宗地编号,关系" }.Concat(rows).ToArray();
		for (int r = 0; r < lines.Length; r++)
		{
			string[] cells = lines[r].Split(',');
			var row = sheet.CreateRow(r);
			for (int c = 0; c < cells.Length; c++)
			{
				row.CreateCell(c).SetCellValue(cells[c]);
			}
		}
		using (var file = File.Create(xlsx))
		{
			book.Write(file);
		}
		List<CadLabeling.CadLabelTag> parcels = Parcels(numbers);
		var checker = new PropertyLineCheck.AttachChecker();
		if (households)
		{
			checker.CadDocument = new ExcelAttachSource { Excel文件 = xlsx, CAD关联字段 = "宗地编号", Excel关联字段 = "宗地编号", Excel成员关系字段 = "关系" };
			checker.AttachConfig = checker.CadDocument.GetGJdat();
		}
		else
		{
			checker.AttachConfig = new GJdat { gj挂接方案 = 2, gj挂接字段 = "宗地编号", gjExcel = xlsx, gjExcelZD = "宗地编号" };
			Cad.OnDialog<ExcelImportForms.ExcelImportDialog>(f => ((Button)f.AcceptButton).PerformClick());
		}
		bool handedOn = false;
		checker.NextAction = objs => handedOn = objs.Count == numbers.Length;
		checker.RunCheckFromItems(parcels, false);
		Field<Button>(checker, "attachButton").PerformClick();
		AttachmentCheck.AttachmentCheckPanel panel = checker.PaletteHost;
		try
		{
			int[] trees = Field<TreeView>(panel, "treeRows").Nodes.Cast<TreeNode>().Concat(Field<TreeView>(panel, "treeError").Nodes.Cast<TreeNode>())
				.Select(n => n.Nodes.Count).ToArray();
			Field<Button>(panel, "btnAttach").PerformClick();
			return (trees, handedOn);
		}
		finally
		{
			panel.HidePalette();
		}
	}

	[Fact]
	public void AttachPanelMatchesParcelsToHouseholdsAndListsTheRest()
	{
		var (trees, handedOn) = AttachPanel(true, new[] { "1", "2" }, "1,子", "1,户主", "1,子", "9,户主");
		Assert.Equal(new[] { 1, 1, 1, 1 }, trees);
		Assert.True(handedOn);
		(trees, handedOn) = AttachPanel(true, new[] { "1", "9" }, "1,户主", "1,子", "9,");
		Assert.Equal(new[] { 0, 0, 0, 2 }, trees);
		Assert.True(handedOn);
	}

	[Fact]
	public void AttachPanelMatchesParcelsToSheetRowsAndHoldsBackDuplicates()
	{
		var (trees, handedOn) = AttachPanel(false, new[] { "1", "2", "3" }, "1", "1", "3", "8");
		Assert.Equal(new[] { 1, 1, 1, 1, 1 }, trees);
		Assert.False(handedOn);
		(trees, handedOn) = AttachPanel(false, new[] { "1", "2" }, "1", "2");
		Assert.Equal(new[] { 0, 0, 0, 0, 2 }, trees);
		Assert.True(handedOn);
	}
}
