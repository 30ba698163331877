namespace RalvoDor
{
	// 字段类型
	public enum autoType
	{
		挂接修改字段,
		自动生成字段,
		只读字段,
		隐藏字段,
		引用字段
	}
}
