namespace RalvoDor._2权属线检查._1挂接
{
	// 挂接用的 Excel 文件参数：文件、字段名所在行，读出的表
	public class ExcelPar
	{
	}
}
