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
}
