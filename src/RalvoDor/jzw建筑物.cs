namespace RalvoDor
{
	public partial class jzw建筑物
	{
		/// <summary>
		/// 构造时清除上一次运算留下的临时内容。建筑物类型只保存库里的字段，没有临时内容，所以什么也不做。
		/// </summary>
		public static void 清除临住房(jzw建筑物 jzw)
		{
		}
	}
}
