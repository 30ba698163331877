using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using RalvoDor;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

public class EngineTests
{
	[Fact]
	public void LayersAreHiddenAndShownByName()
	{
		Database db = AcadApp.DocumentManager.Add(null).Database;
		using (Transaction tr = db.TransactionManager.StartTransaction())
		{
			var table = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForWrite);
			table.Add(new LayerTableRecord { Name = "宗地" });
			table.Add(new LayerTableRecord { Name = "房屋" });
			tr.Commit();
		}
		cad.图层.隐藏(cad.图层.名称集.ToArray());
		cad.图层.显示("房屋");
		using (Transaction tr = db.TransactionManager.StartTransaction())
		{
			var table = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
			Assert.Equal(new[] { "房屋" }, table.Cast<ObjectId>().Select(id => (LayerTableRecord)tr.GetObject(id, OpenMode.ForRead)).Where(l => !l.IsOff).Select(l => l.Name));
		}
	}

	[Fact]
	public void SettingsSurviveSaveAndReload()
	{
		Cad.Start();
		AppHost.zd字典.dats.Add(new 字典 { 名称 = "土地用途", dats = new List<字典项> { new 字典项 { 编码 = "0701", 名称 = "城镇住宅用地" } } });
		AppHost.zd字典.保存();
		AppHost.读取字典();
		Assert.Equal("城镇住宅用地", AppHost.zd字典.GetObj("土地用途").dats[0].名称);
		AppHost.zd字典.dats.RemoveAll(d => d.名称 == "土地用途");
		AppHost.zd字典.保存();
	}
}
