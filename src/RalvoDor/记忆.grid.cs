namespace RalvoDor
{
	public partial class 记忆
	{
		/// <summary>属性表数据入库（挂接）的配置：宗地、自然幢、逻辑幢、界址线、界址点各一份</summary>
		public GJdat gj宗地 = new GJdat { gj对应关系 = new System.Collections.Generic.List<配置项>() };
		public GJdat gj自然幢 = new GJdat { gj对应关系 = new System.Collections.Generic.List<配置项>() };
		public GJdat gj逻辑幢 = new GJdat { gj对应关系 = new System.Collections.Generic.List<配置项>() };
		public GJdat gj界址线 = new GJdat { gj对应关系 = new System.Collections.Generic.List<配置项>() };
		public GJdat gj界址点 = new GJdat { gj对应关系 = new System.Collections.Generic.List<配置项>() };
	}
}
