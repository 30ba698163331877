using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Sky.Script
{
    /// <summary>
    /// Sky.Script's Excel workbook (the product's own, lost): one workbook written through NPOI,
    /// .xls (HSSF) or, for a name ending in .xlsx, XSSF. The grid and household exports use it.
    /// </summary>
    public class NxOp
    {
        public IWorkbook Book;
        public SuperExcel.NOPI.Excel.Sheet sheet;
        public string FileName = "";

        /// <summary>Starts an empty workbook with one sheet, to be saved as <paramref name="path"/>.</summary>
        public bool OpenNewVoid(string path)
        {
            FileName = path ?? "";
            Book = FileName.EndsWith(".xlsx", System.StringComparison.OrdinalIgnoreCase) ? new XSSFWorkbook() : (IWorkbook)new HSSFWorkbook();
            Book.CreateSheet("Sheet1");
            sheet = new SuperExcel.NOPI.Excel.Sheet(Book);
            return true;
        }

        /// <summary>Writes the workbook to <paramref name="path"/>, or to the opened name when it is empty.</summary>
        public bool Save(string path)
        {
            if (!string.IsNullOrEmpty(path)) FileName = path;
            if (Book == null || FileName == "") return false;
            using (var fs = new FileStream(FileName, FileMode.Create, FileAccess.Write))
                Book.Write(fs);
            return true;
        }
    }
}
