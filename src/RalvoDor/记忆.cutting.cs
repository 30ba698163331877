namespace RalvoDor
{
	/// <summary>记忆：出图面板（App.CadDatErrors.CuttingPanel）与分层分户图输出的设置</summary>
	public partial class 记忆
	{
		/// <summary>预览时开启定位（选中树节点时飞到对象）</summary>
		public bool is预览_开启定位 = true;

		// 分层分户图输出（BuildingExportUI.ExportOptionsForm）
		public bool fct_按宗成图;
		public bool fct_一幢一图;
		public bool fct_合并相同层 = true;
		public bool fct_楼层倒序输出;
		public bool fct_输出专有建筑结构 = true;
		public bool fct_输出公摊建筑结构 = true;
		public bool fct_输出剩余建筑结构;
		public bool fct_输出纯公摊面积楼层;
		/// <summary>选择图框时同时选中间对象（指北针）</summary>
		public bool fct_旋转指北针;
	}
}
