using System.Windows.Forms;
using CoreSYS;
using Xunit;

/// <summary>The remaining parts: the helpers the 宗地绘制参数 and building-type forms check their inputs with.</summary>
public class RestTests
{
	[Fact]
	public void A_combo_choice_must_be_one_of_its_items_and_is_then_written_back()
	{
		var box = new ComboBox();
		box.Items.AddRange(new object[] { "四舍五入", "只入不舍" });
		string value = "old";
		box.Text = "只舍不入";
		Assert.False(BoxSelection.isBoxSel(box, false));
		Assert.False(BoxSelection.isBoxSel(box, ref value, false));
		Assert.Equal("old", value);
		box.Text = "只入不舍";
		Assert.True(BoxSelection.isBoxSel(box, ref value, false));
		Assert.Equal("只入不舍", value);
	}
}
