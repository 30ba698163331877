using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using RalvoDor;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

/// <summary>The 宗地属性 panel (App.Grid.AttributeGridPanel), opened by ParcelDataLoader.ShowParcelAttributeTab.</summary>
public class AttributeGridTests
{
	// A new drawing: 10x10 parcels on 权属 at x = 0, 20, ... each with the given value of the 宗地 field 35252 (SKYZD).
	static List<ObjectId> Drawing(params string[] owners)
	{
		Cad.NewParcelDrawing();
		var ids = new List<ObjectId>();
		o.t(t =>
		{
			for (int i = 0; i < owners.Length; i++)
			{
				var pl = new Polyline { Closed = true, Layer = "权属" };
				foreach (var (dx, dy) in new[] { (0, 0), (10, 0), (10, 10), (0, 10) })
				{
					pl.AddVertexAt(pl.NumberOfVertices, new Point2d(20 * i + dx, dy), 0, 0, 0);
				}
				ids.Add(o.AddEn_(pl));
				var dat = new ObjDat(pl, false, true);
				dat.zd.SetZDvalue("35252", owners[i]);
				dat.zd.SaveObjZD_();
			}
		});
		return ids;
	}

	// The panel as ParcelDataLoader opens it after a topology check. The check's own run asks the licence server
	// (PolygonGroupService.RequestConfirmation), which refuses, so the test starts behind that gate: the check's
	// form and the collector of the 权属 polygons, made as RunAreaCheck makes them once the server has confirmed.
	static App.Grid.AttributeGridPanel Open()
	{
		var check = new PromptHelper.TopologyCheckForm();
		check.Results = new CadAreaCheck.ParcelAreaChecker { ObjectCollector = new ParcelLabeling.BoundaryBuilder() };
		o.t(t =>
		{
			foreach (ObjDat obj in o.GetAllObjs_("权属"))
			{
				obj.ReadVer_(false);
				check.Results.ObjectCollector.AddGroup(obj);
			}
			check.Results.ObjectCollector.UpdateOverlapWeights();
		});
		var panel = Cadastre.Parcel.ParcelDataLoader.Instance.ShowParcelAttributeTab(null, AppHost.zd字段.宗地);
		Pump(600);   // what ShowParcelAttributeTab leaves to run 500 ms later (ResizeSplitter, ScheduleAction)
		return panel;
	}

	// The column of the field named name. The field names are StringTable tokens (the table lacks their texts); 35252 is
	// a 挂接修改字段, the kind of field the panel saves, read and written as the SKYZD pair of that name.
	static int Column(App.Grid.AttributeGridPanel panel, string name)
	{
		return Enumerable.Range(0, panel.Grid.ColumnsCount).First(c => (string)panel.Grid[0, c].Value == name);
	}

	static string[] ColumnValues(App.Grid.AttributeGridPanel panel, int column)
	{
		return Enumerable.Range(1, panel.Grid.RowsCount - 1).Select(r => (string)panel.Grid[r, column].Value).ToArray();
	}

	static void Pump(int ms)
	{
		var sw = System.Diagnostics.Stopwatch.StartNew();
		while (sw.ElapsedMilliseconds < ms)
		{
			Application.DoEvents();
			System.Threading.Thread.Sleep(10);
		}
	}

	static void Close()
	{
		SkyGIS.MainUI.TabOpBottom.tabView?.Close();
	}

	[Fact]
	public void ThePanelShowsOneRowPerParcelWithItsAttributes()
	{
		Drawing("张三", "李四");
		var panel = Open();
		try
		{
			Assert.Equal(3, panel.Grid.RowsCount);
			Assert.Equal(new[] { "张三", "李四" }, ColumnValues(panel, Column(panel, "35252")));
			Assert.True(panel.ExportButton3.Enabled);
		}
		finally
		{
			Close();
		}
	}

	[Fact]
	public void AnEditedCellSavedFromThePanelIsInTheSavedDrawingsXData()
	{
		var ids = Drawing("张三", "李四");
		var panel = Open();
		try
		{
			panel.AssignCellValue((SourceGrid.Cells.Cell)panel.Grid[2, Column(panel, "35252")], "王五", true);
			panel.ExportButton3.PerformClick();
			string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".dxf");
			AcadApp.DocumentManager.MdiActiveDocument.Database.SaveAs(file, DwgVersion.Current);
			string dxf = File.ReadAllText(file);
			Assert.Contains("王五", dxf);
			Assert.DoesNotContain("李四", dxf);
			Assert.Equal("王五", Field(ids[1], "35252"));
			Assert.Equal("张三", Field(ids[0], "35252"));
		}
		finally
		{
			Close();
		}
	}

	static string Field(ObjectId id, string name)
	{
		string v = null;
		o.t(t => v = new ObjDat(o.GetEn_(id, OpenMode.ForRead), false, true).zd.GetZDvalue(name, null, CADCode.All));
		return v;
	}

	[Fact]
	public void HidingUnselectedRowsKeepsTheSelectedParcelsAndShowAllBringsTheRestBack()
	{
		Drawing("张三", "李四", "王五");
		var panel = Open();
		try
		{
			panel.Grid.Selection.ResetSelection(false);
			panel.Grid.Selection.SelectRow(2, true);
			panel.AddButton.PerformClick();
			Assert.Equal(new[] { false, true, false }, Enumerable.Range(1, 3).Select(r => panel.Grid.Rows[r].Visible));
			panel.ConfirmButton.PerformClick();
			Assert.All(Enumerable.Range(1, 3), r => Assert.True(panel.Grid.Rows[r].Visible));
		}
		finally
		{
			Close();
		}
	}

	[Fact]
	public void ExportWritesTheGridToAnExcelFile()
	{
		Drawing("张三", "李四");
		var panel = Open();
		try
		{
			string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xls");
			AcadApp.Input = new StringReader(file + "\n");
			panel.CollapseMenuItem.PerformClick();
			using (var s = File.OpenRead(file))
			{
				var sheet = NPOI.SS.UserModel.WorkbookFactory.Create(s).GetSheetAt(0);
				int c = Column(panel, "35252");
				Assert.Equal("35252", sheet.GetRow(0).GetCell(c).StringCellValue);
				Assert.Equal(new[] { "张三", "李四" }, new[] { 1, 2 }.Select(r => sheet.GetRow(r).GetCell(c).StringCellValue));
				Assert.NotEqual(sheet.GetRow(0).GetCell(c).CellStyle.Index, sheet.GetRow(1).GetCell(c).CellStyle.Index);   // the header's own style
				Assert.Equal(sheet.GetRow(1).GetCell(c).CellStyle.Index, sheet.GetRow(2).GetCell(c).CellStyle.Index);
			}
		}
		finally
		{
			Close();
		}
	}

	[Fact]
	public void WithNoActiveCellScheduleActionClicksTheFirstCell()
	{
		Drawing("张三", "李四");
		var panel = Open();
		try
		{
			panel.Grid.Selection.ResetSelection(false);
			Assert.Equal(-1, panel.Grid.Selection.ActivePosition.Row);
			panel.ScheduleAction(null);
			Assert.Equal((1, 1), (panel.Grid.Selection.ActivePosition.Row, panel.Grid.Selection.ActivePosition.Column));
		}
		finally
		{
			Close();
		}
	}

	[Fact]
	public void ReloadingRunsTheTopologyCheckWhichTheLicenceServerRefuses()
	{
		Drawing("张三", "李四");
		var panel = Open();
		string address = Cad.FreeAddress();
		using (var server = new LicenceServer.RefusingLicenceServer(address))
		{
			AppHost.AppContext.zmq服务器 = address;
			AppHost.AppContext.zmq等待毫秒 = 5000;
			try
			{
				panel.AssignCellValue((SourceGrid.Cells.Cell)panel.Grid[2, Column(panel, "35252")], "王五", true);
				panel.RedoButton.PerformClick();
				Assert.Equal(1, server.Requests);
				Assert.Equal(new[] { "张三", "王五" }, ColumnValues(panel, Column(panel, "35252")));
			}
			finally
			{
				Close();
			}
		}
	}

	[Fact]
	public void LocateSelectsTheParcelOfTheActiveRowInTheDrawing()
	{
		var ids = Drawing("张三", "李四");
		var panel = Open();
		try
		{
			panel.Grid.Selection.ResetSelection(false);
			panel.Grid.Selection.SelectCell(new SourceGrid.Position(2, 1), true);
			panel.PageButton.PerformClick();
			Assert.Equal(new[] { ids[1] }, AcadApp.DocumentManager.MdiActiveDocument.Editor.SelectImplied().Value.GetObjectIds());
		}
		finally
		{
			Close();
		}
	}

	[Fact]
	public void PickingObjectsInTheDrawingKeepsOnlyTheirRows()
	{
		Drawing("张三", "李四", "王五");
		var panel = Open();
		try
		{
			AcadApp.Input = new StringReader("W 19,-1 31,11\n");
			panel.RefreshButton.PerformClick();
			Assert.Equal(new[] { false, true, false }, Enumerable.Range(1, 3).Select(r => panel.Grid.Rows[r].Visible));
			Assert.True(panel.ConfirmButton.Enabled);
		}
		finally
		{
			Close();
		}
	}
}
