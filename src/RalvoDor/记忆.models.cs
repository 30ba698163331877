namespace RalvoDor
{
	/// <summary>
	/// 记忆：房屋、自然幢、逻辑幢与分层分户面积模型读的设置。
	/// </summary>
	public partial class 记忆
	{
		// 图层分类（CadLayerCheck.LayerErrorReport）：各项是否检查
		public bool zl无CASS码或未知 = true;
		public bool zl不属于房屋和房屋附属物 = true;
		public bool zl未被权属线包含 = true;
		/// <summary>与权属线共边（共线长度超过 0.2 米）也算被包含</summary>
		public bool zl共边情况划分到主要图层 = true;

		/// <summary>自然幢归组方式：1 每栋房屋一幢，2 相连且结构/楼层相同，4 全部一幢，其他 相连且自然幢字段标签相同</summary>
		public int zrzType = 3;
		public bool zrz房屋建筑结构相同 = true;
		public bool zrz房屋楼层相同 = true;
		/// <summary>不计算面积的房屋不参与自然幢</summary>
		public bool zrz忽略不算面积的 = true;
		/// <summary>镂空的附属物不归入自然幢</summary>
		public bool zrz忽略镂空附属物 = true;
		/// <summary>不计算面积的附属物不归入自然幢</summary>
		public bool zrz忽略不算面积附属物 = true;
		/// <summary>自然幢归组用的字段属性标签（脚本）</summary>
		public string zrz字段属性标签 = "";

		// 逻辑幢合并（分层分户）
		public bool fct_合并逻辑幢;
		public bool fct_合并逻辑幢_备注为合并 = true;
		public bool fct_合并逻辑幢_结构名称相同 = true;
		public bool fct_合并逻辑幢_面积公式相同 = true;
		public bool fct_独有户主相同 = true;
		public bool fct_分摊户主相同 = true;
	}
}
