/*
 * Fills sheets of an .xls budget template with a project's budget lines through NPOI and saves the
 * result as a new workbook. The constructor checks its arguments and loads the template into an
 * in-memory HSSFWorkbook. Each Get...ExcelReport method then writes one kind of line into a sheet
 * the caller passes in, and GetReportFile writes the whole workbook to the output path, so it has
 * to run last. Every fill method first sets the shared start and end row fields to where its
 * template's data block sits and writes the compiler and reviewer names on the signature row. It
 * then inserts rows through InsertRows when there are more lines than blank template rows, and
 * writes one row per line, laying out category rows and detail rows differently. All cell writes
 * go through FundSetCellValue, and amounts shown as text go through GetStrFromDecimal.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;///表示 Windows 窗体应用程序中的对象
using Csla;
using BudgetCompile.Library;
using System.ComponentModel;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
namespace BudgetCompile.Library.ExportDocument
{
    /// <summary>
    /// 连接Excel控制器
    /// </summary>
    public class ConnectMSExcel
    {
        /// <summary>
        /// 创建Execl对象
        /// </summary>
        private HSSFWorkbook _hssfworkbook = null;

        /// <summary>
        /// 项目基本信息
        /// </summary>
        private ProjectBudget _ProjectBudget = null;

        /// <summary>
        /// Excel报文目录文件夹含文件名
        /// </summary>
        private string _excelpathname = "";

        /// <summary>
        /// Excel模板文件名
        /// </summary>
        private string _ExcelTemplateFileName = "";

        #region 各预备附表Excel文件表头
        /// <summary>
        /// Tab names of the template's sheets. GetSheet looks a name up exactly, so each string
        /// must match a tab in the template, or the lookup throws.
        /// </summary>
        private string _FY1SheetName = "人员费";
        private string _FY2SheetName = "预工附表2（办公）";
        private string _FY3SheetName = "预工附表3(印刷)";
        private string _FY4SheetName = "预工附表4(水电暖)";
        private string _FY5SheetName = "预工附表5（邮电）";
        private string _FY6SheetName = "预工附表6(交通)";
        private string _FY7SheetName = "预工附表7（差旅）";
        private string _FY8SheetName = "预工附表8（会议）";
        private string _FY9SheetName = "预工附表9（材料）";
        private string _FY10SheetName = "预工附表10(劳务)";
        private string _FY11SheetName = "预工附表11(外协）";
        private string _FY12SheetName = "预工附表12（设备）";
        private string _FY13SheetName = "预工附表13(维修)";
        private string _FY14SheetName = "预工附表14（其他）";
        private string _FY14oneSheetName = "预工附表14附表(出国)";
        private string _FY15SheetName = "预工附表15（采购）";
        #endregion

        /// <summary>
        /// 行范围开始
        /// </summary>
        private int _linestartrowindex = 11;
        /// <summary>
        /// 行范围结束
        /// </summary>
        private int _lineendrowindex = 13;

        #region 构造早期版本Excel
        /// <summary> 构造函数
        /// 读取Excel模板、建立工作簿
        /// <para>需要传递ExcelTemplateFile Excel模板目录入如c:/bgt/bgt.xls</para>
        /// <para>需要传递ExcelReportFile Excel报文目录入如c:/CreateReport/bg.xls</para>
        /// <para>需要传递项目预备信息p</para>
        /// </summary>
        /// <param name="p">项目预备信息</param>
        public ConnectMSExcel(ProjectBudget p,string ExcelTemplateFile,string excelpathname)
        {
            // Arguments are checked in this order: project and template path first, then output
            // path, then the template file's existence. The first failure decides which message
            // the caller sees.
            if (null == p||
                string.IsNullOrEmpty(ExcelTemplateFile))
            {
                throw new ArgumentException("项目信息或模板目录为空!");
            }
            _ProjectBudget = p;

            // The output path is only stored here. Nothing is created at it until GetReportFile
            // runs, and that call overwrites any file already there.
            if (string.IsNullOrEmpty(excelpathname))
            {
                throw new ArgumentException("报表目录为空！");
            }
            _excelpathname = excelpathname;

            _ExcelTemplateFileName = ExcelTemplateFile;
            // Checked before loading so a wrong template path gives an ArgumentException naming
            // the path, instead of an I/O error from the stream.
            if (!File.Exists(_ExcelTemplateFileName))
            {
                throw new ArgumentException(_ExcelTemplateFileName + ",没有此文件！");
            }
            // The template is loaded during construction, so every fill method can rely on a
            // workbook being present once the constructor returns.
            InitializeWorkbook();
        }
        /// <summary>
        /// Opens the template for reading only and parses it as an .xls (HSSF) workbook. The using
        /// block closes the file right after, because all later edits happen on the in-memory
        /// workbook; the template on disk is never written by loading.
        /// </summary>
        private void InitializeWorkbook()
        {
            try
            {
                // Repeats the constructor's check so the method fails with a clear message if it
                // is ever reached without a template name.
                if (string.IsNullOrEmpty(_ExcelTemplateFileName))
                {
                    throw new ArgumentException("Excel目录或Excel文件名为空!");
                }

                string path = _ExcelTemplateFileName;
                using (FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    _hssfworkbook = new HSSFWorkbook(file);
                }
            }
            catch (FileNotFoundException ex)
            {
                // A missing file is passed on to the caller. Other errors from opening or parsing
                // are not caught here and also propagate.
                throw ex;
            }
            // Last check that a workbook object exists before construction finishes.
            if (null == _hssfworkbook)
            {
                throw new FileNotFoundException("找不到Excel文件!");
            }
        }

        /// <summary>
        /// 输出人员费报表
        /// </summary>
        /// <param name="linetoshow">人员费列表</param>
        /// <returns></returns>
        public bool GetRYFsReport(Budget_RYFs linetoshow)
        {
            // A missing or empty personnel list on the project means there is nothing to report.
            // The method returns true without looking up the sheet or changing the workbook.
            if (null == _ProjectBudget.RYFs ||
                _ProjectBudget.RYFs.Count == 0)
            {
                return true;
            }

            // The list to show gets the same treatment, so an empty selection is a quiet success
            // here, unlike in GetRYFExcelReport, which throws on an empty list.
            if (null == linetoshow ||
                linetoshow.Count == 0)
            {
                return true;
            }
            // The workbook is set by the constructor; this guards against using an instance whose
            // load did not complete.
            if (null == _hssfworkbook)
            {
                throw new ArgumentException("workbook数据为空!");
            }
            // The personnel sheet is found by its tab name. A template without that tab makes
            // GetSheet throw before anything is written.
            string sheetname = _FY1SheetName;
            ISheet sheet = GetSheet(sheetname);
            // Fills the sheet inside the in-memory workbook only. Nothing reaches disk until
            // GetReportFile is called.
            GetRYFExcelReport(ref sheet,linetoshow);
            return true;
        }

        /// <summary>
        /// Writes personnel lines into a sheet whose data block starts at row 2. Category lines are
        /// skipped, so only individual people appear, sorted ascending by their Sequnce property.
        /// </summary>
        public bool GetRYFExcelReport(ref ISheet sheet, Budget_RYFs LBdtHelplinetoshow)
        {
            try
            {
                // A null sheet or an empty list is an error here. Callers that may have nothing to
                // show should use GetRYFsReport, which returns early instead.
                if (null == sheet)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (null == LBdtHelplinetoshow || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("项目人员费为空!");
                }
                ISheet cursheet = sheet;
                Budget_RYFs linetoshow = LBdtHelplinetoshow;
                // These values overwrite whatever an earlier fill method left in the shared row
                // fields. End minus start gives the number of data rows the template already
                // provides, here one.
                _linestartrowindex = 2;
                _lineendrowindex = 3;
                int templinerow = _lineendrowindex;
                if (linetoshow != null && linetoshow.Count > 0)
                {
                    {
                        // Only non-category lines take a row, so only they are counted. With 5
                        // people, rowcount is 5 - (3 - 2) = 4 and four rows are inserted after row
                        // 2, giving rows 2 to 6 for data. With one person rowcount is 0 and
                        // nothing is inserted.
                        int rowcount = linetoshow.Count(l => !l.IsClassify) - (_lineendrowindex - _linestartrowindex);
                        if (rowcount > 0)
                        {
                            // Inserting below the first data row leaves that row where it is and
                            // pushes anything under it, such as footer rows, down past the new
                            // rows.
                            InsertRows(ref cursheet, this._linestartrowindex + 1, rowcount);
                        }
                    }
                    {
                        templinerow = _linestartrowindex;
                        // The SortedBindingList wraps the list, so the sort is applied to this
                        // view used for output.
                        SortedBindingList<Budget_RYF> st = new SortedBindingList<Budget_RYF>(linetoshow);
                        st.ApplySort("Sequnce", ListSortDirection.Ascending);
                        foreach (Budget_RYF h in st)
                        {
                            int temcell = 0;
                            // Category lines are skipped entirely and don't advance templinerow,
                            // which matches the count used for insertion above.
                            if (!h.IsClassify)
                            {
                                FundSetCellValue(cursheet, templinerow, temcell, h.Name);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.Age.ToString());
                                temcell++;
                                // Columns 2 and 4 are written as empty strings, so those columns
                                // stay blank for every person.
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.WorkUnit);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.WorkEffect);
                                temcell++;
                                // WorkTime is written with one decimal place, so 2 becomes "2.0".
                                FundSetCellValue(cursheet, templinerow, temcell, h.WorkTime.ToString("F1"));
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.RYFZCBZ.ToString());
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.ZCBZ);
                                temcell++;
                                // Budget passes through GetStrFromDecimal, so a zero budget shows
                                // as an empty cell and 1500 as the text "1500.00".
                                FundSetCellValue(cursheet, templinerow, temcell, GetStrFromDecimal(h.Budget,true));
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.Remark);
                                templinerow++;
                            }
                        }
                    }
                }
                // Widens column 1, the name column, to fit its longest entry, taking merged cells
                // into account.
                cursheet.AutoSizeColumn(1, true);
            }
            catch (Exception e)
            {
                // Any failure inside the block is passed on to the caller. The method returns true
                // whenever it finishes.
                throw e;
            }
            return true;
        }

        /// <summary>
        /// Generic filler for expense lists whose items provide IsClassify, Name, MeasurementUnits,
        /// Price, Number, Budget and Remark through the constrained interfaces. The data block
        /// starts at row 6 with two template rows. Lines are written in the order the caller's
        /// sorted list already has, because no sort is applied here.
        /// </summary>
        public bool GetFYsExcelReport<T>(ref ISheet sheet, SortedBindingList<T> LBdtHelplinetoshow,bool ishavedetails) where T : BusinessBase<T>, ICGSBGTBase,ICGSBGTBaseForExcel
        {
            try
            {
                if (null == sheet)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (null == LBdtHelplinetoshow || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("项目人员费为空!");
                }
                ISheet cursheet = sheet;
                _linestartrowindex = 6;
                _lineendrowindex = 8;
                // The signature row is the end index, row 8. It is filled before any insertion, so
                // InsertRows later moves it down together with the rest of the footer.
                int templinerow = _lineendrowindex;
                // Column where the reviewer label goes on the signature row, to the right of the
                // compiler label in column 0.
                int checkpersoncol = 5;
                FundSetCellValue(cursheet, templinerow, 0, "预算编制人:" + _ProjectBudget.CompilePerson);
                FundSetCellValue(cursheet, templinerow, checkpersoncol, "预算审核人:" + _ProjectBudget.CheckPerson);
                if (null != LBdtHelplinetoshow && LBdtHelplinetoshow.Count > 0)
                {

                    {
                        // Every item, category or not, takes one row, so the whole count is
                        // compared with the two template rows. With 5 items, 3 rows are inserted
                        // at row 7, data fills rows 6 to 10, and the signature moves from row 8 to
                        // row 11.
                        int rowcount = LBdtHelplinetoshow.Count - (_lineendrowindex - _linestartrowindex);
                        if (rowcount > 0)
                        {
                            InsertRows(ref cursheet, this._linestartrowindex + 1, rowcount);
                        }
                    }
                    {
                        templinerow = _linestartrowindex;
                        // Running number given only to detail rows. Category rows don't advance
                        // it.
                        int xu = 1;
                        foreach (T h in LBdtHelplinetoshow)
                        {
                            int temcell = 0;
                            string xuhao = "";
                            if (h.IsClassify)
                            {
                                // With ishavedetails, a category row shows its Remark in the
                                // number column and detail rows get no number. Without it, the
                                // category cell is blank and detail rows are numbered 1, 2, 3
                                // across the whole sheet.
                                xuhao = ishavedetails ? h.Remark : "";
                                FundSetCellValue(cursheet, templinerow, temcell, xuhao);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.Name);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                // A category row carries its total in column 5, taken from Price.
                                // This is the same column where detail rows put Budget, so totals
                                // and line budgets line up.
                                FundSetCellValue(cursheet, templinerow, temcell, GetStrFromDecimal( h.Price,true));
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                templinerow++;
                            }
                            else
                            {
                                xuhao = ishavedetails ? "" : xu++.ToString();
                                FundSetCellValue(cursheet, templinerow, temcell, xuhao);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.Name);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.MeasurementUnits.ToString());
                                temcell++;
                                // Price and Number go in as objects, so FundSetCellValue chooses
                                // the cell type from their runtime type. If they are decimal, they
                                // become numeric cells and a zero leaves the cell unchanged.
                                FundSetCellValue(cursheet, templinerow, temcell, h.Price);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.Number);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, GetStrFromDecimal( h.Budget,true));
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.Remark);
                                templinerow++;
                            }
                        }
                    }
                }
                cursheet.AutoSizeColumn(1, true);
            }
            catch (Exception e)
            {
                throw e;
            }
            return true;
        }
        /// <summary> 输出二级附表表格到指定Sheet中
        /// </summary>
        /// <param name="LBdtHelplinetoshow">需显示人员费用个体信息列表</param>
        /// <returns></returns>
        public bool GetCHLFExcelReport(ref ISheet sheet, Budget_CHLFs LBdtHelplinetoshow)
        {
            // Fills a sheet with Budget_CHLF lines sorted ascending by Sequence. The data block
            // starts at row 8 with two template rows, and the reviewer label goes in column 10.
            try{
                if (null == sheet)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (null == LBdtHelplinetoshow || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("项目人员费为空!");
                }
                ISheet cursheet = sheet;
                Budget_CHLFs linetoshow = LBdtHelplinetoshow;
                _linestartrowindex = 8;
                _lineendrowindex = 10;
                
                // The signature row starts at row 10. With 6 lines, 6 - 2 = 4 rows are inserted at
                // row 9, data covers rows 8 to 13, and the signature ends on row 14.
                int templinerow = _lineendrowindex;

                int checkpersoncol = 10;
                FundSetCellValue(cursheet, templinerow, 0, "预算编制人:" + _ProjectBudget.CompilePerson);
                FundSetCellValue(cursheet, templinerow, checkpersoncol, "预算审核人:" + _ProjectBudget.CheckPerson);
                SortedBindingList<Budget_CHLF> st = new SortedBindingList<Budget_CHLF>(linetoshow);
                // The sort is applied before counting and writing, so numbering and row order both
                // follow Sequence.
                st.ApplySort("Sequence", ListSortDirection.Ascending);
                if (null != st && st.Count > 0)
                {
                    {
                        // Category and detail lines are all counted, because each writes exactly
                        // one row below.
                        int rowcount = st.Count - (_lineendrowindex - _linestartrowindex);
                        if (rowcount > 0)
                        {
                            InsertRows(ref cursheet, this._linestartrowindex + 1, rowcount);
                        }

                    }
                    {
                        templinerow = _linestartrowindex;
                        // Detail rows are numbered from 1 in sorted order. Category rows in
                        // between don't consume a number.
                        int xu = 1;
                        foreach (Budget_CHLF c in st)
                        {
                            int temcell = 0;

                            // A category row shows only the CCLC label in column 1 and its Other
                            // amount in column 6. Every other column up to 15 is written as an
                            // empty string, so no template text remains in that row.
                            if (c.IsClassify)
                            {
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, c.CCLC);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, GetStrFromDecimal( c.Other,true));
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                templinerow++;
                            }
                            else
                            {
                                FundSetCellValue(cursheet, templinerow, temcell, xu++.ToString());
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, c.CCLC);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, c.CCBYXSM);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, c.CCZYNR);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, c.Days.ToString());
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, c.PersonNum.ToString());
                                temcell++;
                                // A detail row's Budget goes to column 6, the same column that
                                // holds a category row's Other total.
                                FundSetCellValue(cursheet, templinerow, temcell, GetStrFromDecimal( c.Budget,true));
                                temcell++;
                                // CSJJTF is written as its ToString text, not as a numeric cell.
                                FundSetCellValue(cursheet, templinerow, temcell, c.CSJJTF.ToString());
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, c.ZSFZCBZ);
                                temcell++;
                                // Amount fields such as ZSFJE are passed as objects. If they are
                                // decimal, they are rounded to two places and a zero leaves the
                                // cell as it was.
                                FundSetCellValue(cursheet, templinerow, temcell, c.ZSFJE);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, c.HSFZCBZ);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, c.HSFJE);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, c.GZFZCBZ);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, c.GZFJE);
                                temcell++;
                                // A detail row also writes its own Other value in column 14,
                                // before Remark in column 15.
                                FundSetCellValue(cursheet, templinerow, temcell, c.Other);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, c.Remark);
                                templinerow++;
                            }
                        }
                    }
                }
                cursheet.AutoSizeColumn(1, true);
            }
            catch (Exception e)
            {
                throw e;
            }
            return true;
        }
        /// <summary> 输出三级附表表格到指定Sheet中
        /// </summary>
        public bool GetHYFExcelReport(ref ISheet sheet, Budget_HYFs LBdtHelplinetoshow)
        {
            // Fills a sheet with Budget_HYF lines in the collection's own order, since no sort is
            // applied. The data block starts at row 8 with two template rows, and the reviewer
            // label goes in column 10.
            try
            {
                if (null == sheet)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (null == LBdtHelplinetoshow || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("项目人员费为空!");
                }
                ISheet cursheet = sheet;
                Budget_HYFs linetoshow = LBdtHelplinetoshow;
                _linestartrowindex = 8;
                _lineendrowindex = 10;
                int templinerow = _lineendrowindex;
                int checkpersoncol = 10;
                // The signature labels are written on row 10 before insertion, so they move down
                // with the footer when rows are added.
                FundSetCellValue(cursheet, templinerow, 0, "预算编制人:" + _ProjectBudget.CompilePerson);
                FundSetCellValue(cursheet, templinerow, checkpersoncol, "预算审核人:" + _ProjectBudget.CheckPerson);
                SortedBindingList<Budget_HYF> st = new SortedBindingList<Budget_HYF>(linetoshow);
                if (null != st && st.Count > 0)
                {
                    {
                        // With 3 lines, one row is inserted at row 9 and data covers rows 8 to 10.
                        // With 2 lines or fewer, the two template rows are enough and nothing
                        // moves.
                        int rowcount = st.Count - (_lineendrowindex - _linestartrowindex);
                        if (rowcount > 0)
                        {
                            InsertRows(ref cursheet, this._linestartrowindex + 1, rowcount);
                        }

                    }
                    {
                        templinerow = _linestartrowindex;
                        foreach (Budget_HYF h in st)
                        {
                            int temcell = 0;
                            // A category row puts its Remark in column 0, the HYMC label in column
                            // 1 and its Other total in column 6, and blanks the rest through
                            // column 15.
                            if(h.IsClassify)
                            {
                                FundSetCellValue(cursheet, templinerow, temcell, h.Remark);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.HYMC);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, GetStrFromDecimal(h.Other,true));
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                templinerow++;
                            }
                            else
                            {
                                // Detail rows leave the number column empty. No running number is
                                // kept in this method.
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.HYMC);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.HYBYXSM);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.HYZYNR);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.Days.ToString());
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.PersonNum.ToString());
                                temcell++;
                                // Budget lands in column 6, in line with a category row's Other
                                // total.
                                FundSetCellValue(cursheet, templinerow, temcell, GetStrFromDecimal( h.Budget,true));
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.ZSFZCBZ);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.ZSFJE);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.HSFZCBZ);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.HSFJE);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.JTF);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.CDZJ);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.ZLF);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.Other);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.Remark);
                                templinerow++;
                            }
                        }
                    }
                }
                cursheet.AutoSizeColumn(1, true);
            }
            catch (Exception e)
            {
                throw e;
            }
            return true;
        }
        /// <summary> 输出四级附表表格到指定Sheet中
        /// </summary>
        public bool GetLWFExcelReport(ref ISheet sheet, Budget_LWFs LBdtHelplinetoshow)
        {
            // Fills a sheet with Budget_LWF lines in collection order. The data block starts at
            // row 6 with two template rows, and the reviewer label goes in column 5.
            try
            {
                if (null == sheet)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (null == LBdtHelplinetoshow || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("项目人员费为空!");
                }
                ISheet cursheet = sheet;
                Budget_LWFs linetoshow = LBdtHelplinetoshow;
                _linestartrowindex = 6;
                _lineendrowindex = 8;
                int templinerow = _lineendrowindex;
                int checkpersoncol = 5;
                FundSetCellValue(cursheet, templinerow, 0, "预算编制人:" + _ProjectBudget.CompilePerson);
                FundSetCellValue(cursheet, templinerow, checkpersoncol, "预算审核人:" + _ProjectBudget.CheckPerson);
                SortedBindingList<Budget_LWF> st = new SortedBindingList<Budget_LWF>(linetoshow);
                if (null != st && st.Count > 0)
                {
                    {
                        // With 4 lines, 4 - (8 - 6) = 2 rows are inserted at row 7. Data covers
                        // rows 6 to 9 and the signature row moves from 8 to 10.
                        int rowcount = st.Count - (_lineendrowindex - _linestartrowindex);
                        if (rowcount > 0)
                        {
                            InsertRows(ref cursheet, this._linestartrowindex + 1, rowcount);
                        }

                    }
                    {
                        templinerow = _linestartrowindex;
                        foreach (Budget_LWF h in st)
                        {
                            int temcell = 0;
                            if (h.IsClassify)
                            {
                                // A category row shows its Remark in column 0 and its total, taken
                                // from Price, in column 6, which is the column where detail rows
                                // put Budget.
                                FundSetCellValue(cursheet, templinerow, temcell, h.Remark);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.Name);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, GetStrFromDecimal( h.Price,true));
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                
                                templinerow++;
                            }
                            else
                            {
                                // Detail rows leave column 0 empty and write the service fields
                                // from column 2 onward.
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.Name);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.FWNR);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.ZCYQ);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.Number);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.ZCBZ);
                                temcell++;
                                // Budget goes through GetStrFromDecimal, so it is text with two
                                // decimals, or empty when zero.
                                FundSetCellValue(cursheet, templinerow, temcell, GetStrFromDecimal( h.Budget,true));
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.Remark);
                                templinerow++;
                            }
                        }
                    }
                }
                cursheet.AutoSizeColumn(1, true);
            }
            catch (Exception e)
            {
                throw e;
            }
            return true;
        }

        public bool GetWTYWFExcelReport(ref ISheet sheet, Budget_WTYWFs LBdtHelplinetoshow)
        {
            // Fills a sheet with Budget_WTYWF lines in collection order. The data block starts at
            // row 7 with two template rows, and the reviewer label goes in column 6.
            try
            {
                if (null == sheet)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (null == LBdtHelplinetoshow || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("项目人员费为空!");
                }
                ISheet cursheet = sheet;
                Budget_WTYWFs linetoshow = LBdtHelplinetoshow;
                _linestartrowindex = 7;
                _lineendrowindex = 9;
                int templinerow = _lineendrowindex;
                int checkpersoncol = 6;
                FundSetCellValue(cursheet, templinerow, 0, "预算编制人:" + _ProjectBudget.CompilePerson);
                FundSetCellValue(cursheet, templinerow, checkpersoncol, "预算审核人:" + _ProjectBudget.CheckPerson);
                SortedBindingList<Budget_WTYWF> st = new SortedBindingList<Budget_WTYWF>(linetoshow);
                if (null != st && st.Count > 0)
                {
                    {
                        // With 5 lines, 3 rows are inserted at row 8. Data covers rows 7 to 11 and
                        // the signature row moves from 9 to 12.
                        int rowcount = st.Count - (_lineendrowindex - _linestartrowindex);
                        if (rowcount > 0)
                        {
                            InsertRows(ref cursheet, this._linestartrowindex + 1, rowcount);
                        }

                    }
                    {
                        templinerow = _linestartrowindex;
                        foreach (Budget_WTYWF h in st)
                        {
                            int temcell = 0;
                            if (h.IsClassify)
                            {
                                // A category row puts its Remark in column 0 and its Price total
                                // in column 7, in line with the detail rows' Budget column.
                                FundSetCellValue(cursheet, templinerow, temcell, h.Remark);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.Name);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, GetStrFromDecimal( h.Price,true));
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");

                                templinerow++;
                            }
                            else
                            {
                                // Detail rows write nine cells, from an empty number column
                                // through Remark in column 8.
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.Name);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.WTYWNR);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.WTYWCDDW);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.MeasurementUnits);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.Price);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.WXGZL);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, GetStrFromDecimal( h.Budget,true));
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.Remark);
                                templinerow++;
                            }
                        }
                    }
                }
                cursheet.AutoSizeColumn(1, true);
            }
            catch (Exception e)
            {
                throw e;
            }
            return true;
        }

        public bool GetSBGZFExcelReport(ref ISheet sheet, Budget_SBGZFs LBdtHelplinetoshow)
        {
            // Fills a sheet with Budget_SBGZF lines in collection order. The data block starts at
            // row 6 with two template rows, and the reviewer label goes in column 5.
            try
            {
                if (null == sheet)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (null == LBdtHelplinetoshow || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("项目人员费为空!");
                }
                ISheet cursheet = sheet;
                Budget_SBGZFs linetoshow = LBdtHelplinetoshow;
                _linestartrowindex = 6;
                _lineendrowindex = 8;
                int templinerow = _lineendrowindex;
                int checkpersoncol = 5;
                FundSetCellValue(cursheet, templinerow, 0, "预算编制人:" + _ProjectBudget.CompilePerson);
                FundSetCellValue(cursheet, templinerow, checkpersoncol, "预算审核人:" + _ProjectBudget.CheckPerson);
                SortedBindingList<Budget_SBGZF> st = new SortedBindingList<Budget_SBGZF>(linetoshow);
                if (null != st && st.Count > 0)
                {
                    {
                        // Every line takes one row. Any count above two pushes the signature row,
                        // which starts at row 8, down by the difference.
                        int rowcount = st.Count - (_lineendrowindex - _linestartrowindex);
                        if (rowcount > 0)
                        {
                            InsertRows(ref cursheet, this._linestartrowindex + 1, rowcount);
                        }

                    }
                    {
                        templinerow = _linestartrowindex;
                        foreach (Budget_SBGZF h in st)
                        {
                            int temcell = 0;
                            if (h.IsClassify)
                            {
                                // A category row puts its Remark in column 0 and its Price total
                                // in column 6, aligned with the detail rows' Budget column.
                                FundSetCellValue(cursheet, templinerow, temcell, h.Remark);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.Name);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, GetStrFromDecimal( h.Price,true));
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");

                                templinerow++;
                            }
                            else
                            {
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.Name);
                                temcell++;
                                // Detail rows put Price and Number right after the name, in
                                // columns 2 and 3, followed by SYSJ and NZJL.
                                FundSetCellValue(cursheet, templinerow, temcell, h.Price);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.Number);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.SYSJ);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.NZJL);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, GetStrFromDecimal( h.Budget,true));
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, h.Remark);
                                templinerow++;
                            }
                        }
                    }
                }
                cursheet.AutoSizeColumn(1, true);
            }
            catch (Exception e)
            {
                throw e;
            }
            return true;
        }

        public bool GetWXFExcelReport(ref ISheet sheet, Budget_WXFs LBdtHelplinetoshow)
        {
            // Fills a sheet with Budget_WXF lines sorted ascending by Sequence. The data block
            // starts at row 6 with two template rows, and the reviewer label goes in column 5.
            try
            {
                if (null == sheet)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (null == LBdtHelplinetoshow || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("项目人员费为空!");
                }
                ISheet cursheet = sheet;
                Budget_WXFs linetoshow = LBdtHelplinetoshow;
                _linestartrowindex = 6;
                _lineendrowindex = 8;
                int templinerow = _lineendrowindex;
                int checkpersoncol = 5;
                FundSetCellValue(cursheet, templinerow, 0, "预算编制人:" + _ProjectBudget.CompilePerson);
                FundSetCellValue(cursheet, templinerow, checkpersoncol, "预算审核人:" + _ProjectBudget.CheckPerson);
                SortedBindingList<Budget_WXF> st = new SortedBindingList<Budget_WXF>(linetoshow);
                st.ApplySort("Sequence", ListSortDirection.Ascending);
                if (null != st && st.Count > 0)
                {
                    {
                        // With 4 lines, 2 rows are inserted at row 7, data covers rows 6 to 9, and
                        // the signature moves from row 8 to row 10.
                        int rowcount = st.Count - (_lineendrowindex - _linestartrowindex);
                        if (rowcount > 0)
                        {
                            InsertRows(ref cursheet, this._linestartrowindex + 1, rowcount);
                        }

                    }
                    {
                        templinerow = _linestartrowindex;
                        // Only detail rows are numbered, from 1 in sorted order.
                        int xu = 1;
                        foreach (Budget_WXF w in st)
                        {
                            int temcell = 0;
                            if (w.IsClassify)
                            {
                                // A category row has no number. Its Price total goes in column 7,
                                // the column where detail rows put Budget.
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, w.Name);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, GetStrFromDecimal( w.Price,true));
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");

                                templinerow++;
                            }
                            else
                            {
                                // The running number is taken and then increased, so the first
                                // detail row shows "1".
                                FundSetCellValue(cursheet, templinerow, temcell, xu++.ToString());
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, w.Name);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, w.WXBYXSM);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, w.ZYJSYQ);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, w.WXGZJH);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, w.Price);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, w.Number);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, GetStrFromDecimal( w.Budget,true));
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, w.Remark);
                                templinerow++;
                            }
                        }
                    }
                }
                cursheet.AutoSizeColumn(1, true);
            }
            catch (Exception e)
            {
                throw e;
            }
            return true;
        }

        public bool GetQTFExcelReport(ref ISheet sheet, Budget_QTFs LBdtHelplinetoshow)
        {
            // Fills a sheet with Budget_QTF lines in collection order. The data block starts at
            // row 7 with two template rows, and the reviewer label goes in column 6.
            try
            {
                if (null == sheet)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (null == LBdtHelplinetoshow || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("项目人员费为空!");
                }
                ISheet cursheet = sheet;
                Budget_QTFs linetoshow = LBdtHelplinetoshow;
                _linestartrowindex = 7;
                _lineendrowindex = 9;
                int templinerow = _lineendrowindex;
                int checkpersoncol = 6;
                FundSetCellValue(cursheet, templinerow, 0, "预算编制人:" + _ProjectBudget.CompilePerson);
                FundSetCellValue(cursheet, templinerow, checkpersoncol, "预算审核人:" + _ProjectBudget.CheckPerson);
                SortedBindingList<Budget_QTF> st = new SortedBindingList<Budget_QTF>(linetoshow);
                if (null != st && st.Count > 0)
                {
                    {
                        // With 3 lines, one row is inserted at row 8 and the signature row moves
                        // from 9 to 10.
                        int rowcount = st.Count - (_lineendrowindex - _linestartrowindex);
                        if (rowcount > 0)
                        {
                            InsertRows(ref cursheet, this._linestartrowindex + 1, rowcount);
                        }

                    }
                    {
                        templinerow = _linestartrowindex;
                        foreach (Budget_QTF w in st)
                        {
                            int temcell = 0;
                            if (w.IsClassify)
                            {
                                // A category row shows its Remark in column 0 and its name in
                                // column 1.
                                FundSetCellValue(cursheet, templinerow, temcell, w.Remark);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, w.Name);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                // For a category whose Classify equals CostDirectoryHelp.ZDFcode,
                                // column 3 also shows ZYNRJCSYJ, the field that detail rows write
                                // in that column. Other categories leave it blank.
                                if (w.Classify.Equals(CostDirectoryHelp.ZDFcode))
                                {
                                    FundSetCellValue(cursheet, templinerow, temcell, w.ZYNRJCSYJ);
                                }
                                else
                                {
                                    FundSetCellValue(cursheet, templinerow, temcell, "");
                                }
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                // The category total, taken from Price, goes to column 7, in line
                                // with the detail rows' Budget.
                                FundSetCellValue(cursheet, templinerow, temcell, GetStrFromDecimal( w.Price,true));
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                
                                templinerow++;
                            }
                            else
                            {
                                // Detail rows leave the number column empty and write nine cells
                                // through Remark in column 8.
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, w.Name);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, w.ZCBYXSM);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, w.ZYNRJCSYJ);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, w.MeasurementUnits);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, w.Price);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, w.GZL);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, GetStrFromDecimal( w.Budget,true));
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, w.Remark);
                                templinerow++;
                            }
                        }
                    }
                }
                cursheet.AutoSizeColumn(1, true);
            }
            catch (Exception e)
            {
                throw e;
            }
            return true;
        }

        public bool GetCGFExcelReport(ref ISheet sheet, Budget_CGFs LBdtHelplinetoshow)
        {
            // Fills a sheet with Budget_CGF lines sorted ascending by Sequence. The data block
            // starts at row 9 with two template rows, and the reviewer label goes in column 10.
            try
            {
                if (null == sheet)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (null == LBdtHelplinetoshow || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("项目人员费为空!");
                }
                ISheet cursheet = sheet;
                Budget_CGFs linetoshow = LBdtHelplinetoshow;
                _linestartrowindex = 9;
                _lineendrowindex = 11; 
                // The signature row starts at row 11. With 5 lines, 3 rows are inserted at row 10
                // and the signature ends on row 14.
                int templinerow = _lineendrowindex;
                int checkpersoncol = 10;
                FundSetCellValue(cursheet, templinerow, 0, "预算编制人:" + _ProjectBudget.CompilePerson);
                FundSetCellValue(cursheet, templinerow, checkpersoncol, "预算审核人:" + _ProjectBudget.CheckPerson);
                SortedBindingList<Budget_CGF> st = new SortedBindingList<Budget_CGF>(linetoshow);
                st.ApplySort("Sequence", ListSortDirection.Ascending);
                if (null != st && st.Count > 0)
                {
                    {
                        int rowcount = st.Count - (_lineendrowindex - _linestartrowindex);
                        if (rowcount > 0)
                        {
                            InsertRows(ref cursheet, this._linestartrowindex + 1, rowcount);
                        }

                    }
                    {
                        templinerow = _linestartrowindex;
                        // Detail rows are numbered from 1 in sorted order. Category rows don't use
                        // a number.
                        int xu = 1;
                                
                        foreach (Budget_CGF c in st)
                        {
                            int temcell = 0;

                            if (c.IsClassify)
                            {
                                // A category row shows the CCLC label in column 1 and its Other
                                // total in column 6, and blanks every other column through 15.
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, c.CCLC);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, GetStrFromDecimal( c.Other,true));
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                templinerow++;
                            }
                            else
                            {
                                // Detail rows write 15 cells, ending with Remark in column 14.
                                // There is no separate Other column, unlike the Budget_CHLF
                                // layout.
                                FundSetCellValue(cursheet, templinerow, temcell, xu++.ToString());
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, c.CCLC);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, c.CCBYXSM);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, c.CCZYNR);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, c.Days.ToString());
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, c.PersonNum.ToString());
                                temcell++;
                                // Budget goes in column 6, aligned with a category row's Other
                                // total.
                                FundSetCellValue(cursheet, templinerow, temcell, GetStrFromDecimal( c.Budget,true));
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, c.CSJJTF.ToString());
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, c.ZSFZCBZ);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, c.ZSFJE);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, c.HSFZCBZ);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, c.HSFJE);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, c.GZFZCBZ);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, c.GZFJE);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, c.Remark);
                                templinerow++;
                            }
                        }
                    }
                }
                cursheet.AutoSizeColumn(1, true);
            }
            catch (Exception e)
            {
                throw e;
            }
            return true;
        }

        /// <summary>
        /// Fills a sheet with Budget_ZFCG lines. The data block starts at row 7 with two template
        /// rows, and the reviewer label goes in column 8. With ishavedetails false (the default),
        /// lines are sorted by Sequence and detail rows are numbered. With true, the given order is
        /// kept and category rows show their Remark instead of a number.
        /// </summary>
        public bool GetZFCGExcelReport(ref ISheet sheet, Budget_ZFCGs LBdtHelplinetoshow,bool ishavedetails=false)
        {
            try
            {
                if (null == sheet)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (null == LBdtHelplinetoshow || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("项目人员费为空!");
                }
                ISheet cursheet = sheet;
                Budget_ZFCGs linetoshow = LBdtHelplinetoshow;
                _linestartrowindex = 7;
                _lineendrowindex = 9;
                int templinerow = _lineendrowindex;
                int checkpersoncol = 8;
                FundSetCellValue(cursheet, templinerow, 0, "预算编制人:" + _ProjectBudget.CompilePerson);
                FundSetCellValue(cursheet, templinerow, checkpersoncol, "预算审核人:" + _ProjectBudget.CheckPerson);
                SortedBindingList<Budget_ZFCG> st = new SortedBindingList<Budget_ZFCG>(linetoshow);
                // The sort is skipped when ishavedetails is true, so category and detail rows stay
                // in the order the collection holds them.
                if (!ishavedetails)
                {
                    st.ApplySort("Sequence", ListSortDirection.Ascending);
                }
                if (null != st && st.Count > 0)
                {
                    {
                        // With 6 lines, 4 rows are inserted at row 8, data covers rows 7 to 12,
                        // and the signature moves from row 9 to row 13.
                        int rowcount = st.Count - (_lineendrowindex - _linestartrowindex);
                        if (rowcount > 0)
                        {
                            InsertRows(ref cursheet, this._linestartrowindex + 1, rowcount);
                        }

                    }
                    {
                        templinerow = _linestartrowindex;
                        int xu = 1;
                        string xuhao = "";
                        foreach (Budget_ZFCG z in st)
                        {
                            int temcell = 0;
                            // Cleared at the start of every line so a previous row's number or
                            // Remark can't leak into the next row.
                            xuhao = "";
                            if (z.IsClassify)
                            {
                                // The category Remark appears in the number column only in details
                                // mode. Otherwise the cell is blank.
                                xuhao =ishavedetails? z.Remark:"";
                                FundSetCellValue(cursheet, templinerow, temcell, xuhao);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, z.Name);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                // The category total, taken from Price, goes in column 7, the
                                // column where detail rows put Budget.
                                FundSetCellValue(cursheet, templinerow, temcell, GetStrFromDecimal( z.Price,true));
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, "");

                                templinerow++;
                            }
                            else
                            {
                                // In details mode detail rows get no number, and xu is not
                                // advanced. Otherwise they are numbered 1, 2, 3 in sorted order.
                                xuhao = ishavedetails ? "" : xu++.ToString();
                                FundSetCellValue(cursheet, templinerow, temcell, xuhao);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, z.Name);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, z.CD);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, z.SBXH);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, z.ZYJSXNZB);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, z.Price);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, z.Number);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, GetStrFromDecimal( z.Budget,true));
                                temcell++;
                                // CZBK is written as its ToString text. QTZJ, which follows, goes
                                // in as an object.
                                FundSetCellValue(cursheet, templinerow, temcell, z.CZBK.ToString());
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, z.QTZJ);
                                temcell++;
                                FundSetCellValue(cursheet, templinerow, temcell, z.Remark);
                                templinerow++;
                            }
                        }
                    }
                }
                cursheet.AutoSizeColumn(1, true);
            }
            catch (Exception e)
            {
                throw e;
            }
            return true;
        }
        #endregion

        #region sharemethod
        /// <summary> 共用方法为Excel填空 检查Excel对象是否已经初始化 及填空
        /// </summary>
        /// <param name="sheet">Excel中Sheet</param>
        /// <param name="row">填数据行</param>
        /// <param name="colum">填数据列</param>
        /// <param name="obj">填数据对象</param>
        protected void FundSetCellValue(ISheet sheet, int row, int colum, Object obj)
        {
            // Writes one value into a cell. The row and cell are created if the template doesn't
            // have them, and the cell type is chosen from obj's runtime type. A null sheet throws
            // before anything is touched.
            if (null == sheet)
            {
                throw new ArgumentException();
            }

            IRow hssfRow;
            // NPOI returns null for rows that were never used, so rows past the template's used
            // range are created on demand.
            hssfRow = sheet.GetRow(row);
            if (hssfRow == null)
            {
                hssfRow = sheet.CreateRow(row);
            }

            // The same applies to cells. A missing cell is created in the row just fetched or
            // created.
            ICell hssfcell = hssfRow.GetCell(colum);
            if (hssfcell == null)
            {
                hssfcell = sheet.GetRow(row).CreateCell(colum);
            }
            // Strings, including the empty string, always overwrite the cell. The fill methods
            // rely on this to blank columns.
            if (obj is string)
            {
                hssfcell.SetCellValue((obj as string));
            }
            else if (obj is decimal?)
            {
                // A boxed decimal matches decimal?. It is rounded to two places with Math.Round's
                // default rounding to even, so 12.345 becomes 12.34 and 12.355 becomes 12.36. It
                // is then turned into a double through its string form.
                double doubleData = 0.0;
                if (null != obj)
                {
                    decimal dt = new decimal(0);
                    dt = Math.Round((decimal)obj,2);
                    doubleData = double.Parse(dt.ToString());
                }
                    
                // A zero amount writes nothing, so whatever the cell already held stays. A new
                // cell stays blank, and a template value remains visible.
                if (doubleData != 0.0)
                {
                    hssfcell.SetCellValue(doubleData);
                }
            }
            else if (obj is DateTime?)
            {
                if (null != obj)
                {
                    // Dates are written as text in the current culture's long date pattern, not as
                    // Excel date cells.
                    hssfcell.SetCellValue(((DateTime)obj).ToString("D"));
                }
                else
                {
                    hssfcell.SetCellValue("");
                }
            }
            else
            {
                {
                    // Any other type, such as an int or an enum, is written as its ToString text.
                    // A null value also arrives here, because a null reference matches none of the
                    // is checks above, and it is written as an empty string.
                    hssfcell.SetCellValue((obj == null) ? "" : obj.ToString());
                }
            }
        }
        /// <summary>
        /// 输入decimal小数 返回string类型格式为000.00四舍五入小数点后两位
        /// 数额为0小数显示为
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        private string  GetStrFromDecimal(decimal number,bool zeroisnull=true)
        {
            // Amounts shown through this helper become text cells rather than numeric cells,
            // because the fill methods pass the returned string to FundSetCellValue.
            string str = "";
            // Zero returns an empty string by default, or "0" when zeroisnull is false. Every call
            // in this class passes true, so zero amounts show as empty cells.
            if(number==0.0M)
            {
                if (!zeroisnull)
                {
                    return "0";
                }
                return "";
            }
            else
	        {
                // Any non-zero amount is formatted with exactly two decimals, so 1500 gives
                // "1500.00" and 0.5 gives "0.50".
                str = number.ToString("F2");
	        }
            
            return str;
        }
        /// <summary> 在Sheet指定位置插入新行
        /// 在行index位置后插新行新行数量为count
        /// </summary>
        /// <param name="thissheet"></param>
        /// <param name="fromRowIndex"></param>
        /// <param name="rowCount"></param>
        protected static void InsertRows(ref ISheet thissheet, int fromRowIndex, int rowCount)
        {
            // Pushes every row from fromRowIndex through the last used row down by rowCount, then
            // fills the gap with new rows of empty cells. For example, fromRowIndex 7 and rowCount
            // 3 move old row 7 to row 10 and create new rows 7, 8 and 9.
            if (null == thissheet)
            {
                throw new ArgumentException();
            }
            // The cast means only HSSF (.xls) sheets are accepted. Any other ISheet implementation
            // fails with an InvalidCastException.
            HSSFSheet sheet = (HSSFSheet)thissheet;
            // get a reference to the row, from which we will copy the information

            HSSFRow sourceRow = (HSSFRow)sheet.GetRow(fromRowIndex);
            // move down existing rows in the worksheet to make room for the

            // rows we are about to copy
            sheet.ShiftRows(fromRowIndex, sheet.LastRowNum, rowCount, true, false, true);
            // Each new row gets as many cells as the row that sat at fromRowIndex before the
            // shift. The template must therefore have a row there. The new cells are created
            // empty, with no values copied from the source row.
            for (int intRowIndex = fromRowIndex; intRowIndex < (fromRowIndex) + rowCount; intRowIndex++)
            {
                // create a new row

                HSSFRow newRow = (HSSFRow)sheet.CreateRow(intRowIndex);
                // LastCellNum is one past the last cell index, so i covers every column the source
                // row had.
                for (int i = 0; i < sourceRow.LastCellNum; i++)
                {
                    newRow.CreateCell(i);
                }

            }

        }
        #endregion

        /// <summary>
        /// 获取某张表的句柄
        /// </summary>
        /// <param name="sheetname"></param>
        /// <returns></returns>
        private ISheet GetSheet(string sheetname)
        {
            // Returns the template sheet with exactly this tab name. A missing tab throws
            // NotImplementedException carrying the name, so a template mismatch shows up at lookup
            // rather than while writing.
            if (string.IsNullOrEmpty(sheetname))
            {
                throw new ArgumentException("表名为空!");
            }

            if (null == _hssfworkbook)
            {
                throw new ArgumentException();
            }
            // The lookup is by exact name, so spacing and full-width versus half-width brackets in
            // the name fields must match the template's tabs.
            ISheet _hssfworksheet = _hssfworkbook.GetSheet(sheetname);
            if (null == _hssfworksheet)
            {
                throw new NotImplementedException("未找到" + sheetname + "模板!");
            }
            return _hssfworksheet;
        }

        /// <summary>
        /// 文件提供输出
        /// </summary>
        /// <returns></returns>
        public bool GetReportFile()
        {
            // Writes the whole in-memory workbook, with every sheet filled so far, to the output
            // path. Call it after all fill methods, because changes made afterwards are saved only
            // if it runs again.
            try
            {
                // FileMode.Create replaces an existing file at that path and creates the file if
                // none exists. The directory itself must already exist.
                using (FileStream fs = new FileStream(_excelpathname, FileMode.Create))
                {

                    _hssfworkbook.Write(fs);
                }
                return true;
            }
            catch (Exception e)
            {
                // Any write failure, such as a locked or unreachable file, is rethrown as a
                // NotImplementedException whose message ends with the original message. The
                // original exception object is not attached.
                throw new NotImplementedException("未能输出报表" + e.Message);
            }
        }
    }
}
