using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SkyGIS.Engine.CadDatOp;

namespace RalvoDor._3输出.导航.MapForm
{
	/// <summary>出图配置视图：勾选裁剪图层、缩放文本图层、缩放圆圈图层，填范围外扩比例</summary>
	public class MapConfigView : UserControl
	{
		readonly CheckedListBox 裁剪图层 = new CheckedListBox();
		readonly CheckedListBox 缩放_文本 = new CheckedListBox();
		readonly CheckedListBox 缩放_圆圈 = new CheckedListBox();
		readonly NumericUpDown 外扩 = new NumericUpDown();
		readonly Label 范围 = new Label();

		public MapConfigView()
		{
			var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 3 };
			for (int i = 0; i < 3; i++)
			{
				table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.3f));
			}
			table.RowStyles.Add(new RowStyle(SizeType.Absolute, 24));
			table.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
			table.RowStyles.Add(new RowStyle(SizeType.Absolute, 32));
			table.Controls.Add(new Label { Text = "裁剪图层", Dock = DockStyle.Fill }, 0, 0);
			table.Controls.Add(new Label { Text = "缩放文本图层", Dock = DockStyle.Fill }, 1, 0);
			table.Controls.Add(new Label { Text = "缩放圆圈图层", Dock = DockStyle.Fill }, 2, 0);
			foreach (CheckedListBox box in new[] { 裁剪图层, 缩放_文本, 缩放_圆圈 })
			{
				box.Dock = DockStyle.Fill;
				box.CheckOnClick = true;
			}
			table.Controls.Add(裁剪图层, 0, 1);
			table.Controls.Add(缩放_文本, 1, 1);
			table.Controls.Add(缩放_圆圈, 2, 1);
			外扩.DecimalPlaces = 2;
			外扩.Increment = 0.05m;
			外扩.Maximum = 10;
			var bottom = new FlowLayoutPanel { Dock = DockStyle.Fill };
			bottom.Controls.Add(new Label { Text = "范围外扩比例", AutoSize = true, Margin = new Padding(3, 8, 3, 3) });
			bottom.Controls.Add(外扩);
			范围.AutoSize = true;
			范围.Margin = new Padding(12, 8, 3, 3);
			bottom.Controls.Add(范围);
			table.Controls.Add(bottom, 0, 2);
			table.SetColumnSpan(bottom, 3);
			Controls.Add(table);
		}

		/// <summary>列出可选图层：出图对象所在的图层与字段缓存里的图层；两个框是外图框、内图框的范围</summary>
		public void init(zdCachOp cache, List<string> names, SortBox wbox, SortBox nbox)
		{
			var layers = new List<string>(names);
			layers.AddRange(cache.layers.Keys.Where(l => !layers.Contains(l)));
			foreach (CheckedListBox box in new[] { 裁剪图层, 缩放_文本, 缩放_圆圈 })
			{
				box.Items.Clear();
				box.Items.AddRange(layers.ToArray());
			}
			if (wbox != null && nbox != null)
			{
				范围.Text = string.Format("外图框 {0:0.##}×{1:0.##}，内图框 {2:0.##}×{3:0.##}", wbox.Width, wbox.Height, nbox.Width, nbox.Height);
			}
		}

		public void ObjToUI(CuttingMainDat data)
		{
			Check(裁剪图层, data.裁剪图层);
			Check(缩放_文本, data.缩放_文本);
			Check(缩放_圆圈, data.缩放_圆圈);
			外扩.Value = (decimal)System.Math.Max(0, System.Math.Min(10, data.外扩));
		}

		public CuttingMainDat UIToObj()
		{
			return new CuttingMainDat
			{
				裁剪图层 = 裁剪图层.CheckedItems.Cast<string>().ToList(),
				缩放_文本 = 缩放_文本.CheckedItems.Cast<string>().ToList(),
				缩放_圆圈 = 缩放_圆圈.CheckedItems.Cast<string>().ToList(),
				外扩 = (double)外扩.Value,
			};
		}

		/// <summary>验证：至少勾选一个裁剪图层</summary>
		public bool yz()
		{
			if (裁剪图层.CheckedItems.Count == 0)
			{
				MessageBox.Show("请至少勾选一个裁剪图层");
				return false;
			}
			return true;
		}

		static void Check(CheckedListBox box, List<string> layers)
		{
			foreach (string layer in layers ?? new List<string>())
			{
				if (!box.Items.Contains(layer))
				{
					box.Items.Add(layer);
				}
			}
			for (int i = 0; i < box.Items.Count; i++)
			{
				box.SetItemChecked(i, layers != null && layers.Contains((string)box.Items[i]));
			}
		}
	}
}
