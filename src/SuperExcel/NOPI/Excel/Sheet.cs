using NPOI.SS.UserModel;

namespace SuperExcel.NOPI.Excel
{
    /// <summary>SuperExcel's sheet access (lost), as Sky.Script.NxOp.sheet: renames a sheet of an NPOI workbook.</summary>
    public class Sheet
    {
        readonly IWorkbook book;
        public Sheet(IWorkbook book) { this.book = book; }

        /// <summary>Renames the sheet called <paramref name="旧名"/>; a workbook of one sheet renames that one.</summary>
        public void RenName(string 旧名, string 新名)
        {
            int i = book.GetSheetIndex(旧名);
            if (i < 0 && book.NumberOfSheets == 1) i = 0;
            if (i >= 0 && !string.IsNullOrEmpty(新名)) book.SetSheetName(i, 新名);
        }
    }
}
