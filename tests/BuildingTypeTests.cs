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
	internal static jz建筑 Library()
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
	public void ACassCodeStartingWith32000IsAHouse()
	{
		jz建筑.code = new List<Code> { new Code("320001,0,0,简易房屋,1,") };
		var jz = new jz建筑();
		jz.初始化();
		Assert.True(jz.Is是否房屋("320001"));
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

	[Fact]
	public void CodePickerTicksTheGivenCodesAndReturnsTheTicked()
	{
		// the codes are listed under their 四至类别 when it is one of the keys
		Library().qb全部.ForEach(j => j.四至类别 = jzwOp.jzwMode.M_四至_中心线);
		using (var form = new BuildingTree.BuildingTreeForm("270100"))
		{
			form.Show();
			Field<Button>(form, "btnOK").PerformClick();
			Assert.True(form.Accepted);
			Assert.Equal("270100", form.SelectedCodes);
		}
		// with no 四至类别 they are listed in a group under the extra root node: ticked there, and all ticked with the root
		Library().qb全部.ForEach(j => j.四至类别 = "");
		using (var form = new BuildingTree.BuildingTreeForm("270100"))
		{
			form.Show();
			TreeNodeCollection top = Field<CoreUI.SkyTree>(form, "tv").Nodes;
			TreeNode group = top[top.Count - 1].Nodes[0];
			Assert.Equal(new[] { false, true }, group.Nodes.Cast<TreeNode>().Select(n => n.Checked));
			top[top.Count - 1].Checked = true;
			Assert.True(group.Nodes.Cast<TreeNode>().All(n => n.Checked));
			Field<Button>(form, "btnOK").PerformClick();
			Assert.Equal("141101:270100", form.SelectedCodes);
		}
	}

	[Fact]
	public void LowPriorityPickerSavesTheTickedHouses()
	{
		Library();
		using (var form = new BuildingTree2.BuildingTreeForm())
		{
			form.Show();
			Field<CoreUI.SkyTree>(form, "TreeBuilding").Nodes[0].Checked = true;
			Field<Button>(form, "Button_Cancel").PerformClick();
			Assert.Equal(new[] { "141101" }, 序列化支持.读<记忆>(AppHost.AppContext.保存路径).gs归属低优先级);
		}
	}

	[Fact]
	public void PartPickerReturnsTheTickedHouseAndAnnexCodes()
	{
		Library();
		using (var form = new TreeSelection.TreeCheckForm())
		{
			form.Show();
			form.SetCheckedKeys(new List<string> { "270100" });
			Field<Button>(form, "okButton").PerformClick();
			Assert.True(form.DialogAccepted);
			Assert.Equal(new[] { "270100" }, form.SelectedKeys);
		}
	}

	[Fact]
	public void ValueInputRefusesANegativeDistance()
	{
		Library();
		using (var form = new CoreDialogs.ValueInputForm())
		{
			form.Show();
			Field<TextBox>(form, "textBox_延长").Text = "-1";
			Field<Button>(form, "button2").PerformClick();
			Assert.False(form.Confirmed);
			Field<TextBox>(form, "textBox_延长").Text = "2.5";
			Field<Button>(form, "button2").PerformClick();
			Assert.True(form.Confirmed);
			Assert.Equal(2.5, AppHost.AppContext.fw不到位延长距离);
		}
	}

	[Fact]
	public void InputDialogConfirmsTheTrimmedText()
	{
		using (var form = new InputDialogs.InputDialog())
		{
			form.Show();
			form.TextBox.Text = " 墙壁中线 ";
			form.OkButton.PerformClick();
			Assert.True(form.Confirmed);
			Assert.Equal("墙壁中线", form.EnteredText);
		}
	}
}
