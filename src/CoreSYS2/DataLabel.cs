namespace CoreSYS2
{
	// 标签集（AreaReport3）中的一项：名称、值；defValue 为默认值脚本（没有时为 null）
	public class DataLabel
	{
		public string name = "";
		public string value = "";
		public string defValue;
		// 是否图形项（面积、坐标等由图形得来的项）；names_中括号_无图形 不列图形项
		public bool 图形;

		public DataLabel(string name, string value)
			: this(name, value, false)
		{
		}

		public DataLabel(string name, string value, bool 图形)
		{
			this.name = name ?? "";
			this.value = value ?? "";
			this.图形 = 图形;
		}

		public DataLabel Copy()
		{
			return new DataLabel(name, value, 图形) { defValue = defValue };
		}
	}
}
