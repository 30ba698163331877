using Xunit;

public class EngineMoreTests
{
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
}
