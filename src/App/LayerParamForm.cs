using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CoreUI;
using SuperExcel;

namespace App
{
	/// <summary>
	/// 矢量处理的按图层对话框：勾选图层、填几个数，点“确定”后检查输入（数须不小于 0），合格时 isOK 并关闭。
	/// 各对话框在 Layers 里放可选的图层，用 AddNumber 加数字框，ShowDialog 后读 SelectedLayers 与 Number。
	/// </summary>
	public class LayerParamForm : TitleCenForm
	{
		public readonly LaySelsViewTitle LayerSelector = new LaySelsViewTitle();
		public readonly Button OkButton = new Button();
		private readonly FlowLayoutPanel numbers = new FlowLayoutPanel();
		private readonly Dictionary<string, TextBox> boxes = new Dictionary<string, TextBox>();

		public LayerParamForm(string title)
		{
			Text = Title = title;
			Size = new Size(560, 420);
			LayerSelector.Title = "选择图层";
			LayerSelector.Xnum = 4;
			LayerSelector.namesText = SkyGIS.o.d.layer.layerNames;
			LayerSelector.SetBounds(8, 56, 530, 220);
			numbers.SetBounds(8, 282, 530, 56);
			OkButton.Text = "确定";
			OkButton.SetBounds(450, 344, 88, 28);
			OkButton.Click += (s, e) => Ok();
			Controls.Add(LayerSelector);
			Controls.Add(numbers);
			Controls.Add(OkButton);
			AcceptButton = OkButton;
		}

		/// <summary>加一个数字框</summary>
		public void AddNumber(string caption, double value)
		{
			numbers.Controls.Add(new Label { Text = caption, AutoSize = true, Margin = new Padding(3, 6, 3, 3) });
			TextBox box = new TextBox { Name = caption, Text = value.ToString(), Width = 80 };
			numbers.Controls.Add(box);
			boxes[caption] = box;
		}

		public double Number(string caption)
		{
			return double.Parse(boxes[caption].Text.Trim());
		}

		public List<string> SelectedLayers
		{
			get { return LayerSelector.GetSelNamesText(); }
		}

		private void Ok()
		{
			foreach (KeyValuePair<string, TextBox> b in boxes)
			{
				double v;
				if (!double.TryParse(b.Value.Text.Trim(), out v) || v < 0)
				{
					RalvoDor.UiHelper.qpk气泡框(b.Value, b.Key + "应为不小于0的数");
					return;
				}
			}
			if (SelectedLayers.Count == 0)
			{
				RalvoDor.UiHelper.qpk气泡框(LayerSelector, "请勾选图层");
				return;
			}
			isOK = true;
			Close();
		}
	}
}
