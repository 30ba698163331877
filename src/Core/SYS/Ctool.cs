using RalvoDor;

namespace Core.SYS
{
	/// <summary>
	/// 配置工具：配置对象建好后的初始化。
	/// </summary>
	public static class Ctool
	{
		/// <summary>
		/// 初始化拓扑数据结构。默认值已由 tpConfig 的构造函数给出，这里没有别的要设。
		/// </summary>
		public static void Init拓扑数据结构(tpConfig config)
		{
		}

		/// <summary>
		/// 初始化户信息挂接（成果数据）的配置。默认值已由 ExcelAttachSource 的构造函数给出，这里没有别的要设。
		/// </summary>
		public static void Init成果数据(ExcelAttachSource config)
		{
		}
	}
}
