using RalvoDor;
using Xunit;

public class EngineMoreTests
{
	[Fact]
	public void HouseholdLinkCopiesItsSettingsAndGivesATableLink()
	{
		var link = new ExcelAttachSource { Excel文件 = "户.xls", Excel工作表 = "Sheet1", CAD关联字段 = "宗地代码", Excel关联字段 = "ZDDM", is覆盖模式 = true };
		ExcelAttachSource copy = link.Copy();
		Assert.Equal("Sheet1", copy.Excel工作表);
		Assert.True(copy.is覆盖模式);
		GJdat gj = link.GetGJdat();
		Assert.Equal(2, gj.gj挂接方案);
		Assert.Equal(("户.xls", "宗地代码", "ZDDM"), (gj.gjExcel, gj.gj挂接字段, gj.gjExcelZD));
	}

	[Fact]
	public void RowFilterPassesALabelSetOnlyWhenEveryConditionHolds()
	{
		var lab = new CoreSYS2.AreaReport3(new System.Collections.Generic.List<CoreSYS2.DataLabel> { new CoreSYS2.DataLabel("用途", "住宅"), new CoreSYS2.DataLabel("层数", "12") });
		var op = new SkyScript.FilterOp();
		Assert.True(op.isSel(lab));
		op.fds.Add(new SkyScript.FilterItem { 字段 = "[用途]", 条件 = "包含", 值 = "住" });
		op.fds.Add(new SkyScript.FilterItem { 字段 = "[层数]", 条件 = "大于", 值 = "9" });
		Assert.True(op.isSel(lab));
		op.fds.Add(new SkyScript.FilterItem { 字段 = "[权利人]", 条件 = "非空" });
		Assert.False(op.isSel(lab));
	}

	[Fact]
	public void RowFilterIsSavedAndLoadedThroughFileHelper()
	{
		var op = new SkyScript.FilterOp();
		op.fds.Add(new SkyScript.FilterItem { 字段 = "[用途]", 条件 = "不等于", 值 = "商业" });
		string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid() + ".json");
		Assert.True(FileHelper.dxdwj对象到文件(op, path));
		SkyScript.FilterItem back = Assert.Single(FileHelper.wjddx文件到对象<SkyScript.FilterOp>(path).fds);
		System.IO.File.Delete(path);
		Assert.Equal(("[用途]", "不等于", "商业"), (back.字段, back.条件, back.值));
	}
}
