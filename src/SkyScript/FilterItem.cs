namespace SkyScript
{
	/// <summary>
	/// 筛选的一条：字段（标签集中的引用，写作 [名称]）、条件（等于、不等于、包含、不包含、大于、小于、为空、非空）和值。
	/// </summary>
	public class FilterItem
	{
		public string 字段 = "";
		public string 条件 = "等于";
		public string 值 = "";
	}
}
