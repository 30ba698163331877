using System;

namespace RalvoDor
{
	/// <summary>
	/// 数据服务：常用的数据处理。
	/// </summary>
	public static class DatServices
	{
		/// <summary>
		/// 由时间生成文件名，例如 20261210183015。
		/// </summary>
		public static string get年月日时分秒文件名(DateTime time)
		{
			return time.ToString("yyyyMMddHHmmss");
		}
	}
}
