namespace SkyCADEngine.SkyZmq
{
	/// <summary>
	/// 插件与服务器的连接：msg 是唯一的客户端。
	/// </summary>
	public static class zmq
	{
		public static SkyClient msg = new SkyClient();
	}
}
