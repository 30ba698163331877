namespace CoreSYS
{
	/// <summary>
	/// 文件列表的排序方式
	/// </summary>
	public enum SortType
	{
		/// <summary>按文件名</summary>
		Name
	}
}
