namespace RalvoDor
{
	/// <summary>
	/// 记忆：插件的用户配置，保存在 数据\记忆.LOG。
	/// </summary>
	public class 记忆 : 记忆支持
	{
		/// <summary>房屋（范围）图层</summary>
		public System.Collections.Generic.List<string> layer_fw = new System.Collections.Generic.List<string>();

		/// <summary>权属图层</summary>
		public System.Collections.Generic.List<string> layer_qs = new System.Collections.Generic.List<string>();

		/// <summary>自然幢图层</summary>
		public System.Collections.Generic.List<string> zrzLayers = new System.Collections.Generic.List<string>();

		/// <summary>自然幢绘制图层</summary>
		public string zrz绘制图层 = "";

		/// <summary>拓扑参数</summary>
		public tpConfig tp拓扑 = new tpConfig();

		public bool sz禁用耗时字段属性自动生成;

		public bool sz禁用多线程;

		/// <summary>通设文本（手动输入的文字）</summary>
		public string TongShe文本 = "";

		/// <summary>通设执行标签</summary>
		public bool TongShe执行标签;

		/// <summary>授权服务器的 ZeroMQ 地址（SkyZmq.zmq.msg 发往此处）；默认本机</summary>
		public string zmq服务器 = "tcp://127.0.0.1:5570";

		/// <summary>等待授权服务器回复的毫秒数，过时即止</summary>
		public int zmq等待毫秒 = 15000;
	}
}
