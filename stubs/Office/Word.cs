// Stand-in for Microsoft Word automation (Microsoft.Office.Interop.Word): the Word host program is not available here.
// Only the members the project calls. A document is an NPOI XWPF document held in memory: Documents.Add reads the
// template (a .docx-format file, whatever its extension), cell text, bold, alignment, indent and added rows go
// straight into its tables, and SaveAs writes it (.docx format).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using NPOI.XWPF.UserModel;

namespace Microsoft.Office.Interop.Word
{
    public enum WdParagraphAlignment
    {
        wdAlignParagraphLeft = 0,
        wdAlignParagraphCenter = 1
    }

    public class _Application
    {
        private readonly Documents _documents = new Documents();

        public bool Visible { get; set; }

        public Documents Documents
        {
            get { return _documents; }
        }

        public void Quit(ref object SaveChanges)
        {
        }
    }

    public class ApplicationClass : _Application
    {
    }

    public class Documents
    {
        /// <summary>New document based on the template file.</summary>
        public _Document Add(ref object Template)
        {
            byte[] bytes = File.ReadAllBytes((string)Template);
            return new _Document(new XWPFDocument(new MemoryStream(bytes)));
        }
    }

    public class _Document
    {
        private readonly XWPFDocument _doc;
        private readonly Tables _tables;

        internal _Document(XWPFDocument doc)
        {
            _doc = doc;
            _tables = new Tables(doc);
        }

        public Tables Tables
        {
            get { return _tables; }
        }

        public void SaveAs(ref object FileName)
        {
            using (FileStream fs = new FileStream((string)FileName, FileMode.Create, FileAccess.Write))
            {
                _doc.Write(fs);
            }
        }

        public void Close(ref object SaveChanges)
        {
        }
    }

    public class Tables
    {
        private readonly XWPFDocument _doc;

        internal Tables(XWPFDocument doc)
        {
            _doc = doc;
        }

        /// <summary>1-based table index.</summary>
        public Table this[int Index]
        {
            get { return new Table(_doc.Tables[Index - 1]); }
        }
    }

    public class Table
    {
        private readonly XWPFTable _table;

        internal Table(XWPFTable table)
        {
            _table = table;
        }

        /// <summary>The cell at row Row, column Column (both 1-based).</summary>
        public Cell Cell(int Row, int Column)
        {
            XWPFTableRow row = _table.GetRow(Row - 1);
            XWPFTableCell cell = row == null ? null : row.GetCell(Column - 1);
            if (cell == null)
            {
                throw new COMException("The requested member of the collection does not exist.");
            }
            return new Cell(new Range(_table, row, cell));
        }
    }

    public class Cell
    {
        private readonly Range _range;

        internal Cell(Range range)
        {
            _range = range;
        }

        public Range Range
        {
            get { return _range; }
        }
    }

    /// <summary>The range of one table cell.</summary>
    public class Range
    {
        internal readonly XWPFTable TableOf;
        internal readonly XWPFTableRow RowOf;
        internal readonly XWPFTableCell CellOf;

        internal Range(XWPFTable table, XWPFTableRow row, XWPFTableCell cell)
        {
            TableOf = table;
            RowOf = row;
            CellOf = cell;
        }

        /// <summary>Cell text; as in Word, reading it gives the end-of-cell mark "\r\a" after the text.</summary>
        public string Text
        {
            get { return CellOf.GetText() + "\r\a"; }
            set
            {
                List<XWPFParagraph> paragraphs = Paragraphs();
                for (int i = paragraphs.Count - 1; i > 0; i--)
                {
                    CellOf.RemoveParagraph(i);
                }
                XWPFParagraph p = paragraphs[0];
                bool bold = p.Runs.Count > 0 && p.Runs[0].IsBold;
                for (int i = p.Runs.Count - 1; i >= 0; i--)
                {
                    p.RemoveRun(i);
                }
                XWPFRun run = p.CreateRun();
                SetBold(run, bold);
                run.SetText(value);
            }
        }

        public Font Font
        {
            get { return new Font(this); }
        }

        public ParagraphFormat ParagraphFormat
        {
            get { return new ParagraphFormat(this); }
        }

        public Rows Rows
        {
            get { return new Rows(this); }
        }

        // not bold = no <w:b> at all (NPOI reads <w:b w:val="0"/> back as bold)
        internal static void SetBold(XWPFRun run, bool bold)
        {
            if (bold)
            {
                run.IsBold = true;
            }
            else if (run.GetCTR().rPr != null)
            {
                run.GetCTR().rPr.b = null;
            }
        }

        internal List<XWPFParagraph> Paragraphs()
        {
            if (CellOf.Paragraphs.Count == 0)
            {
                CellOf.AddParagraph();
            }
            return new List<XWPFParagraph>(CellOf.Paragraphs);
        }
    }

    public class Font
    {
        private readonly Range _range;

        internal Font(Range range)
        {
            _range = range;
        }

        /// <summary>Non-zero = bold; reads -1 (True) or 0 as Word does.</summary>
        public int Bold
        {
            get
            {
                XWPFParagraph p = _range.Paragraphs()[0];
                return p.Runs.Count > 0 && p.Runs[0].IsBold ? -1 : 0;
            }
            set
            {
                foreach (XWPFParagraph p in _range.Paragraphs())
                {
                    if (p.Runs.Count == 0)
                    {
                        p.CreateRun(); // keeps the setting for text written later
                    }
                    foreach (XWPFRun run in p.Runs)
                    {
                        Range.SetBold(run, value != 0);
                    }
                }
            }
        }
    }

    public class ParagraphFormat
    {
        private readonly Range _range;

        internal ParagraphFormat(Range range)
        {
            _range = range;
        }

        public WdParagraphAlignment Alignment
        {
            get
            {
                return _range.Paragraphs()[0].Alignment == ParagraphAlignment.CENTER
                    ? WdParagraphAlignment.wdAlignParagraphCenter
                    : WdParagraphAlignment.wdAlignParagraphLeft;
            }
            set
            {
                foreach (XWPFParagraph p in _range.Paragraphs())
                {
                    p.Alignment = value == WdParagraphAlignment.wdAlignParagraphCenter
                        ? ParagraphAlignment.CENTER
                        : ParagraphAlignment.LEFT;
                }
            }
        }

        /// <summary>First-line indent in points (stored in twips).</summary>
        public float FirstLineIndent
        {
            get
            {
                int twips = _range.Paragraphs()[0].IndentationFirstLine;
                return twips < 0 ? 0 : twips / 20f;
            }
            set
            {
                foreach (XWPFParagraph p in _range.Paragraphs())
                {
                    p.IndentationFirstLine = (int)Math.Round(value * 20);
                }
            }
        }
    }

    /// <summary>The rows of a range (here the row of one cell).</summary>
    public class Rows
    {
        private readonly Range _range;

        internal Rows(Range range)
        {
            _range = range;
        }

        /// <summary>
        /// Adds an empty row with as many cells as the range's row directly after it (BeforeRow is not
        /// given by the callers). Not a copy of the row: NPOI's deep copy of a CT_Row takes its table and
        /// document along, and grows with every added row.
        /// </summary>
        public Row Add(ref object BeforeRow)
        {
            XWPFTable table = _range.TableOf;
            XWPFTableRow row = table.InsertNewTableRow(table.Rows.IndexOf(_range.RowOf) + 1);
            foreach (XWPFTableCell cell in _range.RowOf.GetTableCells())
            {
                row.CreateCell();
            }
            return new Row();
        }
    }

    public class Row
    {
    }
}
