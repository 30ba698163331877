using System;
using NPOI.SS.UserModel;

namespace Sky.Script
{
    /// <summary>Sky.Script's cell (lost): value, number format, borders, alignment, font, fill, column width, over an NPOI cell.</summary>
    public class 单元格
    {
        readonly 表格 table;
        public readonly ICell Cell;
        public 单元格(表格 table, ICell cell) { this.table = table; Cell = cell; }

        IWorkbook Book => Cell.Sheet.Workbook;

        /// <summary>The cell's own style: a new one the first time a cell is styled, in place of the workbook's default (an .xls file's cells start with its default cell style 0x0F, an .xlsx file's with 0).</summary>
        ICellStyle Style()
        {
            short unstyled = Book is NPOI.HSSF.UserModel.HSSFWorkbook ? (short)0x0F : (short)0;
            if (Cell.CellStyle == null || Cell.CellStyle.Index == unstyled)
            {
                ICellStyle s = Book.CreateCellStyle();
                if (Cell.CellStyle != null) s.CloneStyleFrom(Cell.CellStyle);
                Cell.CellStyle = s;
            }
            return Cell.CellStyle;
        }

        public object 值
        {
            get
            {
                switch (Cell.CellType)
                {
                    case CellType.Numeric: return Cell.NumericCellValue;
                    case CellType.Boolean: return Cell.BooleanCellValue;
                    default: return Cell.ToString();
                }
            }
            set
            {
                if (value == null) Cell.SetCellValue("");
                else if (value is double || value is int || value is float || value is decimal) Cell.SetCellValue(Convert.ToDouble(value));
                else Cell.SetCellValue(value.ToString());
            }
        }

        public string 格式
        {
            get => Cell.CellStyle?.GetDataFormatString() ?? "";
            set => Style().DataFormat = Book.CreateDataFormat().GetFormat(value);
        }

        public void 边框(样式 线型, 颜色 色, bool 上, bool 下, bool 左, bool 右)
        {
            ICellStyle s = Style();
            var b = (BorderStyle)(int)线型;
            short c = (short)色;
            if (上) { s.BorderTop = b; s.TopBorderColor = c; }
            if (下) { s.BorderBottom = b; s.BottomBorderColor = c; }
            if (左) { s.BorderLeft = b; s.LeftBorderColor = c; }
            if (右) { s.BorderRight = b; s.RightBorderColor = c; }
        }

        public void 对齐(水平 横, 垂直 竖)
        {
            ICellStyle s = Style();
            s.Alignment = (HorizontalAlignment)(int)横;
            s.VerticalAlignment = (VerticalAlignment)(int)竖;
        }

        public void 字体(string 名称, double 字号, 颜色 色, bool 粗体)
        {
            IFont f = Book.CreateFont();
            f.FontName = 名称;
            f.FontHeightInPoints = 字号;
            f.Color = (short)色;
            f.IsBold = 粗体;
            Style().SetFont(f);
        }

        public void 背景(颜色 色)
        {
            ICellStyle s = Style();
            s.FillForegroundColor = (short)色;
            s.FillPattern = FillPattern.SolidForeground;
        }

        /// <summary>Gives the cell at column <paramref name="列"/>, row <paramref name="行"/> this cell's style (and its value too unless <paramref name="仅样式"/>) and returns that cell.</summary>
        public 单元格 复制(int 列, int 行, bool 仅样式)
        {
            单元格 to = table.取单元格(Cell.Sheet.Workbook.GetSheetIndex(Cell.Sheet) + 1, 列, 行);
            to.Cell.CellStyle = Cell.CellStyle;
            if (!仅样式) to.值 = 值;
            return to;
        }

        /// <summary>Widens the column to fit this cell's text (times <paramref name="倍数"/>); never narrows it unless <paramref name="可缩小"/>. Returns the width in characters.</summary>
        public double 自动列宽(double 倍数, bool 可缩小)
        {
            string text = Cell.ToString() ?? "";
            double chars = 0;
            foreach (char ch in text) chars += ch > 0xff ? 2 : 1;
            int want = (int)Math.Min(255 * 256, (chars + 2) * 256 * 倍数);
            double now = Cell.Sheet.GetColumnWidth(Cell.ColumnIndex);
            if (want > now || 可缩小) Cell.Sheet.SetColumnWidth(Cell.ColumnIndex, want);
            return Cell.Sheet.GetColumnWidth(Cell.ColumnIndex) / 256.0;
        }
    }
}
