using System.Windows.Forms;

namespace SuperExcel.NOPI
{
	// 表格浏览控件：一张 Excel 表显示在表格里，可查找行与空行
	public class TableBrow : UserControl
	{
	}
}
