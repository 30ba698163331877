using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using CoreSYS2;
using SkyGIS.Engine.CadDatOp;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

public class LabelScriptTests
{
	static AreaReport3 Set(string name, params string[] nameValues)
	{
		var set = new AreaReport3 { name = name };
		for (int i = 0; i + 1 < nameValues.Length; i += 2)
		{
			set.dats.Add(new DataLabel(nameValues[i], nameValues[i + 1], false));
		}
		return set;
	}

	[Fact]
	public void AFieldReferenceTakesTheRecordsValue()
	{
		var parcel = Set("宗地", "宗地编号", "001", "权利人", "张三");
		Assert.Equal("001-张三", parcel.RunScript("%宗地编号%-[权利人]", "", true, "、"));
		Assert.Equal("001", parcel.RunScript("宗地编号", "", true, "、"));
		Assert.Equal("幢", parcel.RunScript("幢", "", true, "、"));
	}

	[Fact]
	public void AParentsFieldIsFoundWhenTheRecordLacksIt()
	{
		var unit = Set("户", "户号", "2");
		unit.parbodys.Add(Set("宗地", "宗地编号", "001"));
		Assert.Equal("001/2", unit.RunScript("%宗地编号%/%户号%", "", true, "、"));
		Assert.Equal("001", unit.RunScript("%宗地.宗地编号%", "", true, "、"));
	}

	[Fact]
	public void ChildrenNumbersAreSummedAndTextsJoined()
	{
		var unit = Set("户");
		unit.bodys.Add(Set("层", "面积", "10.5", "权利人", "张三"));
		unit.bodys.Add(Set("层", "面积", "20.25", "权利人", "李四"));
		unit.bodys.Add(Set("层", "面积", "1", "权利人", "张三"));
		Assert.Equal("31.75", unit.RunScript("%面积%", "", true, "、"));
		Assert.Equal("张三，李四", unit.RunScript("%层.权利人%", "", true, "，"));
	}

	[Fact]
	public void AMissingFieldIsEmptyUnlessKept()
	{
		var set = Set("宗地", "宗地编号", "001");
		Assert.Equal("001:", set.RunScript("%宗地编号%:%地址%", "", true, "、"));
		Assert.Equal("001:%地址%", set.RunScript("%宗地编号%:%地址%", "", true, true, "、"));
		Assert.Equal("[地址]", set.RunScript("[地址]", "", true, "、"));
	}

	[Fact]
	public void MergingSumsNumbersAndJoinsTexts()
	{
		var merged = AreaReport3.MergeDatLab(new List<AreaReport3> { Set("", "长度", "3", "邻宗", "甲"), Set("", "长度", "4.5", "邻宗", "乙") });
		Assert.Equal("7.5", merged.RunScript("长度", "", true, null));
		Assert.Equal("甲、乙", merged.RunScript("邻宗", "", true, null));
		merged = AreaReport3.MergeDatLab(new List<AreaReport3> { Set("", "邻宗", ""), Set("", "邻宗", "乙") });
		Assert.Equal("乙", merged.RunScript("邻宗", "", true, null));   // the first set's is empty
	}

	[Fact]
	public void AnObjectsLabelSetReadsItsFields()
	{
		Database db = AcadApp.DocumentManager.Add(null).Database;
		var pl = new Polyline { Layer = "0" };
		using (Transaction tr = db.TransactionManager.StartTransaction())
		{
			var apps = (RegAppTable)tr.GetObject(db.RegAppTableId, OpenMode.ForWrite);
			apps.Add(new RegAppTableRecord { Name = "SKYZD" });
			((BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite)).AppendEntity(pl);
			tr.Commit();
		}
		pl.XData = new ResultBuffer(new TypedValue(1001, "SKYZD"), new TypedValue(1000, "权利人"), new TypedValue(1000, "张三"));
		var dat = new ObjDat(pl, false, false);
		Assert.Equal("权利人：张三", dat.Lab.RunScript("权利人：%权利人%", "", true, null));
		Assert.Equal(new[] { "[权利人]", "[编码]" }, dat.Lab.names_中括号);
	}
}
