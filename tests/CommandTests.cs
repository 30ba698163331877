using System.IO;
using System.Windows.Forms;
using RalvoDor;
using Xunit;

public class CommandTests
{
	static readonly string Plugin = AppHost.PluginPaths.插件目录;

	[Theory]
	[InlineData("b2", "开发企业版说明书(必读).pdf")]
	[InlineData("b3", "项目流程图.jpg")]
	[InlineData("b4", "http://v.qq.com/m/play.html#vid=q029904cc3n")]
	[InlineData("b6", "http://www.vendor.example/cad-products/218.html")]
	[InlineData("t1", "http://www.vendor.example/cad-products/155.html")]
	[InlineData("t2", "http://www.vendor.example/cad-products/201.html")]
	[InlineData("t3", "帮助/字段配置详解.pdf")]
	[InlineData("t4", "http://www.vendor.example/cad-products/202.html")]
	[InlineData("t5", "http://www.vendor.example/cad-products/77.html")]
	[InlineData("t6", "http://www.vendor.example/cads-guide/186.html")]
	[InlineData("t7", "http://www.vendor.example/cad-products/275.html")]
	[InlineData("t8", "http://www.vendor.example/cad-products/188.html")]
	[InlineData("t9", "http://www.vendor.example/cad-products/275.html")]
	[InlineData("y1", "帮助/字段配置详解.pdf")]
	[InlineData("y2", "http://www.vendor.example/cad-products/322.html")]
	public void HelpCommandOpensItsDocumentOrPage(string command, string target)
	{
		Cad.Run(command);
		string opened = Assert.Single(Cad.LastOpened());
		if (target.StartsWith("http"))
		{
			Assert.Equal(target, opened);
		}
		else
		{
			Assert.Equal(Path.Combine(Plugin, target), opened);
			Assert.True(File.Exists(opened));
		}
	}

	[Fact]
	public void B1ExportsTheDemoDataToTheChosenFolder()
	{
		string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
		Cad.Run("b1", dir);
		string demo = Path.Combine(dir, "地籍数据包", "演示地籍");
		Assert.Equal(Directory.GetFiles(Path.Combine(Plugin, "地籍数据包", "演示地籍")).Length, Directory.GetFiles(demo).Length);
		Assert.Equal(demo, Assert.Single(Cad.LastOpened()));
	}

	[Fact]
	public void B5CopiesTheQQNumber()
	{
		Cad.Run("b5");
		Assert.Equal("100000001", Clipboard.GetText());
	}
}
