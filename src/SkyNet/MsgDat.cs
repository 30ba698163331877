namespace SkyNet
{
	/// <summary>
	/// 服务器的一条回复：请求类型与回复文本（dat）。
	/// </summary>
	public class MsgDat
	{
		public RequestType type;

		/// <summary>回复文本</summary>
		public string dat;
	}
}
