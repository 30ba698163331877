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
	}
}
