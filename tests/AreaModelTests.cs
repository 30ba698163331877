using System.IO;
using System.Linq;
using AreaFormulas;
using RalvoDor;
using RalvoDor.标准;
using Xunit;

/// <summary>
/// The building and area models: the 面积系数 text parsed into MJdat items and per-floor areas.
/// </summary>
public class AreaModelTests
{
	[Fact]
	public void FormulaItemParsesRatioFloorsNameAndMark()
	{
		var mj = new MJdat("0.5@2-3,阳台,,2.2#A");
		Assert.True(mj.IsOk);
		Assert.Equal(0.5, mj.Ratio);
		Assert.Equal(2, mj.StartFloor);
		Assert.Equal(3, mj.EndFloor);
		Assert.Equal("阳台", mj.name);
		Assert.Equal(2.2, mj.层高);
		Assert.Equal("A", mj.标记);
		Assert.True(new MJdat("镂空@B1").是否镂空);
		Assert.Equal(-1, new MJdat("镂空@B1").StartFloor);
		Assert.False(new MJdat("<不在系数表>").IsOk);
		var top = new MJdat("0.5顶");   // the top-floor mark without floors
		Assert.True(top.IsOk && top.是否顶面层);
		Assert.Equal(0.5, top.Ratio);
	}

	[Fact]
	public void CoefficientTextGivesEachFloorItsAreaAndTheTotal()
	{
		var calc = new AreaCalculator("1;0.5@3;固定8@1-2,雨棚");
		calc.Load("1.3", 100);
		Assert.Equal(3, calc.GetFloorCount(true));
		Assert.Equal(1, calc.GetFloorCount(false));
		Assert.Equal(new[] { -1, 1, 2, 3 }, calc.Floors.ConvertAll(f => f.楼层));
		Assert.Equal(new[] { 100.0, 8, 8, 50 }, calc.Floors.ConvertAll(f => f.建筑面积));
		Assert.Equal(166, calc.建筑面积);
		Assert.Equal("1;0.5@3;固定8@1-2,雨棚", calc.Text);
	}

	[Fact]
	public void WithOneNaturalBuildingPerParcelAllUnitsGoIntoOneGroup()
	{
		AppHost.AppContext = new 记忆 { 保存路径 = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), zrzType = 4 };
		var grouper = new Grouping.NodeGrouper();
		grouper.Nodes.Add(new BuildingArea.BuildingNode());
		grouper.Nodes.Add(new BuildingArea.BuildingNode());
		grouper.BuildGroups();
		Assert.Equal(2, grouper.Groups.Single().Items.Count);
	}
}
