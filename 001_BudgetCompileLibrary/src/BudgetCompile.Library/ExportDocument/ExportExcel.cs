/*
 * Fills .xls worksheets taken from prepared NPOI HSSF templates with budget data, one public
 * method per report layout, each writing one styled row per budget line. The constructor builds a
 * shared set of fonts and cell styles on the given workbook, and the writers reuse them through
 * FundSetCellValue. Each writer first sets the shared start and end row fields. Most writers then
 * write the signature row and call InsertRows when the lines outnumber the template's empty slots,
 * so the signature row is pushed below the data. The sheet passed to a writer must belong to the
 * constructor's workbook, because the styles were created on it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BudgetCompile.Library;
using BudgetCompile.Library.Help;
using BudgetCompile.Library.ExportDocument;
using Csla;
using System.Collections;
using System.ComponentModel;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace BudgetCompile.Library.ExportDocument
{
    /// <summary>
    /// excel的导出类（NPOI的实现）
    /// </summary>
    public class ExportExcel
    {
        #region 私有成员变量
        /// <summary>
        /// Workbook that owns every font and style this instance creates; GetCellstyle reads it, so
        /// it must be assigned before any style is built.
        /// </summary>
        private HSSFWorkbook _hssfworkbook;
        /// <summary>
        /// Regular font, created in the constructor; the bold font below is created lazily on the
        /// first bold style request and then shared by every bold style.
        /// </summary>
        private IFont _nfont;
        private IFont _boldfont;
        /// <summary>
        /// Alignment styles: left, right and center, each with thin black borders on all four
        /// sides, wrapped text and a solid white fill.
        /// </summary>
        private ICellStyle _leftcellstyle;
        private ICellStyle _rightcellstyle;
        private ICellStyle _centercellstyle;
        /// <summary>
        /// Bold counterparts of the three alignment styles, used for classification rows and the
        /// first and sixth summary rows.
        /// </summary>
        private ICellStyle _boldleftcellstyle;
        private ICellStyle _boldrightcellstyle;
        private ICellStyle _boldcentercellstyle;
        /// <summary>
        /// The lackr styles drop the right border and the lackl styles drop the left border; they
        /// are put on the last and first column of a row so the table's outer edge comes from the
        /// template.
        /// </summary>
        private ICellStyle _lackrcentercellstyle;
        private ICellStyle _lackrboldcentercellstyle;
        private ICellStyle _lacklcentercellstyle;
        private ICellStyle _lacklboldcentercellstyle;
        private ICellStyle _lacklleftcellstyle;
        private ICellStyle _lacklboldleftcellstyle;
        /// <summary>
        /// Left-aligned style with no left border and an indent of one, used for the sub-item name
        /// column in the work-method report.
        /// </summary>
        private ICellStyle _slacklleftcellstyle;

        /// <summary>
        /// Project budget that supplies the year, project name, start and end years and the two
        /// signature names; only the first constructor sets it, so the report writers that read it
        /// need that constructor.
        /// </summary>
        private ProjectBudget _ProjectBudget;
        /// <summary>
        /// Zero-based first data row and the template's signature row for the current report; each
        /// writer overwrites both before reading them, so the initial values are not read by any
        /// writer.
        /// </summary>
        private int _linestartrowindex = 11;
        private int _lineendrowindex = 13;
        #endregion

        #region 构造方法
        /// <summary>
        /// 导出模板类
        /// </summary>
        /// <param name="Project">子项目预算</param>
        /// <param name="hssfwb">导出工作簿</param>
        public ExportExcel(ProjectBudget Project,HSSFWorkbook hssfwb)
        {
            // Both arguments are required; a null project or workbook stops construction with
            // ArgumentException before any style is created.
            if (Project == null)
            {
                throw new ArgumentException("子项目数据为空！");
            }
            if (hssfwb == null)
            {
                throw new ArgumentException("未生成插件数据!");
            }
            // The workbook must be stored before the GetCellstyle calls below, because
            // GetCellstyle throws ArgumentException when the field is still null.
            _hssfworkbook = hssfwb;

            // The regular font is made eagerly here; GetCellstyle only creates the bold one on
            // demand.
            _nfont = GetFont(hssfwb, false);
            // Thirteen styles are added to the workbook for each instance, one per combination of
            // alignment, boldness and removed side border that the writers use.
            _leftcellstyle = GetCellstyle(true, false, false, false, false);
            _rightcellstyle = GetCellstyle(false, true, false, false, false);
            _centercellstyle = GetCellstyle(false, false, false, false, false);
            _boldleftcellstyle = GetCellstyle(true, false, true, false, false);
            _boldrightcellstyle = GetCellstyle(false, true,true, false, false);
            _boldcentercellstyle = GetCellstyle(false, false,true, false, false);
            _lackrcentercellstyle = GetCellstyle(false, false, false, false, true);
            _lackrboldcentercellstyle = GetCellstyle(false, false, true, false, true);
            _lacklcentercellstyle = GetCellstyle(false, false, false, true, false);
            _lacklboldcentercellstyle = GetCellstyle(false, false, true, true, false);
            _lacklleftcellstyle = GetCellstyle(true, false, false, true, false);
            _lacklboldleftcellstyle = GetCellstyle(true, false, true, true, false);
            // This is built as a separate style, not a reference to the left-no-left-border style,
            // so that setting the indent does not also indent the cells that use that style.
            _slacklleftcellstyle = GetCellstyle(true, false, false, true, false);
            _slacklleftcellstyle.Indention = 1;

            // The writers read the project only through this field when they fill the heading and
            // signature cells.
            _ProjectBudget = Project;
            _hssfworkbook = hssfwb;
        }
        /// <summary>
        /// Builds the same fonts and styles without a project budget; suited to
        /// GetProFYHZExcelReport, GetProGZSDHZExcelReport and GetCustomPersonsExcelReport, which do
        /// not read _ProjectBudget.
        /// </summary>
        public ExportExcel(HSSFWorkbook hssfwb)
        {
            if (hssfwb == null)
            {
                throw new ArgumentException("未生成插件数据!");
            }
            _hssfworkbook = hssfwb;

            // The style set is identical to the one built by the other constructor, so cells look
            // the same whichever constructor was used.
            _nfont = GetFont(hssfwb,false);
            _leftcellstyle = GetCellstyle(true, false, false, false, false);
            _rightcellstyle = GetCellstyle(false, true, false, false, false);
            _centercellstyle = GetCellstyle(false, false, false, false, false);
            _boldleftcellstyle = GetCellstyle(true, false, true, false, false);
            _boldrightcellstyle = GetCellstyle(false, true, true, false, false);
            _boldcentercellstyle = GetCellstyle(false, false, true, false, false);
            _lackrcentercellstyle = GetCellstyle(false, false, false, false, true);
            _lackrboldcentercellstyle = GetCellstyle(false, false, true, false, true);
            _lacklcentercellstyle = GetCellstyle(false, false, false, true, false);
            _lacklboldcentercellstyle = GetCellstyle(false, false, true, true, false);
            _lacklleftcellstyle = GetCellstyle(true, false, false, true, false);
            _lacklboldleftcellstyle = GetCellstyle(true, false, true, true, false);
            _slacklleftcellstyle = GetCellstyle(true, false, false, true, false);
            _slacklleftcellstyle.Indention = 1;

            _hssfworkbook = hssfwb;
        }

        #endregion

        #region 公用表格生成方法
        /// <summary>
        /// 经费概算汇总表
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <param name="CurCostDirectorys"></param>
        /// <returns></returns>
        public bool GetBudget_FYGJHZExcelReport(ref ISheet sheet,Budget_FYGJHZs LBdtHelplinetoshow, List<CostDirectory> CurCostDirectorys)
        {
            // Writes the summary sheet: the heading, the two signature names, then every line
            // sorted by Sequence. The first six lines only fill the three value columns beside
            // names already printed in the template, and later lines also write their own name.
            // Column 1 is then auto-sized, counting merged cells. Any failure is rethrown; the
            // method returns true only on success.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                // A null or empty collection is rejected before anything is written, so the
                // template is left untouched in that case.
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("子项目费用合集为空!");
                }
                ISheet thissheet = sheet;
                Budget_FYGJHZs lines = LBdtHelplinetoshow;

                //1.初始化费用概算信息
                GetHZExcelHead(thissheet, true);

                //2.写费用标题数据
                _linestartrowindex = 7;
                // Rows 7 to 13 are the template's seven data slots and row 14 holds the signature
                // names.
                _lineendrowindex = 14;
                // The signature cells are written before rows are inserted, so InsertRows shifts
                // them down with the rest of the sheet instead of leaving them in the way of data.
                int sumrow = _lineendrowindex;
                // Column 2 holds the reviewer's name; the compiler's name goes in column 0.
                int sumiswidth = 2; //总额合并
                
                // This overload sets only the value, so the signature cells keep whatever style
                // the template gives them.
                FundSetCellValue(thissheet, sumrow, 0, "预算编制人:" + _ProjectBudget.CompilePerson);
                FundSetCellValue(thissheet, sumrow, sumiswidth, "预算审核人:" + _ProjectBudget.CheckPerson);
                if (lines != null && lines.Count > 0)
                {
                    // Lines beyond the seven slots become inserted rows; for example 10 lines give
                    // 10 - (14 - 7) = 3 rows to add, while 7 or fewer give none.
                    int addrows = lines.Count - (_lineendrowindex - _linestartrowindex);
                    if (addrows > 0)
                    {
                        // Rows are inserted at row 13, the last slot. With 3 added rows, rows 13
                        // onward move down 3, the signature moves from 14 to 17 and the data fills
                        // rows 7 to 16.
                        InsertRows(ref thissheet, _linestartrowindex + 6, addrows);
                    }

                    // Writing restarts at the first slot and moves down one row per line.
                    sumrow = _linestartrowindex;
                    int allindex = 0;
                    // Position of a line among consecutive lines with the same code length; it is
                    // passed to the numbering helper together with the line and the cost
                    // directories.
                    int thiscodeindex = 0;
                    int lastcodelength = 0;
                    // The sorted view orders the lines by their Sequence property without changing
                    // the caller's collection.
                    SortedBindingList<Budget_FYGJHZ> listz = new SortedBindingList<Budget_FYGJHZ>(lines);
                    listz.ApplySort("Sequence", ListSortDirection.Ascending);
                    foreach (Budget_FYGJHZ l in listz)
                    {
                        int colnum = 0;
                        allindex++;
                        // The counter restarts whenever the code length differs from the previous
                        // line; code lengths 3, 5, 5, 3 give positions 1, 1, 2, 1.
                        if (lastcodelength != l.Code.Length)
                        {
                            thiscodeindex = 0;
                            lastcodelength = l.Code.Length;
                        }
                        thiscodeindex++;
                        string zdynum = "";
                        // The first six sorted lines match names printed in the template's first
                        // six slots, so column 0 is left as the template has it.
                        if (allindex < 7)
                        {
                            // Only the first and sixth of these rows use bold number styles.
                            bool isbold = ((allindex == 1 || allindex == 6) ? true : false);
                            colnum = 1;
                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.AllYearBudget), isbold ? _boldrightcellstyle : _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.ThisYearBudget), isbold ? _boldrightcellstyle : _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Remark, isbold ? _lackrboldcentercellstyle : _lackrcentercellstyle);
                            colnum++;
                        }
                        else
                        {
                            // From the seventh line on, lines with a three-character code are
                            // shown bold as group rows.
                            bool isbold = (l.Code.Length == 3);
                            // The helper's result is put in front of the name in column 0.
                            zdynum = LPrjBgtHelp.GetZDYNum(l, thiscodeindex, CurCostDirectorys);
                            FundSetCellValue(thissheet, sumrow, colnum, zdynum + l.Name, isbold ? _lacklboldleftcellstyle : _lacklleftcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.AllYearBudget), isbold ? _boldrightcellstyle : _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.ThisYearBudget), isbold ? _boldrightcellstyle : _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Remark, isbold ? _lackrboldcentercellstyle : _lackrcentercellstyle);
                            colnum++;
                        }
                        // Each line uses exactly one sheet row, whichever branch wrote it.
                        sumrow++;
                    }
                }

                //4.集合单元格大小(列宽)
                thissheet.AutoSizeColumn(1, true);
            }
            catch (Exception e)
            {

                throw e;
            }
            // Reached only when every step succeeded; any failure leaves the method through an
            // exception instead of returning false.
            return true;
        }
        /// <summary>
        /// 工作手段
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        public bool GetBudget_GZSDsExcelReport(ref ISheet sheet,Budget_GZSDs LBdtHelplinetoshow)
        {
            // Writes the work-method sheet in the collection's own order, with no sort.
            // Classification rows show a name and two standard totals, and item rows show nine
            // columns of quantities and amounts. The heading puts the year range in column 6, and
            // column 1 is auto-sized at the end.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("子项目预算信息为空!");
                }
                ISheet thissheet = sheet;
                Budget_GZSDs lines = LBdtHelplinetoshow;
                //1.获取工作手段的数据
                _linestartrowindex = 7;
                // Rows 7 and 8 are the two data slots and row 9 holds the signatures.
                _lineendrowindex = 9;
                GetHZExcelHead(thissheet, false);

                //2.写费用标题数据
                int sumrow = _lineendrowindex;
                // The reviewer's name goes in column 6 of the signature row.
                int sumiswidth = 6; //总额合并

                //3.输出
                FundSetCellValue(thissheet, sumrow, 0, "预算编制人:" + _ProjectBudget.CompilePerson);
                FundSetCellValue(thissheet, sumrow, sumiswidth, "预算审核人:" + _ProjectBudget.CheckPerson);

                if (lines != null && lines.Count > 0)
                {
                    // For example, 5 lines with 2 slots give 3 inserted rows.
                    int addrows = lines.Count - (_lineendrowindex - _linestartrowindex);
                    if (addrows > 0)
                    {
                        // Inserting at row 8 moves the signature from row 9 to row 12 for 3 added
                        // rows, and the data fills rows 7 to 11.
                        InsertRows(ref thissheet, _linestartrowindex + 1, addrows);
                    }

                    sumrow = _linestartrowindex;
                    int index = 0;
                    foreach (Budget_GZSD l in lines)
                    {
                        int colnum = 0;
                        // Classification rows get their name in column 0, blanks in columns 1 to 5
                        // and totals in columns 6 and 7, the same columns that hold the two budget
                        // amounts on item rows.
                        if (l.IsClassify)
                        {
                            // A three-character code marks a top-level group, which is shown bold;
                            // longer codes use the indented style.
                            bool thisbold = ((l.Code.Length) == 3);
                            if (thisbold)
                            {
                                // The group coded G99 has its name centered; every other top-level
                                // group is left-aligned.
                                FundSetCellValue(thissheet, sumrow, colnum, l.Name, (l.Code=="G99")?_lacklboldcentercellstyle:_lacklboldleftcellstyle);
                            }
                            else
                            {
                                FundSetCellValue(thissheet, sumrow, colnum, l.Name, _slacklleftcellstyle);
                            }
                            
                            colnum++;
                            // Empty strings are still written so that each cell receives the
                            // bordered style and the row shows a complete grid.
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.SysBudgetStandard), thisbold ? _boldrightcellstyle : _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.BudgetStandard), thisbold ? _boldrightcellstyle : _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Remark, thisbold ? _lackrboldcentercellstyle : _lackrcentercellstyle);
                            colnum++;
                            sumrow++;
                        }
                        else
                        {
                            // Item rows always use the regular, non-bold styles because thisbold
                            // is fixed to false.
                            index++;
                            bool thisbold = false;
                            //工作量
                            FundSetCellValue(thissheet, sumrow, colnum, l.ReportName, thisbold ? _lacklboldleftcellstyle : _slacklleftcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.ConditionDescription, thisbold ? _boldleftcellstyle : _leftcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.GZL_MeasurementUnits, thisbold ? _boldcentercellstyle : _centercellstyle);
                            colnum++;
                            // Quantity values are passed as objects, so FundSetCellValue decides
                            // the cell type: a decimal becomes a number cell (left blank when
                            // zero), a string stays text, and anything else is written through
                            // ToString.
                            FundSetCellValue(thissheet, sumrow, colnum, l.GZL_All, thisbold ? _boldrightcellstyle : _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.GZL_ThisYear, thisbold ? _boldrightcellstyle : _rightcellstyle);
                            colnum++;

                            //金额
                            FundSetCellValue(thissheet, sumrow, colnum, l.BudgetStandardOfArearDegree, thisbold ? _boldrightcellstyle : _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.Budget_All), thisbold ? _boldrightcellstyle : _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.Budget_ThisYear), thisbold ? _boldrightcellstyle : _rightcellstyle);
                            colnum++;

                            //备注
                            FundSetCellValue(thissheet, sumrow, colnum, l.Remark, thisbold ? _lackrboldcentercellstyle : _lackrcentercellstyle);
                            colnum++;
                            sumrow++;
                        }
                    }
                }

                //4.集合单元格大小(列宽)
                thissheet.AutoSizeColumn(1, true);
            }
            catch (Exception e)
            {

                throw e;
            }
            return true;
        }

        /// <summary>
        /// 仪器设备人员费
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        public bool GetRYFExcelReport(ref ISheet sheet, Budget_RYFs LBdtHelplinetoshow)
        {
            // Writes the personnel sheet sorted by the property named in ApplySort. Item rows are
            // numbered in column 0 and show twelve columns; classification rows show the name, the
            // work time and a total. Column 1 is auto-sized at the end.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("子项目人员费为空!");
                }
                ISheet thissheet = sheet;
                Budget_RYFs lines = LBdtHelplinetoshow;
                // This heading fills only the year and project name cells and sets no year range.
                GetFYMXExcelHead(thissheet, false);

                //2.写费用标题数据
                _linestartrowindex = 7;
                // Rows 7 and 8 are the data slots and row 9 holds the signatures, with the
                // reviewer in column 6.
                _lineendrowindex = 9;
                int sumrow = _lineendrowindex;
                int sumiswidth = 6; //总额合并
                FundSetCellValue(thissheet, sumrow, 0, "预算编制人:" + _ProjectBudget.CompilePerson);
                FundSetCellValue(thissheet, sumrow, sumiswidth, "预算审核人:" + _ProjectBudget.CheckPerson);

                if (lines != null && lines.Count > 0)
                {
                    // For example, 4 lines with 2 slots add 2 rows at row 8, and the signature
                    // moves from row 9 to row 11.
                    int addrows = lines.Count - (_lineendrowindex - _linestartrowindex);
                    if (addrows > 0)
                    {
                        InsertRows(ref thissheet, _linestartrowindex + 1, addrows);
                    }

                    sumrow = _linestartrowindex;
                    // The sequence number starts at 1 and only item rows use it.
                    int index = 1;
                    SortedBindingList<Budget_RYF> listz = new SortedBindingList<Budget_RYF>(lines);
                    // The sort is applied to a separate view, so the order of the source
                    // collection does not change.
                    listz.ApplySort("Sequnce", ListSortDirection.Ascending);
                    foreach (Budget_RYF l in listz)
                    {
                        int colnum = 0;
                        // A classification row has an empty column 0, the bold name in column 1,
                        // work time in column 6, and its ZCBZ total in column 10, the column that
                        // holds Budget on item rows.
                        if (l.IsClassify)
                        {
                            FundSetCellValue(thissheet, sumrow, colnum, "", _lacklcentercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Name, _boldcentercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;

                            // Work time is shown with one decimal place; a value of 3 is written
                            // as "3.0".
                            FundSetCellValue(thissheet, sumrow, colnum, l.WorkTime.ToString("F1"), _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            // The total is two-decimal text and stays blank when it is zero.
                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.ZCBZ), _boldrightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _lackrboldcentercellstyle);
                            colnum++;
                        }
                        else
                        {
                            // Numbers run only over item rows; the row kinds classification, item,
                            // item, classification, item are numbered blank, 1, 2, blank, 3.
                            FundSetCellValue(thissheet, sumrow, colnum, (index++).ToString(), _lacklcentercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Name, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Age.ToString(), _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.WorkUnit, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Duty, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.WorkEffect, _centercellstyle);
                            colnum++;

                            FundSetCellValue(thissheet, sumrow, colnum, l.WorkTime.ToString("F1"), _centercellstyle);
                            colnum++;
                            // This value is written through ToString, so it becomes text rather
                            // than a number cell.
                            FundSetCellValue(thissheet, sumrow, colnum, l.RYFZCBZ.ToString(), _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.AllBudget), _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.ZCBZ, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.Budget), _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Remark, _lackrcentercellstyle);
                            colnum++;
                        }
                        sumrow++;
                    }

                }
                //4.集合单元格大小(列宽)
                thissheet.AutoSizeColumn(1, true);
            }
            catch (Exception e)
            {

                throw e;
            }
            return true;
        }

        /// <summary>
        /// 费用统一表格导出
        /// </summary>
        /// <typeparam name="T">费用类型</typeparam>
        /// <param name="sheet">报表页</param>
        /// <param name="LBdtHelplinetoshow">数据集合</param>
        /// <param name="ishavedetails">是否含明细</param>
        /// <returns>是否成功</returns>
        public bool GetFYsExcelReport< T>(ref ISheet sheet, SortedBindingList<T> LBdtHelplinetoshow, bool ishavedetails) where T : Csla.BusinessBase<T>,ICGSBGTBase,ICGSBGTBaseForExcel
        {
            // Writes any cost type that meets the generic constraints into a seven-column layout:
            // number, name, unit, price, quantity, budget and remark. The caller's sorted list
            // sets the row order. ishavedetails decides whether column 0 carries a classification
            // remark or a running number.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("子项目人员费为空!");
                }
                ISheet thissheet = sheet;
                // The heading fills the year and project name only.
                GetFYMXExcelHead(thissheet, false);

                //2.写费用标题数据
                _linestartrowindex = 6;
                // Rows 6 and 7 are the data slots, row 8 holds the signatures, and the reviewer
                // goes in column 5.
                _lineendrowindex = 8;
                int sumrow = _lineendrowindex;
                int sumiswidth = 5; //总额合并
                FundSetCellValue(thissheet, sumrow, 0, "预算编制人:" + _ProjectBudget.CompilePerson);
                FundSetCellValue(thissheet, sumrow, sumiswidth, "预算审核人:" + _ProjectBudget.CheckPerson);

                // No sort is applied here; the order the caller's list presents is the order of
                // the rows.
                SortedBindingList<T> lines = LBdtHelplinetoshow;
                if (lines != null && lines.Count > 0)
                {
                    int addrows = lines.Count - (_lineendrowindex - _linestartrowindex);
                    if (addrows > 0)
                    {
                        InsertRows(ref thissheet, _linestartrowindex + 1, addrows);
                    }

                    sumrow = _linestartrowindex;
                    // The running number counts item rows only, and only when ishavedetails is
                    // false.
                    int allindex = 1;
                    foreach (T l in lines)
                    {
                        int colnum = 0;
                        string allindexstr = "";
                        if (l.IsClassify)
                        {
                            // With details, a classification row shows its Remark in column 0 and
                            // a left-aligned name; without details, column 0 is blank and the name
                            // is centered.
                            allindexstr = (ishavedetails ? l.Remark : "");
                            FundSetCellValue(thissheet, sumrow, colnum, allindexstr, _lacklboldcentercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Name, (ishavedetails ? _boldleftcellstyle : _boldcentercellstyle));
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _boldcentercellstyle);
                            colnum++;
                            // Classification rows put the Price total in column 5, the budget
                            // column of item rows, and leave the unit, price and quantity columns
                            // blank.
                            FundSetCellValue(thissheet, sumrow, colnum, "", _boldrightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _boldrightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.Price), _boldrightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _lackrboldcentercellstyle);
                            colnum++;
                        }
                        else
                        {
                            // With details, item rows get no number; without details they are
                            // numbered 1, 2, 3 across the item rows only.
                            allindexstr = ishavedetails ? "" : (allindex++).ToString();
                            FundSetCellValue(thissheet, sumrow, colnum, allindexstr, _lacklcentercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Name, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.MeasurementUnits.ToString(), _centercellstyle);
                            colnum++;

                            // Price and Number go in as raw values; a decimal becomes a number
                            // cell that stays blank at zero, while the budget in column 5 is
                            // two-decimal text.
                            FundSetCellValue(thissheet, sumrow, colnum, l.Price, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Number, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.Budget), _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Remark, _lackrcentercellstyle);
                            colnum++;
                        }
                        sumrow++;
                    }
                }
                //4.集合单元格大小(列宽)
                thissheet.AutoSizeColumn(1, true);
            }
            catch (Exception e)
            {

                throw e;
            }
            return true;
        }


        /// <summary>
        /// 材料费
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        public bool GetCHLFExcelReport(ref ISheet sheet, Budget_CHLFs LBdtHelplinetoshow)
        {
            // Writes the sixteen-column material sheet sorted by Sequence, numbering item rows and
            // showing one total per classification row. Column 1 is auto-sized at the end.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("子项目人员费为空!");
                }
                ISheet thissheet = sheet;
                Budget_CHLFs lines = LBdtHelplinetoshow;
                GetFYMXExcelHead(thissheet, false);

                //2.写费用标题数据
                _linestartrowindex = 8;
                // Rows 8 and 9 are the data slots, row 10 holds the signatures, and the reviewer
                // goes in column 10.
                _lineendrowindex = 10;
                int sumrow = _lineendrowindex;
                int sumiswidth = 10; //总额合并

                FundSetCellValue(thissheet, sumrow, 0, "预算编制人:" + _ProjectBudget.CompilePerson);
                FundSetCellValue(thissheet, sumrow, sumiswidth, "预算审核人:" + _ProjectBudget.CheckPerson);

                //按顺序输出
                SortedBindingList<Budget_CHLF> listz = new SortedBindingList<Budget_CHLF>(lines);
                // Sorting happens before the row count is taken, although sorting does not change
                // the count.
                listz.ApplySort("Sequence", ListSortDirection.Ascending);
                if (listz != null && listz.Count > 0)
                {
                    // For example, 3 lines give one inserted row at row 9, the signature moves to
                    // row 11, and the data fills rows 8 to 10.
                    int addrows = listz.Count - (_lineendrowindex - _linestartrowindex);
                    if (addrows > 0)
                    {
                        InsertRows(ref thissheet, _linestartrowindex + 1, addrows);
                    }
                    sumrow = _linestartrowindex;
                    // Only item rows take a number; classification rows leave column 0 empty.
                    int allindex = 1;
                    foreach (Budget_CHLF l in listz)
                    {
                        int colnum = 0;
                        if (l.IsClassify)
                        {
                            FundSetCellValue(thissheet, sumrow, colnum, "", _lacklcentercellstyle);
                            colnum++;
                            // The classification row shows its CCLC text bold and its Other total
                            // in column 6, the column that holds Budget on item rows.
                            FundSetCellValue(thissheet, sumrow, colnum, l.CCLC, _boldcentercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.Other), _boldrightcellstyle);
                            colnum++;


                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _lackrboldcentercellstyle);
                            colnum++;
                        }
                        else
                        {
                            // Item rows fill columns 0 to 15 in order: number, four text columns,
                            // days, people, budget, then eight amount columns, other and remark.
                            FundSetCellValue(thissheet, sumrow, colnum, (allindex++).ToString(), _lacklcentercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.CCLC, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.CCBYXSM, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.CCZYNR, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Days.ToString(), _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.PersonNum.ToString(), _centercellstyle);
                            colnum++;

                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.Budget), _rightcellstyle);
                            colnum++;
                            // This value is converted to text with ToString, while the amount
                            // properties after it are passed raw and typed by FundSetCellValue.
                            FundSetCellValue(thissheet, sumrow, colnum, l.CSJJTF.ToString(), _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.ZSFZCBZ, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.ZSFJE, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.HSFZCBZ, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.HSFJE, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.GZFZCBZ, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.GZFJE, _rightcellstyle);
                            colnum++;

                            FundSetCellValue(thissheet, sumrow, colnum, l.Other, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Remark, _lackrcentercellstyle);
                            colnum++;
                        }
                        sumrow++;
                    }
                }
                //4.集合单元格大小(列宽)
                thissheet.AutoSizeColumn(1, true);
            }
            catch (Exception e)
            {

                throw e;
            }
            return true;
        }


        /// <summary>
        /// 会议费
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        public bool GetHYFExcelReport(ref ISheet sheet, Budget_HYFs LBdtHelplinetoshow)
        {
            // Writes the meeting sheet in the collection's order, with no sort. Classification
            // rows show a remark, a left-aligned bold name and an Other total. Item rows show
            // meeting details and amounts, with column 0 left blank.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("子项目人员费为空!");
                }
                ISheet thissheet = sheet;
                Budget_HYFs lines = LBdtHelplinetoshow;
                GetFYMXExcelHead(thissheet, false);

                //2.写费用标题数据
                _linestartrowindex = 8;
                // Rows 8 and 9 are the data slots, row 10 holds the signatures, and the reviewer
                // goes in column 10.
                _lineendrowindex = 10;
                int sumrow = _lineendrowindex;
                int sumiswidth = 10; //总额合并

                FundSetCellValue(thissheet, sumrow, 0, "预算编制人:" + _ProjectBudget.CompilePerson);
                FundSetCellValue(thissheet, sumrow, sumiswidth, "预算审核人:" + _ProjectBudget.CheckPerson);

                // The view is built without ApplySort, so rows follow the collection's own order.
                SortedBindingList<Budget_HYF> listz = new SortedBindingList<Budget_HYF>(lines);
                if (listz != null && listz.Count > 0)
                {
                    int addrows = listz.Count - (_lineendrowindex - _linestartrowindex);
                    if (addrows > 0)
                    {
                        InsertRows(ref thissheet, _linestartrowindex + 1, addrows);
                    }
                    sumrow = _linestartrowindex;

                    foreach (Budget_HYF l in listz)
                    {
                        int colnum = 0;
                        // Column 0 of a classification row holds its Remark, and the Other total
                        // goes in column 6, where item rows show Budget.
                        if (l.IsClassify)
                        {
                            FundSetCellValue(thissheet, sumrow, colnum, l.Remark, _lacklcentercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.HYMC, _boldleftcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.Other), _boldrightcellstyle);
                            colnum++;


                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _lackrboldcentercellstyle);
                            colnum++;
                        }
                        else
                        {
                            // Item rows have no sequence number; column 0 is written empty only to
                            // apply the style without a left border.
                            FundSetCellValue(thissheet, sumrow, colnum, "", _lacklcentercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.HYMC, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.HYBYXSM, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.HYZYNR, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Days.ToString(), _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.PersonNum.ToString(), _centercellstyle);
                            colnum++;

                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.Budget), _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.ZSFZCBZ, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.ZSFJE, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.HSFZCBZ, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.HSFJE, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.JTF, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.CDZJ, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.ZLF, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Other, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Remark, _lackrcentercellstyle);
                            colnum++;
                        }
                        sumrow++;
                    }
                }
                //4.集合单元格大小(列宽)
                thissheet.AutoSizeColumn(1, true);
            }
            catch (Exception e)
            {

                throw e;
            }
            return true;
        }

        /// <summary>
        /// 测试化验费
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        public bool GetLWFExcelReport(ref ISheet sheet,Budget_LWFs LBdtHelplinetoshow)
        {
            // Writes the eight-column testing sheet in the collection's order. Classification rows
            // show a remark, a name and a Price total, and item rows show name, service fields,
            // quantity, standard, budget and remark.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("子项目人员费为空!");
                }
                ISheet thissheet = sheet;
                Budget_LWFs lines = LBdtHelplinetoshow;
                GetFYMXExcelHead(thissheet, false);

                //2.写费用标题数据
                _linestartrowindex = 6;
                // Rows 6 and 7 are the data slots, row 8 holds the signatures, and the reviewer
                // goes in column 5.
                _lineendrowindex = 8;
                int sumrow = _lineendrowindex;
                int sumiswidth =5; //总额合并

                FundSetCellValue(thissheet, sumrow, 0, "预算编制人:" + _ProjectBudget.CompilePerson);
                FundSetCellValue(thissheet, sumrow, sumiswidth, "预算审核人:" + _ProjectBudget.CheckPerson);

                // No sort is applied, so the rows keep the collection's order.
                SortedBindingList<Budget_LWF> listz = new SortedBindingList<Budget_LWF>(lines);
                if (listz != null && listz.Count > 0)
                {
                    int addrows = listz.Count - (_lineendrowindex - _linestartrowindex);
                    if (addrows > 0)
                    {
                        InsertRows(ref thissheet, _linestartrowindex + 1, addrows);
                    }
                    sumrow = _linestartrowindex;
                    foreach (Budget_LWF l in listz)
                    {
                        int colnum = 0;
                        // The classification Price total goes in column 6, the same column as an
                        // item row's budget.
                        if (l.IsClassify)
                        {
                            FundSetCellValue(thissheet, sumrow, colnum, l.Remark, _lacklcentercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Name, _boldleftcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet,sumrow, colnum, "",_centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.Price), _boldrightcellstyle);
                            colnum++;


                            FundSetCellValue(thissheet, sumrow, colnum, "", _lackrboldcentercellstyle);
                            colnum++;
                        }
                        else
                        {
                            FundSetCellValue(thissheet, sumrow, colnum, "", _lacklcentercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Name, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.FWNR, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.ZCYQ, _centercellstyle);
                            colnum++;
                            // Number and ZCBZ are passed raw, so their cell type follows their
                            // runtime type in FundSetCellValue.
                            FundSetCellValue(thissheet, sumrow, colnum, l.Number, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.ZCBZ, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.Budget), _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Remark, _lackrcentercellstyle);
                            colnum++;
                        }
                        sumrow++;
                    }
                }
                //4.集合单元格大小(列宽)
                thissheet.AutoSizeColumn(1, true);
            }
            catch (Exception e)
            {

                throw e;
            }
            return true;
        }

        /// <summary>
        /// 外协费
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        public bool GetWTYWFExcelReport(ref ISheet sheet,Budget_WTYWFs LBdtHelplinetoshow)
        {
            // Writes the nine-column outsourcing sheet in the collection's order, following the
            // same classification and item pattern. The Price total of a classification row lines
            // up with the budget column 7 of item rows.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("子项目人员费为空!");
                }
                ISheet thissheet = sheet;
                Budget_WTYWFs lines = LBdtHelplinetoshow;
                GetFYMXExcelHead(thissheet, false);

                //2.写费用标题数据
                _linestartrowindex = 7;
                // Rows 7 and 8 are the data slots, row 9 holds the signatures, and the reviewer
                // goes in column 6.
                _lineendrowindex = 9;
                int sumrow = _lineendrowindex;
                int sumiswidth = 6; //总额合并

                FundSetCellValue(thissheet, sumrow, 0, "预算编制人:" + _ProjectBudget.CompilePerson);
                FundSetCellValue(thissheet, sumrow, sumiswidth, "预算审核人:" + _ProjectBudget.CheckPerson);

                // No sort is applied here.
                SortedBindingList<Budget_WTYWF> listz = new SortedBindingList<Budget_WTYWF>(lines);
                if (listz != null && listz.Count > 0)
                {
                    int addrows = listz.Count - (_lineendrowindex - _linestartrowindex);
                    if (addrows > 0)
                    {
                        InsertRows(ref thissheet, _linestartrowindex + 1, addrows);
                    }
                    sumrow = _linestartrowindex;
                    foreach (Budget_WTYWF l in listz)
                    {
                        int colnum = 0;
                        // Columns 2 to 6 stay blank on classification rows so that the Price total
                        // falls in column 7.
                        if (l.IsClassify)
                        {
                            FundSetCellValue(thissheet, sumrow, colnum, l.Remark, _lacklcentercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Name, _boldleftcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet,sumrow, colnum, "",_centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.Price), _boldrightcellstyle);
                            colnum++;


                            FundSetCellValue(thissheet, sumrow, colnum, "", _lackrboldcentercellstyle);
                            colnum++;
                        }
                        else
                        {
                            FundSetCellValue(thissheet, sumrow, colnum, "", _lacklcentercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Name, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.WTYWNR, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.WTYWCDDW, _centercellstyle);
                            colnum++;
                            // Unit, price and workload are passed raw; the budget is formatted
                            // text that stays blank when zero.
                            FundSetCellValue(thissheet, sumrow, colnum, l.MeasurementUnits, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Price, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.WXGZL, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.Budget), _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Remark, _lackrcentercellstyle);
                            colnum++;
                        }
                        sumrow++;
                    }
                }
                //4.集合单元格大小(列宽)
                thissheet.AutoSizeColumn(1, true);
            }
            catch (Exception e)
            {

                throw e;
            }
            return true;
        }

        /// <summary>
        /// 设备加工费
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        public bool GetSBGZFExcelReport(ref ISheet sheet,Budget_SBGZFs LBdtHelplinetoshow)
        {
            // Writes the eight-column equipment sheet in the collection's order. Classification
            // rows carry a Price total in column 6, and item rows list price, quantity, two usage
            // fields, budget and remark.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("子项目人员费为空!");
                }
                ISheet thissheet = sheet;
                Budget_SBGZFs lines = LBdtHelplinetoshow;
                GetFYMXExcelHead(thissheet, false);

                //2.写费用标题数据
                _linestartrowindex = 6;
                // Rows 6 and 7 are the data slots, row 8 holds the signatures, and the reviewer
                // goes in column 5.
                _lineendrowindex = 8;
                int sumrow = _lineendrowindex;
                int sumiswidth = 5; //总额合并

                FundSetCellValue(thissheet, sumrow, 0, "预算编制人:" + _ProjectBudget.CompilePerson);
                FundSetCellValue(thissheet, sumrow, sumiswidth, "预算审核人:" + _ProjectBudget.CheckPerson);

                // No sort is applied here.
                SortedBindingList<Budget_SBGZF> listz = new SortedBindingList<Budget_SBGZF>(lines);
                if (listz != null && listz.Count > 0)
                {
                    int addrows = listz.Count - (_lineendrowindex - _linestartrowindex);
                    if (addrows > 0)
                    {
                        InsertRows(ref thissheet, _linestartrowindex + 1, addrows);
                    }
                    sumrow = _linestartrowindex;
                    foreach (Budget_SBGZF l in listz)
                    {
                        int colnum = 0;
                        if (l.IsClassify)
                        {
                            FundSetCellValue(thissheet, sumrow, colnum, l.Remark, _lacklcentercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Name, _boldleftcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.Price), _boldrightcellstyle);
                            colnum++;


                            FundSetCellValue(thissheet, sumrow, colnum, "", _lackrboldcentercellstyle);
                            colnum++;
                        }
                        else
                        {
                            FundSetCellValue(thissheet, sumrow, colnum, "", _lacklcentercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Name, _centercellstyle);
                            colnum++;
                            // On item rows Price sits in column 2, while on classification rows
                            // the Price total sits in column 6.
                            FundSetCellValue(thissheet, sumrow, colnum, l.Price, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Number, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.SYSJ, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.NZJL, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.Budget), _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Remark, _lackrcentercellstyle);
                            colnum++;
                        }
                        sumrow++;
                    }
                }
                //4.集合单元格大小(列宽)
                thissheet.AutoSizeColumn(1, true);
            }
            catch (Exception e)
            {

                throw e;
            }
            return true;
        }

        /// <summary>
        /// 维修费
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        public bool GetWXFExcelReport(ref ISheet sheet,Budget_WXFs LBdtHelplinetoshow)
        {
            // Writes the nine-column repair sheet sorted by Sequence, numbering item rows.
            // Classification rows show a centered bold name and a Price total in column 7, the
            // budget column.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("子项目人员费为空!");
                }
                ISheet thissheet = sheet;
                Budget_WXFs lines = LBdtHelplinetoshow;
                GetFYMXExcelHead(thissheet, false);

                //2.写费用标题数据
                _linestartrowindex = 6;
                // Rows 6 and 7 are the data slots, row 8 holds the signatures, and the reviewer
                // goes in column 5.
                _lineendrowindex = 8;
                int sumrow = _lineendrowindex;
                int sumiswidth = 5; //总额合并

                FundSetCellValue(thissheet, sumrow, 0, "预算编制人:" + _ProjectBudget.CompilePerson);
                FundSetCellValue(thissheet, sumrow, sumiswidth, "预算审核人:" + _ProjectBudget.CheckPerson);

                SortedBindingList<Budget_WXF> listz = new SortedBindingList<Budget_WXF>(lines);
                // This is one of the writers that orders by Sequence before writing.
                listz.ApplySort("Sequence", ListSortDirection.Ascending);
                if (listz != null && listz.Count > 0)
                {
                    int addrows = listz.Count - (_lineendrowindex - _linestartrowindex);
                    if (addrows > 0)
                    {
                        InsertRows(ref thissheet, _linestartrowindex + 1, addrows);
                    }
                    sumrow = _linestartrowindex;
                    // Numbering covers item rows only and starts at 1.
                    int allindex = 1;
                    foreach (Budget_WXF l in listz)
                    {
                        int colnum = 0;
                        if (l.IsClassify)
                        {
                            FundSetCellValue(thissheet, sumrow, colnum, "", _lacklcentercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Name, _boldcentercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.Price), _boldrightcellstyle);
                            colnum++;


                            FundSetCellValue(thissheet, sumrow, colnum, "", _lackrboldcentercellstyle);
                            colnum++;
                        }
                        else
                        {
                            // The value before the increment is printed, so the first item row
                            // shows "1".
                            FundSetCellValue(thissheet, sumrow, colnum, allindex++.ToString(), _lacklcentercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Name, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.WXBYXSM, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.ZYJSYQ, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.WXGZJH, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Price, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Number, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.Budget), _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Remark, _lackrcentercellstyle);
                            colnum++;
                        }
                        sumrow++;
                    }
                }
                //4.集合单元格大小(列宽)
                thissheet.AutoSizeColumn(1, true);
            }
            catch (Exception e)
            {

                throw e;
            }
            return true;
        }
        /// <summary>
        /// 其他费
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        public bool GetQTFExcelReport(ref ISheet sheet,Budget_QTFs LBdtHelplinetoshow)
        {
            // Writes the nine-column miscellaneous sheet in the collection's order. A
            // classification row shows one text field only when its classification equals
            // CostDirectoryHelp.ZDFcode, and item rows list their details and amounts.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("子项目人员费为空!");
                }
                ISheet thissheet = sheet;
                Budget_QTFs lines = LBdtHelplinetoshow;
                GetFYMXExcelHead(thissheet, false);

                //2.写费用标题数据
                _linestartrowindex = 7;
                // Rows 7 and 8 are the data slots and row 9 holds the signatures.
                _lineendrowindex = 9;
                int sumrow = _lineendrowindex;
                // The reviewer's name goes in column 6.
                int sumiswidth = 6;

                FundSetCellValue(thissheet, sumrow, 0, "预算编制人:" + _ProjectBudget.CompilePerson);
                FundSetCellValue(thissheet, sumrow, sumiswidth, "预算审核人:" + _ProjectBudget.CheckPerson);

                // No sort is applied here.
                SortedBindingList<Budget_QTF> listz = new SortedBindingList<Budget_QTF>(lines);
                if (listz != null && listz.Count > 0)
                {
                    int addrows = listz.Count - (_lineendrowindex - _linestartrowindex);
                    if (addrows > 0)
                    {
                        InsertRows(ref thissheet, _linestartrowindex + 1, addrows);
                    }
                    sumrow = _linestartrowindex;
                    foreach (Budget_QTF l in listz)
                    {
                        int colnum = 0;
                        if (l.IsClassify)
                        {
                            FundSetCellValue(thissheet, sumrow, colnum, l.Remark, _lacklcentercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Name, _boldleftcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            // For that one classification, column 3 shows ZYNRJCSYJ, the same
                            // column where item rows show it; other classification rows leave it
                            // blank.
                            if (l.Classify.Equals(CostDirectoryHelp.ZDFcode))
                            {
                                FundSetCellValue(thissheet, sumrow, colnum, l.ZYNRJCSYJ, _centercellstyle);
                            }
                            else
                            {
                                FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            }
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.Price), _boldrightcellstyle);
                            colnum++;


                            FundSetCellValue(thissheet, sumrow, colnum, "", _lackrboldcentercellstyle);
                            colnum++;
                        }
                        else
                        {
                            // Column 0 of item rows is empty and only carries the style without a
                            // left border.
                            FundSetCellValue(thissheet, sumrow, colnum, "", _lacklcentercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Name, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.ZCBYXSM, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.ZYNRJCSYJ, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.MeasurementUnits, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Price, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.GZL, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.Budget), _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Remark, _lackrcentercellstyle);
                            colnum++;
                        }
                        sumrow++;
                    }
                }
                //4.集合单元格大小(列宽)
                thissheet.AutoSizeColumn(1, true);
            }
            catch (Exception e)
            {

                throw e;
            }
            return true;
        }

        /// <summary>
        /// 差旅费
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        public bool GetCGFExcelReport(ref ISheet sheet, Budget_CGFs LBdtHelplinetoshow)
        {
            // Writes the fifteen-column travel sheet sorted by Sequence, numbering item rows.
            // Classification rows carry their CCLC text and an Other total in column 6, where item
            // rows show Budget.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("子项目人员费为空!");
                }
                ISheet thissheet = sheet;
                Budget_CGFs lines = LBdtHelplinetoshow;
                GetFYMXExcelHead(thissheet, false);

                //2.写费用标题数据
                _linestartrowindex = 9;
                // Rows 9 and 10 are the data slots and row 11 holds the signatures.
                _lineendrowindex =11;
                int sumrow = _lineendrowindex;
                // The reviewer's name goes in column 10.
                int sumiswidth =10; //总额合并

                FundSetCellValue(thissheet, sumrow, 0, "预算编制人:" + _ProjectBudget.CompilePerson);
                FundSetCellValue(thissheet, sumrow, sumiswidth, "预算审核人:" + _ProjectBudget.CheckPerson);

                //按顺序输出
                SortedBindingList<Budget_CGF> listz = new SortedBindingList<Budget_CGF>(lines);
                // Rows are ordered by Sequence before the slot count is checked.
                listz.ApplySort("Sequence", ListSortDirection.Ascending);
                if (listz != null && listz.Count > 0)
                {
                    int addrows = listz.Count - (_lineendrowindex - _linestartrowindex);
                    if (addrows > 0)
                    {
                        // For example, 6 lines add 4 rows at row 10, the signature moves from row
                        // 11 to row 15, and the data fills rows 9 to 14.
                        InsertRows(ref thissheet, _linestartrowindex + 1, addrows);
                    }
                    sumrow = _linestartrowindex;
                    int allindex = 1;
                    foreach (Budget_CGF l in listz)
                    {
                        int colnum = 0;
                        // Columns 7 to 13 are written blank so that the bold remark-column style
                        // lands on column 14, the last column.
                        if (l.IsClassify)
                        {
                            FundSetCellValue(thissheet, sumrow, colnum, "", _lacklcentercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.CCLC, _boldcentercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.Other), _boldrightcellstyle);
                            colnum++;


                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _lackrboldcentercellstyle);
                            colnum++;
                        }
                        else
                        {
                            // Item rows are numbered 1, 2, 3 in sorted order; classification rows
                            // do not use a number.
                            FundSetCellValue(thissheet, sumrow, colnum, (allindex++).ToString(), _lacklcentercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.CCLC, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.CCBYXSM, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.CCZYNR, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Days.ToString(), _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.PersonNum.ToString(), _centercellstyle);
                            colnum++;

                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.Budget), _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.CSJJTF.ToString(), _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.ZSFZCBZ, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.ZSFJE, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.HSFZCBZ, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.HSFJE, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.GZFZCBZ, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.GZFJE, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Remark, _lackrcentercellstyle);
                            colnum++;
                        }
                        sumrow++;
                    }
                }

                //4.集合单元格大小(列宽)
                thissheet.AutoSizeColumn(1, true);
            }
            catch (Exception e)
            {

                throw e;
            }
            return true;
        }

        /// <summary>
        /// 专项采购费
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <param name="ishavedetails"></param>
        /// <returns></returns>
        public bool GetZFCGExcelReport(ref ISheet sheet, Budget_ZFCGs LBdtHelplinetoshow, bool ishavedetails=false)
        {
            // Writes the eleven-column purchase sheet. When ishavedetails is false, rows are
            // sorted by Sequence and item rows are numbered. When it is true, the caller's order
            // is kept, classification rows show their remark in column 0, and item rows are not
            // numbered.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("子项目人员费为空!");
                }
                ISheet thissheet = sheet;
                Budget_ZFCGs lines = LBdtHelplinetoshow;
                GetFYMXExcelHead(thissheet, false);

                //2.写费用标题数据
                _linestartrowindex = 7;
                // Rows 7 and 8 are the data slots, row 9 holds the signatures, and the reviewer
                // goes in column 8.
                _lineendrowindex = 9;
                int sumrow = _lineendrowindex;
                int sumiswidth = 8; //总额合并

                FundSetCellValue(thissheet, sumrow, 0, "预算编制人:" + _ProjectBudget.CompilePerson);
                FundSetCellValue(thissheet, sumrow, sumiswidth, "预算审核人:" + _ProjectBudget.CheckPerson);

                SortedBindingList<Budget_ZFCG> listz = new SortedBindingList<Budget_ZFCG>(lines);
                // With details the collection's own order is kept, presumably so item rows stay
                // under their classification row.
                if (!ishavedetails)
                {
                    listz.ApplySort("Sequence", ListSortDirection.Ascending);
                }
                if (listz != null && listz.Count > 0)
                {
                    int addrows = listz.Count - (_lineendrowindex - _linestartrowindex);
                    if (addrows > 0)
                    {
                        InsertRows(ref thissheet, _linestartrowindex + 1, addrows);
                    }
                    sumrow = _linestartrowindex;
                    // The counter advances only for item rows and only without details.
                    int allindex = 1;
                    foreach (Budget_ZFCG l in listz)
                    {
                        int colnum = 0;
                        string allindexstr = "";
                        if (l.IsClassify)
                        {
                            // With details, column 0 of a classification row shows its Remark and
                            // the name is left-aligned; otherwise column 0 is empty and the name
                            // is centered.
                            allindexstr = (ishavedetails ? l.Remark : "");
                            FundSetCellValue(thissheet, sumrow, colnum, allindexstr, _lacklboldcentercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Name, (ishavedetails?_boldleftcellstyle:_boldcentercellstyle));
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            // The Price total goes in column 7, which holds Budget on item rows.
                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.Price), _boldrightcellstyle);
                            colnum++;


                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, "", _lackrboldcentercellstyle);
                            colnum++;
                        }
                        else
                        {
                            // For example, without details the item rows are numbered 1, 2, 3 in
                            // sorted order; with details their column 0 is empty.
                            allindexstr = ishavedetails ? "" : (allindex++).ToString();
                            FundSetCellValue(thissheet, sumrow, colnum, allindexstr, _lacklcentercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Name, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.CD, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.SBXH, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.ZYJSXNZB, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Price, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Number, _centercellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, GetStrFromDecimal(l.Budget), _rightcellstyle);
                            colnum++;
                            // CZBK is converted to text, while QTZJ is passed raw and typed by
                            // FundSetCellValue.
                            FundSetCellValue(thissheet, sumrow, colnum, l.CZBK.ToString(), _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.QTZJ, _rightcellstyle);
                            colnum++;
                            FundSetCellValue(thissheet, sumrow, colnum, l.Remark, _lackrcentercellstyle);
                            colnum++;
                        }
                        sumrow++;
                    }
                }
                //4.集合单元格大小(列宽)
                thissheet.AutoSizeColumn(1, true);
            }
            catch (Exception e)
            {

                throw e;
            }
            return true;
        }
        #endregion

        #region 导出清单输出
        /// <summary>
        /// 经费概算汇总表
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        public bool GetProFYHZExcelReport(ref ISheet sheet, DataSetFYHZ.DataTableFYHZDataTable LBdtHelplinetoshow)
        {
            // Copies each row of the fee summary table into the sheet, one sheet row per data row.
            // Columns 0 to 3 are centered and columns 4 to 49 are right-aligned, so every row must
            // have at least 50 columns. No heading or signature is written, and the project budget
            // is not read.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("子项目人员费为空!");
                }
                ISheet thissheet = sheet;

                //2.写费用标题数据
                _linestartrowindex = 1;
                // Rows 1 and 2 are the two template data slots.
                _lineendrowindex = 2;
                int sumrow = _lineendrowindex;

                DataRowCollection nowrows = LBdtHelplinetoshow.Rows;
                if (nowrows != null && nowrows.Count > 0)
                {
                    // The extra minus one makes room for the two slots: 5 rows give 5 - 1 - 1 = 3
                    // inserted rows at row 2, and the data fills rows 1 to 5.
                    int addrows = nowrows.Count - (_lineendrowindex - _linestartrowindex)-1;
                    if (addrows > 0)
                    {
                        InsertRows(ref thissheet, _linestartrowindex + 1, addrows);
                    }
                    sumrow = _linestartrowindex;

                    // Each data-table column index equals its sheet column index.
                    for (int irow = 0; irow < nowrows.Count;irow++ )
                    {
                        int colnum = 0;//第一列
                        // Only the first column is converted to text first, so it is written as a
                        // string even when it holds a number.
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum].ToString(), _centercellstyle); colnum++;
                        // The other values are passed as raw objects: decimals become number cells
                        // that are left blank when zero, and DBNull prints as an empty string
                        // through ToString.
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _centercellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _centercellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _centercellstyle); colnum++;

                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        //写行
                        sumrow++;
                    }
                }
                //4.集合单元格大小(列宽)
                thissheet.AutoSizeColumn(1, true);
            }
            catch (Exception e)
            {

                throw e;
            }
            return true;
        }
        /// <summary>
        /// 工作手段汇总表
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        public bool GetProGZSDHZExcelReport(ref ISheet sheet, DataSetFYHZ.DataTableGZSDHZDataTable LBdtHelplinetoshow)
        {
            // Copies each row of the work-method summary table into the sheet the same way, with
            // 18 columns: 0 to 3 centered and 4 to 17 right-aligned.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("子项目人员费为空!");
                }
                ISheet thissheet = sheet;

                //2.写费用标题数据
                _linestartrowindex = 1;
                _lineendrowindex = 2;
                int sumrow = _lineendrowindex;

                DataRowCollection nowrows = LBdtHelplinetoshow.Rows;
                if (nowrows != null && nowrows.Count > 0)
                {
                    // With slots at rows 1 and 2, for example 4 data rows add 4 - 1 - 1 = 2 rows
                    // at row 2.
                    int addrows = nowrows.Count - (_lineendrowindex - _linestartrowindex) - 1;
                    if (addrows > 0)
                    {
                        InsertRows(ref thissheet, _linestartrowindex + 1, addrows);
                    }
                    sumrow = _linestartrowindex;

                    for (int irow = 0; irow < nowrows.Count; irow++)
                    {
                        int colnum = 0;//第一列
                        // Column 0 is forced to text and the other columns keep their runtime
                        // type.
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum].ToString(), _centercellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _centercellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _centercellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _centercellstyle); colnum++;

                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _rightcellstyle); colnum++;

                        //写行
                        sumrow++;
                    }
                }
                //4.集合单元格大小(列宽)
                thissheet.AutoSizeColumn(1, true);
            }
            catch (Exception e)
            {

                throw e;
            }
            return true;
        }
        #endregion

        #region 自定义输出
        /// <summary>
        /// Copies the first four columns of each row of a DataTable into the sheet from row 1 down,
        /// all centered. Unlike the other writers, empty or null data returns true without touching
        /// the sheet.
        /// </summary>
        public bool GetCustomPersonsExcelReport(ref ISheet sheet, DataTable customdata)
        {
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                // No rows means nothing to write, so the method succeeds without inserting rows.
                if (customdata == null || customdata.Rows.Count == 0)
                {
                    return true;
                }

                ISheet thissheet = sheet;
                //2.写费用标题数据
                _linestartrowindex = 1;
                // The template has a single data slot at row 1.
                _lineendrowindex = 1;
                int sumrow = _lineendrowindex;

                DataRowCollection nowrows = customdata.Rows;
                if (nowrows != null && nowrows.Count > 0)
                {
                    // With one slot, n rows need n - 1 new rows; for example 4 rows insert 3 at
                    // row 1, which pushes the template's row 1 down to row 4.
                    int addrows = nowrows.Count - (_lineendrowindex - _linestartrowindex) - 1;
                    if (addrows > 0)
                    {
                        // Insertion happens at the first data row itself, so the shifted template
                        // row becomes the last written row.
                        InsertRows(ref thissheet, _linestartrowindex , addrows);
                    }
                    sumrow = _linestartrowindex;

                    for (int irow = 0; irow < nowrows.Count; irow++)
                    {
                        int colnum = 0;
                        //第一列
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _centercellstyle);
                        colnum++;

                        // Column 0 above is passed raw as well, so in this method every value
                        // keeps its runtime type.
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _centercellstyle);
                        colnum++;
                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _centercellstyle);
                        colnum++;

                        FundSetCellValue(thissheet, sumrow, colnum, nowrows[irow][colnum], _centercellstyle);
                        colnum++;
                        //写行
                        sumrow++;
                    }

                }
                //4.集合单元格大小(列宽)
                thissheet.AutoSizeColumn(1, true);
            }
            catch (Exception e)
            {

                throw e;
            }
            return true;
        }
        #endregion

        #region 共同处理方法
        //1.根据数字 0转空且只保留2位小数
        private string GetStrFromDecimal(decimal number, bool zeroisnull = true)
        {
            // Zero turns into an empty cell by default, or into "0" when zeroisnull is false; any
            // other value gets two decimals, so 1234.5 becomes "1234.50".
            if (number == 0)
            {
                if (!zeroisnull)
                {
                    return "0";
                }
                else
                {
                    return "";
                }
            }
            else
            {
                // The result is text, so cells filled through this method hold strings, not
                // numbers.
                return number.ToString("F2");
            }
        }

        /// <summary>
        /// Adds a new font to the workbook on every call; 11-point with Boldweight 400, or 700 when
        /// isbold is true.
        /// </summary>
        private IFont GetFont(HSSFWorkbook hssfwb,bool isbold)
        {
            IFont nfont = hssfwb.CreateFont();

            nfont.FontName = "宋体";
            nfont.FontHeightInPoints = 11;
            // 400 and 700 are the normal and bold weights; the bold branch below only raises the
            // weight.
            nfont.Boldweight = 400;
            nfont.Color = 8;
            nfont.Underline = FontUnderlineType.None;
            nfont.IsItalic = false;
            nfont.IsStrikeout = false;

            if (isbold)
            {
                nfont.Boldweight = 700;
            } 
            return nfont;
        }
        //设置一种style,正文的look
        private ICellStyle GetCellstyle(bool isleft,bool isright,bool isbold=false,bool islackleft=false,bool islackright=false)
        {
            // Styles are created on the stored workbook, so this throws when called before a
            // constructor has set it.
            if (_hssfworkbook == null)
            {
                throw new ArgumentException("未传入报表");
            }
            HSSFWorkbook hssfwb = _hssfworkbook;
            // Every call adds a new style to the workbook; the constructors call this once per
            // style field.
            ICellStyle cellstyle = hssfwb.CreateCellStyle();
            
            //字体
            if (isbold)
            {
                // The bold font is created on the first bold request and shared by later bold
                // styles.
                if (_boldfont == null)
                {
                    _boldfont = GetFont(hssfwb, true);
                }
                cellstyle.SetFont(_boldfont);
            }
            else
            {
                if (_nfont == null)
                {
                    _nfont = GetFont(hssfwb, false);
                }
                cellstyle.SetFont(_nfont);
            }
            //水平对齐
            if (isleft)
            {
                // isleft takes priority over isright; when neither is set the text is centered.
                cellstyle.Alignment = HorizontalAlignment.Left;
            }
            else if (isright)
            {
                cellstyle.Alignment = HorizontalAlignment.Right;
            }
            else
            {
                cellstyle.Alignment = HorizontalAlignment.Center;
            }
            //垂直对齐
            cellstyle.VerticalAlignment =VerticalAlignment.Center;

            //边框样式
            cellstyle.BorderTop = BorderStyle.Thin;
            cellstyle.BorderBottom = BorderStyle.Thin;
            // Removing the left or right border lets the first and last columns of a table defer
            // to the template's outer border.
            cellstyle.BorderLeft = islackleft ? BorderStyle.None : BorderStyle.Thin;
            cellstyle.BorderRight = islackright ? BorderStyle.None:BorderStyle.Thin;

            cellstyle.TopBorderColor = IndexedColors.Black.Index;
            cellstyle.BottomBorderColor = IndexedColors.Black.Index;
            cellstyle.LeftBorderColor = IndexedColors.Black.Index;
            cellstyle.RightBorderColor = IndexedColors.Black.Index;

            //自动换行
            cellstyle.WrapText = true;
            //背景清除
            cellstyle.FillBackgroundColor = IndexedColors.White.Index;
            // With a solid foreground pattern the foreground colour is what fills the cell, so
            // each styled cell is painted white.
            cellstyle.FillForegroundColor = IndexedColors.White.Index;
            cellstyle.FillPattern = FillPattern.SolidForeground;
            return cellstyle;
        }
        //接受参数
        protected void FundSetCellValue(ISheet sheet, int row, int colum, object obj)
        {
            // Writes a value and keeps the cell's existing style; used for the signature cells so
            // they keep the template's look.
            if (sheet == null)
            {
                throw new ArgumentException();
            }
            // A missing row or cell is created on demand, so any coordinate can be written.
            IRow thisrow = sheet.GetRow(row);
            if (thisrow == null)
            {
                thisrow = sheet.CreateRow(row);
            }
            ICell cell = thisrow.GetCell(colum);
            if (cell == null)
            {
                cell = sheet.GetRow(row).CreateCell(colum);
            }

            // Strings are written as text, and a null string also takes this path.
            if (obj is string)
            {
                cell.SetCellValue(obj as string);
                return;
            }
            // A boxed decimal becomes a number cell, rounded to two places with banker's rounding,
            // so 12.345 is written as 12.34.
            if (obj is decimal?)
            {
                double d = 0;
                if (obj != null)
                {
                    decimal s = new decimal(0);
                    // ToString and double.Parse both use the current culture, so the decimal
                    // separator survives the round trip.
                    s = Math.Round((decimal)obj, 2);
                    d = double.Parse(s.ToString());
                }
                // A zero value is not written, so a new cell stays blank and an existing cell
                // keeps its previous content.
                if (d != 0)
                {
                    cell.SetCellValue(d);
                }
                return;
            }
            // Dates are written as text in the current culture's long date pattern.
            if (obj is DateTime?)
            {
                if (obj != null)
                {
                    cell.SetCellValue(((DateTime)obj).ToString("D"));
                }
                else
                {
                    cell.SetCellValue("");
                }
                return;
            }
            // Any other object is written as the text of its ToString, and null becomes an empty
            // string.
            cell.SetCellValue(obj == null ? "" : obj.ToString());
            return;
        }
        /// <summary>
        /// Same value rules as the overload above but also applies the given style, and decimals
        /// are converted without rounding, so 12.345 stays 12.345. A null sheet or style throws
        /// ArgumentException.
        /// </summary>
        protected bool FundSetCellValue(ISheet sheet, int row, int colum, object obj, ICellStyle thiscellstyle)
        {
            try
            {
                if (sheet == null || thiscellstyle == null)
                {
                    throw new ArgumentException();
                }
                IRow thisrow = sheet.GetRow(row);
                if (thisrow == null)
                {
                    thisrow = sheet.CreateRow(row);
                }
                ICell cell = thisrow.GetCell(colum);
                if (cell == null)
                {
                    cell = sheet.GetRow(row).CreateCell(colum);
                }

                try
                {
                    // HSSF rejects a style that belongs to a different workbook, and that failure
                    // is reported here as FormatException.
                    cell.CellStyle = thiscellstyle;
                }
                catch (Exception)
                {
                    throw new FormatException("样式格式转换出错！");
                }
                if (obj is string)
                {
                    cell.SetCellValue(obj as string);
                    return true;
                }
                // A zero decimal leaves the cell without a value, so the cell keeps only the
                // applied style and shows blank.
                if (obj is decimal?)
                {
                    double d = 0;
                    if (obj != null)
                    {
                        try
                        {
                            decimal s = new decimal(0);
                            s = (decimal)obj;
                            // A failed conversion is reported as FormatException with a
                            // number-format message.
                            d = double.Parse(s.ToString());
                        }
                        catch (Exception)
                        {

                            throw new FormatException("数字格式转换出错！");
                        }

                    }
                    // Non-zero values are stored as numbers, so Excel can sum these cells, unlike
                    // the text from GetStrFromDecimal.
                    if (d != 0)
                    {
                        cell.SetCellValue(d);
                    }
                    return true;
                }
                if (obj is DateTime?)
                {
                    if (obj != null)
                    {
                        cell.SetCellValue(((DateTime)obj).ToString("D"));
                    }
                    else
                    {
                        cell.SetCellValue("");
                    }
                    return true;
                }
                cell.SetCellValue(obj == null ? "" : obj.ToString());
            }
            catch (Exception e)
            {

                throw e;
            }


            return true;
        }

        //插入多个行
        protected static void InsertRows(ref ISheet thissheet, int fromRowIndex, int rowCount)
        {
            // Opens rowCount empty rows at fromRowIndex by pushing that row and everything below
            // it down. The sheet must be an HSSFSheet, and the template must have a row at
            // fromRowIndex.
            if (thissheet == null)
            {
                throw new ArgumentException();
            }

            // The cast fails with InvalidCastException for anything other than an .xls sheet.
            HSSFSheet sheet = (HSSFSheet)thissheet;
            // The row at the insertion point is read before the shift; its cell count sets how
            // many cells each new row gets.
            HSSFRow FirstRow = (HSSFRow)sheet.GetRow(fromRowIndex);

            // Rows from fromRowIndex to the last row move down by rowCount, carrying their
            // heights, so the signature row and any rows below it move as well.
            sheet.ShiftRows(fromRowIndex, sheet.LastRowNum, rowCount, true, false, true);

            // The gap left by the shift is filled with new rows; for fromRowIndex 8 and rowCount 3
            // these are rows 8, 9 and 10.
            for (int i = fromRowIndex; i < fromRowIndex + rowCount; i++)
            {
                HSSFRow row = (HSSFRow)sheet.CreateRow(i);
                // LastCellNum is one past the last cell index, so cells 0 to LastCellNum - 1 are
                // created; they get no style until a writer sets one.
                for (var j = 0; j < FirstRow.LastCellNum; j++)
                {
                    row.CreateCell(j);
                }
            }
        }

        /// <summary>
        /// Returns an empty string for null and otherwise the text with leading and trailing white
        /// space removed.
        /// </summary>
        private string GetGoodString(string word)
        {
            if (word == null)
            {
                return "";
            }             
            return word.Trim();
        }

        /// <summary>
        /// Zero gives an empty string; other values use the culture's default decimal digits for
        /// "F" and add a percent sign, so with two digits 12.5 becomes "12.50%".
        /// </summary>
        private string GetPercentage(decimal dec)
        {
            if (dec == 0)
            {
                return "";
            }
            string formatstr = "F";
             return (dec.ToString(formatstr) + "%").Trim();
        }

        /// <summary>
        /// 获取一般的费用预算的文件头相关附件
        /// </summary>
        /// <param name="sheet1">报表页</param>
        /// <param name="isallfy">是否总表</param>
        /// <param name="standardversion">标准版本</param>
        /// <returns>true成功</returns>
        protected bool GetHZExcelHead(ISheet sheet1,bool isallfy, string standardversion = null)
        {
            // Writes the year, the project name and the year range into fixed template cells;
            // every cell must already exist, because GetRow and GetCell return null for missing
            // ones and the call then fails.
            try
            {
                #region 1.获取页面数据
                if (sheet1 == null)
                {
                    throw new ArgumentException("找不到模板文件！");
                }
                ISheet thissheet = sheet1;

                // Row 2, column 0 holds the year line and row 3, column 0 holds the project name.
                thissheet.GetRow(2).GetCell(0).SetCellValue("（" + _ProjectBudget.TheYear + "年度）");
                thissheet.GetRow(3).GetCell(0).SetCellValue("子项目名称：" + _ProjectBudget.ProjectName);
                // The year range goes in column 2 of row 3 on the summary sheet and in column 6 on
                // the work-method sheet.
                int columnindex=(isallfy?2:6);
                thissheet.GetRow(3).GetCell(columnindex).SetCellValue("起止年限"+_ProjectBudget.StartYear.ToString()+"年至"+_ProjectBudget.EndYear.ToString()+"年");
                #endregion
            }
            catch (Exception e)
            {

                throw e;
            }
            return true;
        }

        /// <summary>
        /// 获取一般的费用预算的文件头相关附件
        /// </summary>
        /// <param name="sheet1">报表页</param>
        /// <param name="isallyear">是否总表</param>
        /// <param name="standardversion">标准版本</param>
        /// <returns>true成功</returns>
        protected bool GetFYMXExcelHead(ISheet sheet1,bool isallyear, string standardversion = null)
        {
            // Writes only the year and project name into the same fixed cells as GetHZExcelHead,
            // with no year range; the template must already have those cells.
            try
            {
                #region 1.获取页面数据
                if (sheet1 == null)
                {
                    throw new ArgumentException("找不到模板文件！");
                }
                ISheet thissheet = sheet1;

                // A missing row 2 or row 3 cell in the template ends the call with an exception.
                thissheet.GetRow(2).GetCell(0).SetCellValue("（" + _ProjectBudget.TheYear + "年度）");
                thissheet.GetRow(3).GetCell(0).SetCellValue("子项目名称：" + _ProjectBudget.ProjectName);
                #endregion
            }
            catch (Exception e)
            {

                throw e;
            }
            return true;
        }

        /// <summary>
        /// Returns the work-method lines in ascending key order after adding line breaks around
        /// each non-empty ConditionDescription, so wrapped cells get padding lines. The objects in
        /// the sorted list are changed in place, and an empty list throws ArgumentException.
        /// </summary>
        protected List<Budget_GZSD> GetReportLine(SortedList<int, Budget_GZSD> LinesToShow)
        {
            List<Budget_GZSD> nowLlines = new List<Budget_GZSD>();
            //判断是否存在大换行符开头或结尾
            string thislabel;
            // The SortedList values come out in ascending key order, which becomes the order of
            // the returned list.
            foreach (Budget_GZSD l in LinesToShow.Values)
            {
                if (!string.IsNullOrEmpty(l.ConditionDescription))
                {
                    // The original text is kept in thislabel, so the start and end checks below
                    // look at the unmodified description.
                    thislabel = l.ConditionDescription;

                    // Text shorter than four characters is always wrapped on both sides; "ab"
                    // becomes a line break, "ab", then another line break.
                    if (thislabel.Length < 4)
                    {
                        l.ConditionDescription = "\r\n" + l.ConditionDescription + "\r\n";
                    }
                    else
                    {
                        // Longer text only gets the breaks it lacks; "abcdef" gets one before and
                        // one after, while text that already ends with a break gets only a leading
                        // one.
                        if (!thislabel.EndsWith("\r\n"))
                        {
                            l.ConditionDescription = l.ConditionDescription + "\r\n";
                        }
                        if (!thislabel.StartsWith("\r\n"))
                        {
                            l.ConditionDescription = "\r\n" + l.ConditionDescription;
                        }
                    } 

                }
                nowLlines.Add(l);
            }
            // The check runs after the loop, so an empty input gets through the loop and is
            // rejected here.
            if (nowLlines == null || nowLlines.Count == 0)
            {
                throw new ArgumentException("没有工作手段！");
            }
            return nowLlines;
        }
        #endregion
    }

}
