// Stand-in for the older `sheet.Cell(row, col).Value / .Style = "Name"` shape that the code uses
// and EPPlus 4.5.3.3 lacks: it hands each set on to EPPlus's Cells[row, col].Value / .StyleName.
namespace OfficeOpenXml
{
    public static class ExcelCellExtensions
    {
        public static ExcelCell Cell(this ExcelWorksheet sheet, int row, int col)
        {
            return new ExcelCell(sheet.Cells[row, col]);
        }
    }

    public class ExcelCell
    {
        private readonly ExcelRange range;

        public ExcelCell(ExcelRange range)
        {
            this.range = range;
        }

        public object Value
        {
            get { return range.Value; }
            set { range.Value = value; }
        }

        /// <summary>The name of a named style of the workbook.</summary>
        public string Style
        {
            get { return range.StyleName; }
            set { range.StyleName = value; }
        }
    }
}
