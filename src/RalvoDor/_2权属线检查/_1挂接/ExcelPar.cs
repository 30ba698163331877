using System.Collections.Generic;
using System.Data;
using System.IO;
using NPOI.SS.UserModel;

namespace RalvoDor._2权属线检查._1挂接
{
	// 挂接用的 Excel 文件参数：文件、字段名所在行，读出的表
	public class ExcelPar
	{
		// Excel 文件
		public string path;

		// 字段名所在的行（从 1 起），其下各行是数据
		public int 字段所在列 = 1;

		IWorkbook book;

		// 读入 Excel 文件
		public void Open()
		{
			book = Read(path);
		}

		static IWorkbook Read(string file)
		{
			using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				return WorkbookFactory.Create(stream);
			}
		}

		// 文件里各工作表的名称（挂接的选表对话框用）；文件不在时为空
		public static List<string> SheetNames(string file)
		{
			var names = new List<string>();
			if (File.Exists(file))
			{
				IWorkbook book = Read(file);
				for (int i = 0; i < book.NumberOfSheets; i++)
					names.Add(book.GetSheetName(i));
			}
			return names;
		}

		// 工作表第一行里不空的文字（去掉两头空白）；文件或工作表不在时为空
		public static List<string> HeaderNames(string file, string sheetName)
		{
			var names = new List<string>();
			IRow head = File.Exists(file) ? Read(file).GetSheet(sheetName)?.GetRow(0) : null;
			if (head != null)
			{
				foreach (ICell cell in head)
				{
					string name = cell.ToString().Trim();
					if (name != "")
						names.Add(name);
				}
			}
			return names;
		}

		// 工作表读成表：字段名所在行的各格为列名（空的列不要，重名的加序号），其下各行为数据（全空的行不要）；
		// 格子的值取 Excel 显示的文字。工作表名为空时取第一张
		public DataTable GetTable(string sheetName)
		{
			ISheet sheet = string.IsNullOrEmpty(sheetName) ? book.GetSheetAt(0) : book.GetSheet(sheetName);
			DataTable dt = new DataTable(sheet.SheetName);
			var formatter = new DataFormatter();
			IFormulaEvaluator evaluator = book.GetCreationHelper().CreateFormulaEvaluator();

			List<int> cols = new List<int>();
			IRow head = sheet.GetRow(字段所在列 - 1);
			if (head != null)
			{
				for (int c = 0; c < head.LastCellNum; c++)
				{
					string name = formatter.FormatCellValue(head.GetCell(c), evaluator).Trim();
					if (name == "")
						continue;
					string colName = name;
					for (int n = 2; dt.Columns.Contains(colName); n++)
						colName = name + n;
					dt.Columns.Add(colName, typeof(string));
					cols.Add(c);
				}
			}

			for (int r = 字段所在列; r <= sheet.LastRowNum; r++)
			{
				IRow row = sheet.GetRow(r);
				if (row == null)
					continue;
				object[] values = new object[cols.Count];
				bool isVoid = true;
				for (int i = 0; i < cols.Count; i++)
				{
					string text = formatter.FormatCellValue(row.GetCell(cols[i]), evaluator).Trim();
					values[i] = text;
					if (text != "")
						isVoid = false;
				}
				if (!isVoid)
					dt.Rows.Add(values);
			}
			return dt;
		}
	}
}
