using NPOI.SS.UserModel;

namespace Sky.Script
{
    /// <summary>Sky.Script's table (lost): the cells of an <see cref="NxOp"/> workbook.</summary>
    public class 表格
    {
        public readonly NxOp Op;
        public 表格(NxOp op) { Op = op; }

        /// <summary>The cell of sheet <paramref name="表"/>, column <paramref name="列"/>, row <paramref name="行"/> (all from 1).</summary>
        public 单元格 取单元格(int 表, int 列, int 行)
        {
            ISheet sh = Op.Book.GetSheetAt(表 - 1);
            IRow row = sh.GetRow(行 - 1) ?? sh.CreateRow(行 - 1);
            ICell cell = row.GetCell(列 - 1) ?? row.CreateCell(列 - 1);
            return new 单元格(this, cell);
        }
    }
}
