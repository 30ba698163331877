using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RalvoDor;
using Xunit;

/// <summary>
/// The building-type library (jz建筑: CASS code → jzw建筑物) and the dialogs that pick from it.
/// </summary>
public class BuildingTypeTests
{
	static T Field<T>(object form, string name) =>
		(T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);

	/// <summary>A library made by jz建筑's own init from three code-table lines, in fresh settings saved to a temporary file.</summary>
	static jz建筑 Library()
	{
		jz建筑.code = new List<Code>
		{
			new Code("141101,0,0,一般房屋,1,"),
			new Code("270100,0,0,门廊,2,"),
			new Code("141101-1,0,0,拆分,3,"),
		};
		var jz = new jz建筑();
		jz.初始化();
		jz.initZD();
		AppHost.AppContext = new 记忆 { 保存路径 = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), jz建筑 = jz };
		return jz;
	}

	[Fact]
	public void CassCodeMapsToItsTypeAndName()
	{
		jz建筑 jz = Library();
		Assert.Equal(2, jz.qb全部.Count);
		Assert.True(jz.Is是否房屋("141101"));
		Assert.True(jz.Is是否附属("270100"));
		Assert.Equal("一般房屋(141101)", jz.Get建筑物描述("141101"));
		Assert.Equal("未知名称", jz.Get代码转名称("999999"));
	}

	[Fact]
	public void LibrarySavedAndLoadedBackIsTheSame()
	{
		jz建筑 jz = Library();
		jz.qb全部[0].四至类别 = jzwOp.jzwMode.M_四至_墙壁外侧;
		AppHost.AppContext.保存();
		jz建筑 back = 序列化支持.读<记忆>(AppHost.AppContext.保存路径).jz建筑;
		Assert.Equal(jz.qb全部.Select(j => j.ToString() + j.lx类型 + j.四至类别), back.qb全部.Select(j => j.ToString() + j.lx类型 + j.四至类别));
		Assert.Equal("一般房屋", back.Get代码转名称("141101"));
	}
}
