namespace RalvoDor
{
	/// <summary>
	/// 记忆：矢量导出（App.Export.ExportForm）和模板批量输出（TemplateExport.TemplateExportForm）读写的设置。
	/// </summary>
	public partial class 记忆
	{
		/// <summary>导出的坐标系（坐标系选择的结果）</summary>
		public string zbx = "";
		/// <summary>导出前弹出宗地绘制参数界面</summary>
		public bool zbx_弹出配置界面;
		/// <summary>精简界址线分组</summary>
		public string zbx_精简界址线分组 = "";
		/// <summary>按村输出</summary>
		public bool zbx_按村输出;
		/// <summary>按宗输出</summary>
		public bool zbx_按宗输出;
		/// <summary>模板文件夹</summary>
		public string out模板文件夹 = "";
		/// <summary>输出文件夹</summary>
		public string outXls文件夹 = "";
	}
}
