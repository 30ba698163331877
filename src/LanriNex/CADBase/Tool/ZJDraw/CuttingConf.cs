namespace LanriNex.CADBase.Tool.ZJDraw
{
	/// <summary>出图（裁剪）配置</summary>
	public static class CuttingConf
	{
		/// <summary>界址点注记配置</summary>
		public static class ZJ_JZDConfig
		{
			/// <summary>界址点符号的块参照；null 时不用块</summary>
			public static Autodesk.AutoCAD.DatabaseServices.ObjectId? 块参照ObjectID;
		}

		/// <summary>锚定图层：出图时各类主对象（宗地、自然幢、房屋）所在的图层；lop 为当前出图所用</summary>
		public class AnchorLayerOp
		{
			public static AnchorLayerOp lop;
			public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> layers = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();

			public void Add(string name, System.Collections.Generic.List<string> layerNames)
			{
				layers[name] = layerNames;
			}

			/// <summary>图层是否为某类主对象的图层</summary>
			public bool IsAnchor(string layer)
			{
				foreach (var l in layers.Values)
				{
					if (l.Contains(layer)) return true;
				}
				return false;
			}
		}
	}
}
