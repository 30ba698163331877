namespace SkyNet
{
	/// <summary>
	/// 购买身份：随每个请求发给服务器，服务器据此决定是否放行。
	/// </summary>
	public class zmq身份
	{
		public string 产品名称 = "";
		public string 机器码 = "";
		public string 用户 = "";

		/// <summary>随请求附带的数据（如所选图形的记录）</summary>
		public string 其他信息 = "";

		/// <summary>请求的名称或识别码</summary>
		public string m1 = "";

		/// <summary>请求的子类</summary>
		public string m2 = "";
	}
}
