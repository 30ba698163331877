using System.Collections.Generic;
using System.Linq;
using LanriNex.Engine.Exp;

namespace LanriNex.SystemPlugin.LayerMangager
{
	// 选一个图层：图层选择框（LayerPickerForm）列出给的图层，确认后 selText 为第一个勾选的
	public class SelectLayForm : LayerPicker.LayerPickerForm
	{
		// 图层管理里为导入、导出选好的图层（或文件）；空为没有选，命令取用后清空
		public static string SelLayerForm = "";

		private readonly List<Layer> layers;

		public SelectLayForm(List<Layer> layers, string title) : base(new List<string>())
		{
			this.layers = layers;
			Text = Title = LayerSelector.Title = title;
			LayerSelector.namesText = layers.Select(l => l.Name).ToList();
		}

		/// <summary>勾选的第一个图层；没勾时为 null</summary>
		public Layer selText
		{
			get
			{
				string name = LayerSelector.GetSelNamesText().FirstOrDefault();
				return layers.FirstOrDefault(l => l.Name == name);
			}
		}

		// 没勾图层时不算确认
		protected override void OnFormClosed(System.Windows.Forms.FormClosedEventArgs e)
		{
			isOK &= selText != null;
			base.OnFormClosed(e);
		}
	}
}
