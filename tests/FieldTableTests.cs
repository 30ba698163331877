using System.IO;
using System.IO.Compression;
using System.Linq;
using FieldData;
using RalvoDor;
using Xunit;

public class FieldTableTests
{
	[Fact]
	public void AFieldTableCompilesToOneItemPerField()
	{
		var table = new 字段表 { 名称 = "测试宗地", 说明 = "" };
		table.dats.Add(new 字段项("基本信息", "宗地编号", "编号", "", "", autoType.挂接修改字段, ""));
		table.dats.Add(new 字段项("基本信息", "权利人", "", "", "所有人", autoType.只读字段, ""));
		var items = table.GetFDS().Cast<DataFieldItem>().ToList();
		Assert.Equal(new[] { "宗地编号", "权利人" }, items.Select(i => i.ExtendedAttribute.字段名));
		Assert.Equal(new[] { "宗地编号", "所有人" }, items.Select(i => i.displayName.DisplayName));
		Assert.Same(table.dats[1], items[1].FieldDefinition);
	}

	[Fact]
	public void TheSettingsGoOutToAZipAndComeBack()
	{
		Cad.Start();
		AppHost.读取记忆(); // other tests put a 记忆 of their own in its place
		string zip = Path.Combine(Path.GetTempPath(), "配置-" + System.Guid.NewGuid().ToString("N") + ".zip");
		AppHost.zd字段.宗地.说明 = "导出时";
		Cad.Run("x1", zip);
		using (ZipArchive archive = ZipFile.OpenRead(zip))
		{
			Assert.Contains("字段.LOG", archive.Entries.Select(e => e.Name));
			Assert.Contains("记忆.LOG", archive.Entries.Select(e => e.Name));
			Assert.All(archive.Entries, e => Assert.EndsWith(".LOG", e.Name));
		}
		Assert.Contains(zip, Cad.LastOpened().Single());

		AppHost.zd字段.宗地.说明 = "导出后";
		Cad.Run("x2", zip);
		Assert.Equal("导出时", AppHost.zd字段.宗地.说明);
		Assert.Contains(Cad.Messages, m => m.EndsWith("导入完成"));
	}
}
