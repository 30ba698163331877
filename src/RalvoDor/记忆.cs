namespace RalvoDor
{
	/// <summary>
	/// 记忆：插件的用户配置，保存在 数据\记忆.LOG。
	/// </summary>
	public partial class 记忆 : 记忆支持
	{
		/// <summary>房屋（范围）图层</summary>
		public System.Collections.Generic.List<string> layer_fw = new System.Collections.Generic.List<string>();

		/// <summary>权属图层</summary>
		public System.Collections.Generic.List<string> layer_qs = new System.Collections.Generic.List<string>();

		/// <summary>自然幢图层</summary>
		public System.Collections.Generic.List<string> zrzLayers = new System.Collections.Generic.List<string>();

		/// <summary>自然幢绘制图层</summary>
		public string zrz绘制图层 = "";

		/// <summary>绘制自然幢前清空绘制图层</summary>
		public bool zrz绘制前清空;

		/// <summary>拓扑参数</summary>
		public tpConfig tp拓扑 = new tpConfig();

		public bool sz禁用耗时字段属性自动生成;

		public bool sz禁用多线程;

		/// <summary>属性实时查看器开着（sxtc 开关）</summary>
		public bool sx启用属性实时查看器;

		/// <summary>按重叠范围替换SHP图形（m1）：待替换的SHP、参考SHP、输出目录</summary>
		public string m1CodeShp = "";
		public string m1RefShp = "";
		public string m1outPath = "";

		/// <summary>通设文本（手动输入的文字）</summary>
		public string TongShe文本 = "";

		/// <summary>通设执行标签</summary>
		public bool TongShe执行标签;

		/// <summary>通设文本按标签解析（LabInputForm 记下）</summary>
		public bool TongShe解析;

		/// <summary>授权服务器的 ZeroMQ 地址（SkyZmq.zmq.msg 发往此处）；默认本机</summary>
		public string zmq服务器 = "tcp://127.0.0.1:5570";

		/// <summary>等待授权服务器回复的毫秒数，过时即止</summary>
		public int zmq等待毫秒 = 15000;
		// 建筑物类型库和它的界面读的设置
		/// <summary>建筑物类型库（CASS 码对应的建筑物类型），默认由码表初始化</summary>
		public jz建筑 jz建筑 = jz建筑.默认();

		/// <summary>归属逻辑幢时优先级低的房屋代码</summary>
		public System.Collections.Generic.List<string> gs归属低优先级 = new System.Collections.Generic.List<string>();

		/// <summary>房屋不到位检查：线的延长距离</summary>
		public double fw不到位延长距离 = 1;

		/// <summary>房屋不到位检查：参与的线的 CASS 码，逗号隔开，空为全部</summary>
		public string fw不到位交叉实体代码 = "";

		/// <summary>汇总完成后不弹出提示框</summary>
		public bool fw1_不弹出汇总提示框;

		/// <summary>房屋拓扑检查：不做重叠检查</summary>
		public bool fw1_禁用重叠检查;

		/// <summary>房屋拓扑重构时把节点排为顺时针</summary>
		public bool fw重构为顺时针;

		/// <summary>权属线加点：与房屋相切处加点；与附属（四至类别不含墙壁的建筑物）相切处加点；相切的距离</summary>
		public bool qs1房屋相切加点;
		public bool qs1房屋附属相切加点;
		public double qs1相切加点距离 = 0.1;

		/// <summary>沿线构面：宽度取自的字段（标签脚本），空则用默认宽度</summary>
		public string yxgm_宽度字段 = "";

		/// <summary>沿线构面：默认宽度</summary>
		public double yxgm_默认宽度 = 1;

		/// <summary>沿线构面：构面后删除原线</summary>
		public bool yxgm_删除原始;
		/// <summary>单击绘制编号的首个编号（分区文本加数字），每绘一个即记下下一个</summary>
		public string zdbh默认文本 = "1";
		/// <summary>多段线距离批量注记（jlzj）的设置</summary>
		public jlConf jlzj = new jlConf();

		/// <summary>自定义注记（cjzj）的配置</summary>
		public SkyEngin.ZJConf zjConf = new SkyEngin.ZJConf();

		/// <summary>户信息 Excel 挂接的配置</summary>
		public ExcelAttachSource gj户信息 = new ExcelAttachSource();

		/// <summary>属性表的行筛选；导出成果包时的筛选</summary>
		public SkyScript.FilterOp ShaiXuan = new SkyScript.FilterOp();
		public SkyScript.FilterOp outDBShaiXuan = new SkyScript.FilterOp();
	}
}
