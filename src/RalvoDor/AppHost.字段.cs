namespace RalvoDor
{
	public partial class AppHost
	{
		/// <summary>字段表（宗地、自然幢、户信息……）</summary>
		public static 总表 zd字段 = new 总表();

		public static void 读取字段()
		{
			zd字段 = 总表.读取记忆();
		}
	}
}
