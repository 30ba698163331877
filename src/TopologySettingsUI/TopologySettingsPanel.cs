using System.Drawing;
using System.Windows.Forms;
using RalvoDor;

namespace TopologySettingsUI
{
	/// <summary>
	/// 拓扑参数面板：编辑 tpConfig 的六个容差。LoadConfig 显示，TryApplyConfig 检查后写回。
	/// </summary>
	public class TopologySettingsPanel : UserControl
	{
		private readonly TextBox[] boxes = new TextBox[6];

		private static readonly string[] captions = { "最小面积", "最短距离", "拓扑容差", "最大钝角", "最小锐角", "夹角容差" };

		public TopologySettingsPanel()
		{
			for (int i = 0; i < boxes.Length; i++)
			{
				Label label = new Label();
				label.Text = captions[i];
				label.AutoSize = true;
				label.Location = new Point(8 + i % 3 * 200, 12 + i / 3 * 32);
				boxes[i] = new TextBox();
				boxes[i].Name = captions[i];
				boxes[i].SetBounds(78 + i % 3 * 200, 8 + i / 3 * 32, 100, 21);
				Controls.Add(label);
				Controls.Add(boxes[i]);
			}
		}

		/// <summary>
		/// 把配置的数值显示出来。
		/// </summary>
		public void LoadConfig(tpConfig config)
		{
			double[] values = { config.zxmj最小面积, config.zdjl最短距离, config.tprc拓扑容差, config.zddj最大钝角, config.zxrj最小锐角, config.jjrc夹角容差 };
			for (int i = 0; i < boxes.Length; i++)
			{
				boxes[i].Text = values[i].ToString();
			}
		}

		/// <summary>
		/// 检查输入：都是不小于 0 的数时写回配置并返回 true；否则在出错的框旁提示，配置不变，返回 false。
		/// </summary>
		public bool TryApplyConfig(tpConfig config)
		{
			double[] values = new double[boxes.Length];
			for (int i = 0; i < boxes.Length; i++)
			{
				if (!double.TryParse(boxes[i].Text.Trim(), out values[i]) || values[i] < 0)
				{
					UiHelper.qpk气泡框(boxes[i], captions[i] + "应为不小于0的数");
					return false;
				}
			}
			config.zxmj最小面积 = values[0];
			config.zdjl最短距离 = values[1];
			config.tprc拓扑容差 = values[2];
			config.zddj最大钝角 = values[3];
			config.zxrj最小锐角 = values[4];
			config.jjrc夹角容差 = values[5];
			return true;
		}
	}
}
