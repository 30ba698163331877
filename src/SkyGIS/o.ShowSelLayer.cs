using System.Collections.Generic;
using System.Linq;

namespace SkyGIS
{
	public static partial class o
	{
		/// <summary>选一个图层（图层选择框，勾上当前的 layer）；确认且勾了图层时 layer 取第一个勾选的，返回 true</summary>
		public static bool ShowSelLayer(string title, ref string layer)
		{
			List<string> sel = LayerPicker.LayerPickerForm.PickLayers(title, new List<string> { layer ?? "" });
			if (sel == null || sel.Count == 0)
			{
				return false;
			}
			layer = sel[0];
			return true;
		}
	}
}
