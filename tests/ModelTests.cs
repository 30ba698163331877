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
/// The field scripts (issue #3) and the floor, area, household and field models that screens and commands rest on (issue #11).
/// </summary>
public class ModelTests
{
	// A closed square on the current space carrying the given SKYZD fields.
	static ObjDat Record(params string[] fields)
	{
		Database db = AcadApp.DocumentManager.Add(null).Database;
		var pl = new Polyline { Closed = true };
		foreach (var (x, y) in new[] { (0, 0), (10, 0), (10, 10), (0, 10) })
		{
			pl.AddVertexAt(pl.NumberOfVertices, new Point2d(x, y), 0, 0, 0);
		}
		using (Transaction tr = db.TransactionManager.StartTransaction())
		{
			((RegAppTable)tr.GetObject(db.RegAppTableId, OpenMode.ForWrite)).Add(new RegAppTableRecord { Name = "SKYZD" });
			((BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite)).AppendEntity(pl);
			tr.Commit();
		}
		pl.XData = new ResultBuffer(new[] { new TypedValue(1001, "SKYZD") }.Concat(fields.Select(f => new TypedValue(1000, f))).ToArray());
		return new ObjDat(pl, true, true);
	}

	[Fact]
	public void AFieldScriptComputesItsValueFromTheRecordsFields()
	{
		Cad.Start();
		var table = new 字段表 { 名称 = "脚本宗地", 说明 = "" };
		var owner = new 字段项("基本信息", "权利人", "", "", "", autoType.挂接修改字段, "");
		owner.引用字段 = "QLR";
		table.dats.Add(owner);
		table.dats.Add(new 字段项("基本信息", "标题", "", "", "", autoType.自动生成字段, "%权利人%的宗地（%面积%平方米）"));
		ObjDat dat = Record("QLR", "张三", "面积", "100");

		List<CadLabeling.CadLabelTag> tags = ParcelDataLoader.Instance.CollectFromSource(table, () => new List<ndUHAUXXECybaI7b0OT.CadObjectWrapper> { new ndUHAUXXECybaI7b0OT.CadObjectWrapper(null, dat) });

		Assert.Equal(new[] { "张三", "张三的宗地（100平方米）" }, tags.Single().Fields.Select(f => f.GetCachedValue()));
	}
}
