// Stand-in for Microsoft Excel automation (Microsoft.Office.Interop.Excel): the Excel host program is not available here.
// Only the members the project calls. A workbook is an NPOI HSSF workbook held in memory: Workbooks.Add reads the
// template .xls, cell values, number formats and inserted rows go straight into it, and SaveAs writes it as .xls.
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat
    {
        xlWorkbookNormal = -4143
    }

    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1
    }

    public class Application
    {
        private readonly Workbooks _workbooks = new Workbooks();

        public bool Visible { get; set; }
        public bool UserControl { get; set; }
        public bool DisplayAlerts { get; set; } = true;
        public bool AlertBeforeOverwriting { get; set; } = true;

        public Workbooks Workbooks
        {
            get { return _workbooks; }
        }

        /// <summary>
        /// This does nothing in the stub, whereas Excel would end its own process.
        /// </summary>
        public void Quit()
        {
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class Workbooks
    {
        /// <summary>New workbook based on the template file (an .xls path).</summary>
        public _Workbook Add(object Template)
        {
            using (FileStream fs = new FileStream((string)Template, FileMode.Open, FileAccess.Read))
            {
                return new _Workbook(new HSSFWorkbook(fs));
            }
        }
    }

    public class _Workbook
    {
        internal readonly HSSFWorkbook Book;
        private readonly Sheets _sheets;
        private readonly Dictionary<string, ICellStyle> _formatStyles = new Dictionary<string, ICellStyle>();

        internal _Workbook(HSSFWorkbook book)
        {
            Book = book;
            _sheets = new Sheets(this);
        }

        public Sheets Sheets
        {
            get { return _sheets; }
        }

        /// <summary>Writes the workbook as .xls (xlWorkbookNormal); the stand-in writes no other format.</summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution,
            object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            // Only Filename and FileFormat are used here. Password and the other arguments are
            // ignored, where Excel would apply them.
            if (!XlFileFormat.xlWorkbookNormal.Equals(FileFormat))
            {
                throw new NotSupportedException("The stand-in writes only xlWorkbookNormal (.xls), not " + FileFormat);
            }
            using (FileStream fs = new FileStream((string)Filename, FileMode.Create, FileAccess.Write))
            {
                Book.Write(fs);
            }
        }

        // one style per (original style, number format), so repeated formatting does not run out of HSSF styles
        internal ICellStyle StyleWithFormat(ICellStyle original, string format)
        {
            string key = original.Index + "|" + format;
            ICellStyle style;
            if (!_formatStyles.TryGetValue(key, out style))
            {
                style = Book.CreateCellStyle();
                style.CloneStyleFrom(original);
                style.DataFormat = Book.CreateDataFormat().GetFormat(format);
                _formatStyles[key] = style;
            }
            return style;
        }
    }

    public class Sheets
    {
        private readonly _Workbook _workbook;

        internal Sheets(_Workbook workbook)
        {
            _workbook = workbook;
        }

        /// <summary>1-based sheet index.</summary>
        public object this[object Index]
        {
            // Index must convert to a number. Excel also accepts a sheet name, which throws here.
            get { return new _Worksheet(_workbook, _workbook.Book.GetSheetAt(Convert.ToInt32(Index) - 1)); }
        }
    }

    public class _Worksheet
    {
        internal readonly _Workbook Workbook;
        internal readonly ISheet Sheet;

        internal _Worksheet(_Workbook workbook, ISheet sheet)
        {
            Workbook = workbook;
            Sheet = sheet;
        }

        public Range Cells
        {
            get { return new Range(this, 1, 1, 0, 0, false); }
        }

        public Range Rows
        {
            get { return new Range(this, 1, 0, 0, 0, true); }
        }

        /// <summary>
        /// Excel's indexed property Range[Cell1, Cell2]. C# lets code call indexed properties only on COM types,
        /// so here it is an object whose indexer gives the same call syntax.
        /// </summary>
        public WorksheetRange Range
        {
            get { return new WorksheetRange(this); }
        }
    }

    public class WorksheetRange
    {
        private readonly _Worksheet _sheet;

        internal WorksheetRange(_Worksheet sheet)
        {
            _sheet = sheet;
        }

        /// <summary>The area from the top-left of Cell1 to the bottom-right of Cell2 (both ranges).</summary>
        public Range this[object Cell1, object Cell2]
        {
            get
            {
                Range a = (Range)Cell1;
                Range b = (Range)Cell2;
                return new Range(_sheet, a.Row1, a.Col1, b.Row2, b.Col2, false);
            }
        }
    }

    /// <summary>
    /// A cell area (rows Row1..Row2, columns Col1..Col2, 1-based), a whole row (Col1 = 0), or the sheet's
    /// Cells / Rows collection (Row2 = 0), which the default indexer addresses.
    /// </summary>
    public class Range
    {
        private readonly _Worksheet _sheet;
        private readonly bool _isRows;
        internal readonly int Row1, Col1, Row2, Col2;

        internal Range(_Worksheet sheet, int row1, int col1, int row2, int col2, bool isRows)
        {
            _sheet = sheet;
            Row1 = row1;
            Col1 = col1;
            Row2 = row2;
            Col2 = col2;
            _isRows = isRows;
        }

        /// <summary>Rows[i, Missing] is row i; Cells[r, c] is the cell (r, c). Setting it sets the cell's value.</summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int row = Row1 + Convert.ToInt32(RowIndex) - 1;
                if (_isRows)
                {
                    return new Range(_sheet, row, 0, row, 0, false);
                }
                int col = Col1 + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(_sheet, row, col, row, col, false);
            }
            set
            {
                Range cell = (Range)this[RowIndex, ColumnIndex];
                ICell c = GetCell(cell.Row1, cell.Col1);
                if (value == null)
                {
                    c.SetBlank();
                }
                else if (value is string)
                {
                    c.SetCellValue((string)value);
                }
                else if (value is bool)
                {
                    c.SetCellValue((bool)value);
                }
                else if (value is DateTime)
                {
                    c.SetCellValue((DateTime)value);
                }
                else if (value is IConvertible)
                {
                    c.SetCellValue(Convert.ToDouble(value));
                }
                else
                {
                    c.SetCellValue(value.ToString());
                }
            }
        }

        /// <summary>Number format of the area's cells (e.g. "0.00").</summary>
        public object NumberFormatLocal
        {
            get { return GetCell(Row1, Col1).CellStyle.GetDataFormatString(); }
            set
            {
                for (int r = Row1; r <= Row2; r++)
                {
                    for (int c = Col1; c <= Col2; c++)
                    {
                        ICell cell = GetCell(r, c);
                        cell.CellStyle = _sheet.Workbook.StyleWithFormat(cell.CellStyle, value.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Inserts as many whole rows as the range has before its first row, shifting the rows below down;
        /// the new rows take the cell styles of the row above (Excel's default).
        /// </summary>
        public object Insert(object Shift, object CopyOrigin)
        {
            // Shift and CopyOrigin are ignored and rows always move down, whereas Excel honours
            // both.
            ISheet sheet = _sheet.Sheet;
            int first = Row1 - 1;
            int count = Row2 - Row1 + 1;
            if (first <= sheet.LastRowNum)
            {
                sheet.ShiftRows(first, sheet.LastRowNum, count, true, false);
            }
            IRow above = first > 0 ? sheet.GetRow(first - 1) : null;
            for (int i = first; i < first + count; i++)
            {
                IRow row = sheet.CreateRow(i);
                if (above == null)
                {
                    continue;
                }
                row.Height = above.Height;
                foreach (ICell a in above.Cells)
                {
                    row.CreateCell(a.ColumnIndex).CellStyle = a.CellStyle;
                }
            }
            return true;
        }

        private ICell GetCell(int row, int col)
        {
            IRow r = _sheet.Sheet.GetRow(row - 1) ?? _sheet.Sheet.CreateRow(row - 1);
            return r.GetCell(col - 1) ?? r.CreateCell(col - 1);
        }
    }
}
