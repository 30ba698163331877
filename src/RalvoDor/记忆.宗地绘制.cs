namespace RalvoDor
{
	/// <summary>
	/// 记忆：宗地绘制参数（四至）设置窗体 ParcelDrawingSettings.ParcelDrawSettingsForm 读写的设置。
	/// </summary>
	public partial class 记忆
	{
		public string sz权利人 = "";
		public string sz四舍五入方式 = "";
		public int sz四舍五入小数位 = 2;
		public string szzd地籍子区 = "";
		public string szzd特征码 = "";
		public string szzd顺序号 = "";
		public string szzd宗地字段 = "";
		public bool szzd指定宗地字段;
		public double sz外推起始距离;
		public double sz外推距离 = 1;
		public string sz默认四至 = "";
		public int sz默认四至数量 = 1;
		public string sz四至描述 = "";
		public string sz分组依据 = "";
		public string sz_qlr四至 = "";
		public bool sz_qlr开启外推;
		public double sz_qlr外推距离 = 1;
		public string sz_qlr外推超出标签 = "";
		/// <summary>参与四至的地物图层</summary>
		public System.Collections.Generic.List<string> sz地物 = new System.Collections.Generic.List<string>();
		public double sz界址线内外推 = 0.1;
		public double sz界址线容差 = 0.01;
		public int sz统编界址点号 = 1;
		public bool sz绘制预览文本;
		/// <summary>自然幢排序（降序、升序或不排序的文字）</summary>
		public string zrzSort = "";
		public string szzrzZD = "";
		/// <summary>自然幢编号方式 1..6</summary>
		public int szZRZType = 1;
	}
}
