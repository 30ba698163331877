using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using LandParcels;
using LicenceServer;
using ParcelLabeling;
using RalvoDor;
using SkyGe.GisBase;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;
using S = StringTable.StringTable;

/// <summary>
/// The parcel pipeline. The loader, the export dialog and the cutting palette run up to the licence gate and
/// stop at its refusal. Behind the gate (the steps the code takes after a confirmation, run as it runs them): the
/// boundary points and lines of a parcel, its labels and unit figures, and the export package.
/// </summary>
public class ParcelPipelineTests
{
	// Two 20x20 parcels (权属, drawn clockwise) side by side at x = 0 and 20; in the western one a 10x10 自然幢 and its
	// house (房屋, a type counted whole on each floor) of two floors. Fresh settings point 记忆.zmq服务器 at the given address.
	static void Drawing(string address)
	{
		Cad.NewParcelDrawing();
		AppHost.AppContext.zmq服务器 = address;
		AppHost.AppContext.zmq等待毫秒 = 5000;
		AppHost.AppContext.sz禁用多线程 = true;
		AppHost.AppContext.jz建筑.qb全部.Add(new jzw建筑物 { dm代码 = "141101", mc名称 = "砖房", lx类型 = "房屋", mjxs面积系数 = "1" });
		o.t(t =>
		{
			foreach (var (layer, x0, y0, x1, y1) in new[] { ("权属", 0.0, 20.0, 20.0, 0.0), ("权属", 20.0, 20.0, 40.0, 0.0), ("自然幢", 2.0, 12.0, 12.0, 2.0), ("房屋", 2.0, 12.0, 12.0, 2.0) })
			{
				var pl = new Polyline { Closed = true, Layer = layer };
				foreach (var (x, y) in new[] { (x0, y0), (x1, y0), (x1, y1), (x0, y1) })
				{
					pl.AddVertexAt(pl.NumberOfVertices, new Point2d(x, y), 0, 0, 0);
				}
				o.AddEn_(pl);
				if (layer == "房屋")
				{
					var dat = new ObjDat(pl, false, true);
					dat.zd.CASS码_完整 = "141101";
					dat.zd.CASS码楼层 = "2";
					dat.zd.SaveObjZD_();
				}
			}
		});
	}

	static object Call(object target, string name, params object[] args) =>
		target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);

	// The topology check up to its gate (refused), then the part of RunAreaCheck after a confirmation that builds the collector.
	static BoundaryBuilder Collector()
	{
		var check = new PromptHelper.TopologyCheckForm();
		Assert.False(check.RunTopologyCheck(false, "x", "", "", true, true));
		CadAreaCheck.ParcelAreaChecker r = check.Results;
		r.HasPendingChanges = false;
		r.Zones = LanriNex.Engine.CadDatOp.PolsOp.ToPols_(r.Zones, out var _, false);
		OwnershipBoundaryCheck.BoundaryChecker.BuildOwnershipNode(r.PendingObjects, r.Zones, S.GetStringByToken(27930), S.GetStringByToken(28430), S.GetStringByToken(28452), r.OwnershipExtras, LanriNex.CADColorIndex.白);
		OwnershipBoundaryCheck.BoundaryChecker.BuildOwnershipNode(r.Zones, r.Buildings, S.GetStringByToken(28478), S.GetStringByToken(28498), S.GetStringByToken(28518), r.DiffObjects, LanriNex.CADColorIndex.绿);
		r.Zones.ForEach(z => Call(r, "ClassifyZoneObjects", z));
		r.ObjectCollector = new BoundaryBuilder { ExtraSource = r };
		r.PendingObjects.ForEach(r.ObjectCollector.AddGroup);
		r.ObjectCollector.UpdateOverlapWeights();
		r.ObjectCollector.AddUngroupedObjects(r.Zones);
		return r.ObjectCollector;
	}

	// ProcessParcels up to its gate (refused), then its steps after a confirmation, as if the server gave every parcel back in order.
	static BoundaryBuilder Processed()
	{
		BoundaryBuilder b = Collector();
		Assert.Null(b.ProcessParcels(true, true));
		b.Parcels.Clear();
		b.Parcels.AddRange(PolygonGrouping.PolygonGroupService.ObjectsById.Values.Select(p => (ParcelBuilding)p.tag4));
		for (int i = 0; i < b.Parcels.Count; i++)
		{
			b.Parcels[i].ParcelObject.Lab.dats.Add(new CoreSYS2.DataLabel(S.GetStringByToken(29530), CoreSYS.ListHelper.AddZer(i + 1, 5), false));
		}
		b.Parcels.ForEach(p => Call(b, "ProcessWorkItem", p));
		b.Parcels.ForEach(p => Call(b, "RefreshWorkItem", p));
		Call(b, "GroupAndSortParcels");
		Call(b, "ProcessGroups");
		b.Parcels.ForEach(p => Call(b, "ApplyWorkItemFlags", p));
		b.Parcels.ForEach(p => Call(b, "ReleaseEntity", p));
		b.Parcels.ForEach(p => Call(b, "DispatchEntity", p));
		return b;
	}

	static string Label(ObjDat dat, string name) => dat.Lab.dats.Last(d => d.name == name).value;

	static string Label(ObjDat dat, int token) => Label(dat, S.GetStringByToken(token));

	[Fact]
	public void TheLoaderStopsAtTheRefusal()
	{
		string address = Cad.FreeAddress();
		Drawing(address);
		int shown = Cad.Messages.Count;
		using (var server = new RefusingLicenceServer(address))
		{
			Assert.Null(Cadastre.Parcel.ParcelDataLoader.Instance.LoadParcelObjects(AppHost.zd字段.宗地, null, true, false));
			Assert.Equal(1, server.Requests);
		}
		Assert.Equal(new[] { RefusingLicenceServer.Refusal }, Cad.Messages.Skip(shown));
		Assert.True(PromptHelper.TopologyCheckForm.Instance.Results.HasPendingChanges);
		Assert.Null(PromptHelper.TopologyCheckForm.Instance.Results.ObjectCollector);
		// each check once in the fix dialog's list (its tick decides whether that fix runs)
		List<LanriNex.Engine.DatError.NodeItem> checks = PromptHelper.TopologyCheckForm.Instance.Results.CheckNodes;
		Assert.Equal(checks.Distinct(), checks);
	}

	[Fact]
	public void TheExportDialogStopsAtTheRefusal()
	{
		string address = Cad.FreeAddress();
		Drawing(address);
		string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Directory.CreateDirectory(folder);
		int shown = Cad.Messages.Count;
		using (var server = new RefusingLicenceServer(address))
		using (var form = new App.Export.ExportForm())
		{
			form.Show();
			form.OutputDialog.Text = folder;
			form.ExportButton.PerformClick();
			Assert.Equal(1, server.Requests);
			Assert.True(form.ExportButton.Enabled);
		}
		Assert.Equal(new[] { RefusingLicenceServer.Refusal }, Cad.Messages.Skip(shown));
		Assert.Empty(Directory.GetFileSystemEntries(folder));
	}

	[Fact]
	public void TheCuttingPanelStopsAtTheRefusal()
	{
		string address = Cad.FreeAddress();
		Drawing(address);
		using (var server = new RefusingLicenceServer(address))
		{
			Collector();
			int shown = Cad.Messages.Count;
			Type cache = typeof(App.CadDatErrors.CuttingPanel).GetNestedType("DelegateCache", BindingFlags.NonPublic);
			Call(System.Activator.CreateInstance(cache, true), "ShowCuttingPanel");
			Assert.Equal(2, server.Requests);
			Assert.Equal(new[] { RefusingLicenceServer.Refusal }, Cad.Messages.Skip(shown));
		}
		Assert.Empty(Application.OpenForms.Cast<Form>().Where(f => f.Controls.OfType<App.CadDatErrors.CuttingPanel>().Any()));
	}

	[Fact]
	public void BoundaryPointsAndLinesGoClockwiseFromTheNorthWestCorner()
	{
		string address = Cad.FreeAddress();
		Drawing(address);
		using (new RefusingLicenceServer(address))
		{
			BoundaryBuilder b = Processed();
			List<V3dLine>[] lines = b.Parcels.Select(p => p.ParcelObject.ver.四至.lines).ToArray();
			Assert.Equal(new[] { "0,20", "20,20", "20,0", "0,0" }, lines[0].Select(l => l.p1.x + "," + l.p1.y));
			Assert.Equal(new[] { "20,20", "20,0", "0,0", "0,20" }, lines[0].Select(l => l.p2.x + "," + l.p2.y));
			// 界址点: numbered from the north-west corner; a point two parcels share keeps its number and is a 双界址点;
			// X is the northing, Y the easting.
			ObjDat[] west = lines[0].Select(l => (ObjDat)l.jzd).ToArray();
			ObjDat[] east = lines[1].Select(l => (ObjDat)l.jzd).ToArray();
			Assert.Equal(new[] { "1", "2", "3", "4" }, west.Select(p => Label(p, "JZDH")));
			Assert.Equal(new[] { "2", "5", "6", "3" }, east.Select(p => Label(p, "JZDH")));
			Assert.Equal(new[] { "单界址点", "双界址点", "双界址点", "单界址点" }, west.Select(p => Label(p, "界址点类型")));
			Assert.Equal(new[] { "20", "0" }, new[] { Label(west[0], "X"), Label(west[0], "Y") });
			// 界址线: one per side, each with its own label set
			Assert.All(lines.SelectMany(l => l), l => Assert.NotNull(l.jzx as ObjDat));
			Assert.Equal(4, lines[0].Select(l => l.jzx).Distinct().Count());
		}
	}

	[Fact]
	public void ParcelLabelsAndUnitFiguresComeFromTheDrawing()
	{
		string address = Cad.FreeAddress();
		Drawing(address);
		using (new RefusingLicenceServer(address))
		{
			BoundaryBuilder b = Processed();
			ObjDat west = b.Parcels[0].ParcelObject, east = b.Parcels[1].ParcelObject;
			Assert.Equal(new[] { "00001", "00002" }, new[] { Label(west, 29530), Label(east, 29530) });
			Assert.Equal(new[] { "400.00", "4" }, new[] { Label(west, 30210), Label(west, 27278) });
			// building footprint 100 on 400 (0.25), floor area 2 x 100 on 400 (0.50)
			Assert.Equal(new[] { "100.00", "200.00", "0.25", "0.50" }, new[] { Label(west, 30274), Label(west, 29918), Label(west, 30328), Label(west, 30312) });
			Assert.Equal(new[] { "0.00", "0.00", "0.00" }, new[] { Label(east, 30274), Label(east, 29918), Label(east, 30312) });
			// the unit (自然幢) report: its own area and the exclusive + shared figures adding up
			ObjDat unit = b.Parcels[0].Buildings.Single().ObjData;
			Assert.Equal("0001", Label(unit, 30788));
			double exclusive = double.Parse(Label(unit, "独有建筑面积")), shared = double.Parse(Label(unit, "分摊建筑面积"));
			Assert.Equal((exclusive + shared).ToString("0.00"), Label(unit, "总建筑面积"));
			Assert.Empty(b.Parcels[1].Buildings);
		}
	}

	// The layer PackageProject writes under the given token, as the shapefile stand-in keeps it (a folder of that name).
	static OSGeo.OGR.Layer Layer(string folder, int token)
	{
		string name = S.GetStringByToken(24874) + S.GetStringByToken(token);
		return OSGeo.OGR.Ogr.Open(Path.Combine(folder, name, name + ".shp"), 0).GetLayerByIndex(0);
	}

	[Fact]
	public void TheExportPackageHoldsTheDataFilesAndTheParcelLayers()
	{
		string address = Cad.FreeAddress();
		Drawing(address);
		using (new RefusingLicenceServer(address))
		{
			BoundaryBuilder b = Processed();
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "/";
			var md5 = new List<string>();
			using (var form = new App.Export.ExportForm())
			{
				form.PackageProject(folder, "", b.Parcels, false, false, ref md5);
			}
			// the plug-in's data files, zipped, with their MD5s
			string[] data = Directory.GetFiles(AppHost.PluginPaths.插件目录 + "/数据");
			using (var zip = System.IO.Compression.ZipFile.OpenRead(Directory.GetFiles(folder).Single()))
			{
				Assert.Equal(data.Select(Path.GetFileName).OrderBy(n => n), zip.Entries.Select(e => e.FullName).OrderBy(n => n));
			}
			Assert.Equal(data.Select(CoreSYS.MD5Op.GetMD5HashFromFile).OrderBy(h => h), md5.OrderBy(h => h));
			// 13 layers: 宗地 (2 parcels), 自然幢 (1), 界址线 (4 a parcel), 界址点 (4 a parcel), ...
			Assert.Equal(13, Directory.GetDirectories(folder).Length);
			Assert.Equal(new long[] { 2, 1, 8, 8 }, new[] { 54970, 55016, 55112, 55160 }.Select(t => Layer(folder, t).GetFeatureCount(1)));
			Assert.Equal(new[] { OSGeo.OGR.wkbGeometryType.wkbPolygon, OSGeo.OGR.wkbGeometryType.wkbLineString, OSGeo.OGR.wkbGeometryType.wkbPoint }, new[] { 54970, 55112, 55160 }.Select(t => Layer(folder, t).GetGeomType()).ToArray());
		}
	}

	[Fact]
	public void TheTemplateExportPackagesTheParcelsAndStopsAtTheLicenceRefusal()
	{
		string address = Cad.FreeAddress();
		Drawing(address);
		string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), output = Path.Combine(root, "out");
		// a template folder: one project file and one template, named as the form looks for them
		AppHost.AppContext.out模板文件夹 = Path.Combine(root, "模板");
		Directory.CreateDirectory(AppHost.AppContext.out模板文件夹);
		File.WriteAllText(Path.Combine(AppHost.AppContext.out模板文件夹, S.GetStringByToken(52388)), "");
		File.WriteAllText(Path.Combine(AppHost.AppContext.out模板文件夹, S.GetStringByToken(52410)), "");
		using (var server = new RefusingLicenceServer(address))
		{
			BoundaryBuilder b = Processed();
			int asked = server.Requests, shown = Cad.Messages.Count;
			using (var form = new TemplateExport.TemplateExportForm(b.Parcels))
			{
				form.Show();
				var tree = (TreeView)form.GetType().GetField("templateTree", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
				Assert.Equal(1, tree.Nodes.Count);
				((Control)form.GetType().GetField("outputDirDialog", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Text = output;
				((Button)form.GetType().GetField("exportButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).PerformClick();
			}
			Assert.Equal(asked + 1, server.Requests);
			Assert.Equal(new[] { S.GetStringByToken(52884) }, Cad.Messages.Skip(shown));
		}
		// the parcels were packaged (the data zip and the layers), but no task file was written for the output tool
		string data = output + S.GetStringByToken(52756);
		Assert.Single(Directory.GetFiles(root, Path.GetFileName(data) + S.GetStringByToken(54870) + "*"));
		Assert.False(File.Exists(data + S.GetStringByToken(52810)));
	}

	[Fact]
	public void ThePaletteTreeGroupsTheParcelsByOwner()
	{
		string address = Cad.FreeAddress();
		Drawing(address);
		using (new RefusingLicenceServer(address))
		{
			BoundaryBuilder b = Processed();
			b.Parcels[0].ParcelObject.Lab.dats.Add(new CoreSYS2.DataLabel("业主名称", "张三", false));
			// ShowCuttingPanel's steps after the confirmation: the panel on the collector, its layer cache and tree
			var panel = new App.CadDatErrors.CuttingPanel();
			b.PrimaryFilter = PromptHelper.TopologyCheckForm.Instance.Results;
			panel.Catalog = b;
			Call(panel, "RebuildLayerCache");
			panel.RebuildTree();
			var tree = (TreeView)typeof(App.CadDatErrors.CuttingPanel).GetField("layerTree", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
			// one node for each owner (业主名称) holding its parcels; under a parcel its 自然幢
			Assert.Equal(new[] { b.Parcels[0] }, (List<ParcelBuilding>)tree.Nodes[0].Tag);
			Assert.Equal(new[] { b.Parcels[1] }, (List<ParcelBuilding>)tree.Nodes[1].Tag);
			Assert.Equal(new[] { 1, 0 }, tree.Nodes.Cast<TreeNode>().Select(n => n.Nodes.Cast<TreeNode>().Single().Nodes.Count));
		}
	}

	[Fact]
	public void AnAnnexsRowsInTheBuildingPartsLayerCarryItsOwnFloorHeight()
	{
		string address = Cad.FreeAddress();
		Drawing(address);
		// a porch (门廊, 层高 2.2) in the south-east corner of the 自然幢, on the house; the house's own formula has no 层高
		AppHost.AppContext.jz建筑.qb全部.Add(new jzw建筑物 { dm代码 = "270100", mc名称 = "门廊", lx类型 = "房屋附属设施", mjxs面积系数 = "1,,,2.2" });
		o.t(t =>
		{
			var pl = new Polyline { Closed = true, Layer = "房屋" };
			foreach (var (x, y) in new[] { (8.0, 6.0), (12.0, 6.0), (12.0, 2.0), (8.0, 2.0) })
			{
				pl.AddVertexAt(pl.NumberOfVertices, new Point2d(x, y), 0, 0, 0);
			}
			o.AddEn_(pl);
			var dat = new ObjDat(pl, false, true);
			dat.zd.CASS码_完整 = "270100";
			dat.zd.CASS码楼层 = "1";
			dat.zd.SaveObjZD_();
		});
		using (new RefusingLicenceServer(address))
		{
			BoundaryBuilder b = Processed();
			Assert.Single(b.Parcels[0].Buildings.Single().Entries.Single().Annexes);
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "/";
			var md5 = new List<string>();
			using (var form = new App.Export.ExportForm())
			{
				form.PackageProject(folder, "", b.Parcels, false, false, ref md5);
			}
			// the house's two floors, then the porch on the same two (an annex takes the floors of its house); the eighth field is 层高
			OSGeo.OGR.Layer parts = Layer(folder, 55322);
			Assert.Equal(new[] { "0", "0", "2.2", "2.2" }, Enumerable.Range(0, (int)parts.GetFeatureCount(1)).Select(i => parts.GetFeature(i).GetFieldAsString(7)));
		}
	}
}
