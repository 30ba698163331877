using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CoreSYS2;
using CoreUI;

namespace RalvoDor
{
	/// <summary>
	/// 沿线构面的宽度设置：宽度字段（可选第一条线的字段，空为不用）、默认宽度、是否删除原线；
	/// 确定后写进 记忆 的 yxgm_宽度字段、yxgm_默认宽度、yxgm_删除原始
	/// </summary>
	public class WidthSettingForm : TitleCenForm
	{
		public readonly ComboBox FieldBox = new ComboBox();
		public readonly TextBox WidthBox = new TextBox();
		public readonly CheckBox DeleteBox = new CheckBox();
		public readonly Button OkButton = new Button();

		public WidthSettingForm(AreaReport3 lab)
		{
			Text = Title = "沿线构面";
			Size = new Size(360, 240);
			FieldBox.Items.AddRange(lab.dats.Select(t => (object)t.name).ToArray());
			FieldBox.Text = AppHost.AppContext.yxgm_宽度字段;
			WidthBox.Text = AppHost.AppContext.yxgm_默认宽度.ToString();
			DeleteBox.Text = "删除原始线";
			DeleteBox.Checked = AppHost.AppContext.yxgm_删除原始;
			OkButton.Text = "确定";
			Controls.Add(new Label { Text = "宽度字段", Location = new Point(12, 66), AutoSize = true });
			Controls.Add(new Label { Text = "默认宽度", Location = new Point(12, 98), AutoSize = true });
			FieldBox.SetBounds(90, 62, 240, 21);
			WidthBox.SetBounds(90, 94, 100, 21);
			DeleteBox.SetBounds(90, 124, 200, 21);
			OkButton.SetBounds(250, 160, 80, 28);
			OkButton.Click += (s, e) => Ok();
			Controls.AddRange(new Control[] { FieldBox, WidthBox, DeleteBox, OkButton });
			AcceptButton = OkButton;
		}

		private void Ok()
		{
			double width;
			if (!double.TryParse(WidthBox.Text.Trim(), out width) || width <= 0)
			{
				UiHelper.qpk气泡框(WidthBox, "默认宽度应为大于0的数");
				return;
			}
			AppHost.AppContext.yxgm_宽度字段 = FieldBox.Text.Trim();
			AppHost.AppContext.yxgm_默认宽度 = width;
			AppHost.AppContext.yxgm_删除原始 = DeleteBox.Checked;
			isOK = true;
			Close();
		}
	}
}
