using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Cadastre.Parcel;
using RalvoDor;
using SkyGIS.Engine.CadDatOp;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

/// <summary>
/// The field scripts and the floor, area, household and field models that screens and commands rest on.
/// </summary>
public class ModelTests
{
	static string T(int token) => StringTable.StringTable.GetStringByToken(token);

	static void Add(Database db, Entity en)
	{
		using (Transaction tr = db.TransactionManager.StartTransaction())
		{
			var apps = (RegAppTable)tr.GetObject(db.RegAppTableId, OpenMode.ForWrite);
			foreach (string app in new[] { "SOUTH", "SKYZD" }.Where(a => !apps.Has(a)))
			{
				apps.Add(new RegAppTableRecord { Name = app });
			}
			((BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite)).AppendEntity(en);
			tr.Commit();
		}
	}

	// A closed w x h rectangle carrying the given SKYZD fields (and a CASS code with floors, when given).
	static ObjDat Record(Database db, double w, double h, string cass, int floors, params string[] fields)
	{
		var pl = new Polyline { Closed = true };
		foreach (var (x, y) in new[] { (0, 0), (w, 0), (w, h), (0, h) })
		{
			pl.AddVertexAt(pl.NumberOfVertices, new Point2d(x, y), 0, 0, 0);
		}
		Add(db, pl);
		if (cass != null)
		{
			pl.XData = new ResultBuffer(new TypedValue(1001, "SOUTH"), new TypedValue(1000, cass), new TypedValue(1071, floors));
		}
		pl.XData = new ResultBuffer(new[] { new TypedValue(1001, "SKYZD") }.Concat(fields.Select(f => new TypedValue(1000, f))).ToArray());
		return new ObjDat(pl, true, true);
	}

	static ObjDat Record(params string[] fields) => Record(AcadApp.DocumentManager.Add(null).Database, 10, 10, null, 0, fields);

	static ObjDat Note(Database db, string text)
	{
		var note = new DBText { TextString = text, Position = new Point3d(1, 1, 0) };
		Add(db, note);
		return new ObjDat(note, true, true);
	}

	// A house of w x h with its area-coefficient text as a note (and a 2 x 5 annex with its own), in a natural building of its own.
	static ObjDat Zone(Database db, double w, double h, int floors, string coefficient, string annexCoefficient = null)
	{
		ObjDat zone = Record(db, w, h, null, 0);
		ObjDat house = Record(db, w, h, "141101", floors);
		house.body.Add("FQtbkEKHCPv1iOWL8M3u", Note(db, coefficient));
		if (annexCoefficient != null)
		{
			ObjDat annex = Record(db, 2, 5, "141161", 0);
			annex.body.Add("flyObjs", Note(db, annexCoefficient));
			house.body.Add(T(21334), annex);
		}
		zone.body.Add(T(28098), house);
		return zone;
	}

	static LandParcels.ParcelBuilding Parcel(Database db, params ObjDat[] zones)
	{
		ObjDat parcel = Record(db, 20, 20, null, 0, "权利人", "张三、李四");
		foreach (ObjDat zone in zones)
		{
			parcel.body.Add(T(27930), zone);
		}
		return new LandParcels.ParcelBuilding(parcel);
	}

	[Fact]
	public void AFieldScriptComputesItsValueFromTheRecordsFields()
	{
		Cad.Start();
		var table = new 字段表 { 名称 = "脚本宗地", 说明 = "" };
		var owner = new 字段项("基本信息", "权利人", "", "", "", autoType.挂接修改字段, "无名");
		owner.引用字段 = "QLR";
		table.dats.Add(owner);
		table.dats.Add(new 字段项("基本信息", "标题", "", "", "", autoType.自动生成字段, "%权利人%的宗地（%面积%平方米）"));
		ObjDat dat = Record("QLR", "张三", "面积", "100");

		List<CadLabeling.CadLabelTag> tags = ParcelDataLoader.Instance.CollectFromSource(table, () => new List<ParcelDataSources.CadObjectWrapper> { new ParcelDataSources.CadObjectWrapper(null, dat) });

		Assert.Equal(new[] { "张三", "张三的宗地（100平方米）" }, tags.Single().Fields.Select(f => f.GetCachedValue()));
		ObjDat unnamed = Record("面积", "100");   // an empty field is rendered with its own default
		tags = ParcelDataLoader.Instance.CollectFromSource(table, () => new List<ParcelDataSources.CadObjectWrapper> { new ParcelDataSources.CadObjectWrapper(null, unnamed) });
		Assert.Equal("无名的宗地（100平方米）", tags.Single().Fields[1].GetCachedValue());
	}

	[Fact]
	public void AHouseholdsFloorsAndAreasComeFromItsHousesAndAnnexesCoefficients()
	{
		Cad.Start();
		Database db = AcadApp.DocumentManager.Add(null).Database;
		var household = Parcel(db, Zone(db, 10, 10, 3, "1;0.5@3", "0.5@1-2"), Zone(db, 5, 4, 2, "1"));

		Assert.Equal(3, household.地上层数);
		Assert.Equal(100 * 2.5 + 5 * 2 + 20 * 2, household.建筑面积, 6);
		Assert.Equal(new[] { 105.0, 105, 50 }, household.Buildings[0].幢层面积.Select(l => double.Parse(l.RunScript(T(20062)))));
	}

	[Fact]
	public void TheHouseholdTableStartsOneHouseholdPerOwnerAndReadsBackWhatWasSavedUnderTheFieldsNames()
	{
		Cad.Start();
		字段表 kept = AppHost.zd字段.户信息;
		string owner = AppHost.AppContext.sz权利人;
		try
		{
			AppHost.zd字段.户信息 = new 字段表 { 名称 = "户信息", 说明 = "" };
			foreach (string name in new[] { "户号", "姓名", "分摊比例" })
			{
				AppHost.zd字段.户信息.dats.Add(new 字段项("户", name, "", "", "", autoType.挂接修改字段, ""));
			}
			AppHost.AppContext.sz权利人 = "权利人";
			Database db = AcadApp.DocumentManager.Add(null).Database;
			LandParcels.ParcelBuilding parcel = Parcel(db);

			parcel.OpenHouseholdPanel();
			List<Households.Household> households = parcel.HouseholdPanel.WorkingRoot.Sections;
			Assert.Equal(new[] { "张三", "李四" }, households.Select(h => h.姓名));
			Assert.Equal(new[] { 1.0, 1.0 }, households.Select(h => h.分摊比例));

			households[1].Keys[2] = "0.4";
			households[1].AddMember(new List<string> { "", "李小四", "" });
			parcel.HouseholdPanel.SaveTable();
			parcel.ParcelObject.zd.SaveObjZD_();
			// the fields were reordered and one added since (x3): the saved values follow their field names
			AppHost.zd字段.户信息.dats.Reverse();
			AppHost.zd字段.户信息.dats.Insert(1, new 字段项("户", "备注", "", "", "", autoType.挂接修改字段, ""));
			var again = new LandParcels.ParcelBuilding(new ObjDat(parcel.ParcelObject.en, true, true));
			again.OpenHouseholdPanel();
			Assert.Equal(new[] { "张三", "李四" }, again.HouseholdPanel.WorkingRoot.Sections.Select(h => h.姓名));
			Households.Household li = again.HouseholdPanel.WorkingRoot.Sections[1];
			Assert.Equal(new[] { "0.4", "", "李四", "" }, li.Keys);
			Assert.Equal(new[] { "", "", "李小四", "" }, li.Members.Single().Values);
			Assert.Same(li, li.Members.Single().GetOwner());
		}
		finally
		{
			AppHost.zd字段.户信息 = kept;
			AppHost.AppContext.sz权利人 = owner;
		}
	}

	[Fact]
	public void AFloorIsSharedByItsHouseholdsInProportionAndOwnedByASoleOne()
	{
		Cad.Start();
		字段表 kept = AppHost.zd字段.户信息;
		string owner = AppHost.AppContext.sz权利人;
		try
		{
			AppHost.zd字段.户信息 = new 字段表 { 名称 = "户信息", 说明 = "" };
			AppHost.zd字段.户信息.dats.Add(new 字段项("户", "姓名", "", "", "", autoType.挂接修改字段, ""));
			AppHost.AppContext.sz权利人 = "权利人";
			Database db = AcadApp.DocumentManager.Add(null).Database;
			LandParcels.ParcelBuilding parcel = Parcel(db, Zone(db, 10, 10, 2, "1"));
			parcel.OpenHouseholdPanel();
			parcel.HouseholdPanel.InitializeZones();
			var building = parcel.Buildings[0];
			Assert.Equal((0, 200), (parcel.HouseholdPanel.SumExclusiveArea(building), parcel.HouseholdPanel.SumSharedArea(building)));

			// 张三 holds 3 parts of floor 1, 李四 1 part of floor 1 and all of floor 2; saved and read back as the panel does
			var shares = new[] { new[] { ("1", "3") }, new[] { ("1", "1"), ("2", "1") } };
			for (int h = 0; h < 2; h++)
			{
				var reading = new Telemetry.SensorReading { Label = building.ResolveScriptValue(), RawValue = "1" };
				foreach (var (floor, amount) in shares[h])
				{
					reading.Value.Items.Add(new App.Allocation.AllocationSettings { RawCount = floor, RawAmount = amount });
				}
				parcel.HouseholdPanel.WorkingRoot.Sections[h].Store.Items.Add(reading);
			}
			parcel.HouseholdPanel.SaveTable();
			parcel.ParcelObject.zd.SaveObjZD_();
			parcel.ParcelObject.ReadZD_(true);
			var again = new LandParcels.ParcelBuilding(parcel.ParcelObject);
			again.OpenHouseholdPanel();
			again.HouseholdPanel.InitializeZones();

			var areas = again.HouseholdPanel.Zones.FloorGroups.Select(g => g.buildings.Single().Units.Select(u => (u.Space.Value.RawCount, u.独有建筑面积, u.分摊建筑面积)));
			Assert.Equal(new[] { ("1", 0.0, 75.0) }, areas.First());
			Assert.Equal(new[] { ("1", 0.0, 25.0), ("2", 100.0, 0.0) }, areas.Last());
			Assert.Equal((100, 100), (again.HouseholdPanel.SumExclusiveArea(again.Buildings[0]), again.HouseholdPanel.SumSharedArea(again.Buildings[0])));
			// the households' area labels (户面积, with 户幢面积 below) that the parcel labels run their scripts on
			Assert.Equal(new[] { "75 1", "125 1~2" }, again.HouseholdPanel.Zones.FloorGroups.Select(g => g.户面积.RunScript("%户合建_合计建面% %所在层%")));
		}
		finally
		{
			AppHost.zd字段.户信息 = kept;
			AppHost.AppContext.sz权利人 = owner;
		}
	}

	[Fact]
	public void AFieldTableArchiveLoadsBackWithEveryFieldsHookAndRules()
	{
		var archived = new 总表();
		var field = new 字段项("基本信息", "权利人", "", "", "", autoType.挂接修改字段, "") { 引用字段 = "QLR", 不允许重复 = true, 检查规则 = "非空" };
		archived.宗地.dats.Add(field);
		string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "档案-" + System.Guid.NewGuid().ToString("N") + ".tdyz");
		Assert.True(FileHelper.dxdwj对象到文件(archived, file)); // x3 保存档案

		var project = new 总表();
		project.CopyTo(FileHelper.wjddx文件到对象<总表>(file)); // x3 载入档案
		字段项 loaded = project.宗地.dats.Single();
		Assert.Equal(("QLR", true, "非空"), (loaded.引用字段, loaded.不允许重复, loaded.检查规则));
	}
}
