namespace SuperExcel.NOPI
{
	// Excel 挂接设置：表格里与 CAD 对象挂接的字段
	public class ExcleConfig
	{
		public string 挂接字段;
	}
}
