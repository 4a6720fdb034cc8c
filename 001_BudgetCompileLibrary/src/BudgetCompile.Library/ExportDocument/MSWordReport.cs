/*
 * Fills pre-built Word tables with one project's budget data: a summary table, a work-description
 * table and one table per cost category. A report method first checks its inputs and writes the
 * year and project-name header through GetHZExcelHead or GetFYMXExcelHead. It then sets the shared
 * row-window fields and inserts extra rows when there are more items than the table's reserved
 * rows. After that it writes one table row per item and, below them, the compiler and checker
 * names taken from the project. Every cell write goes through FundSetCellValue, which styles the
 * cell through GetCellStyle and turns the value into text. Category (IsClassify) rows and detail
 * rows use different column layouts.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Csla;
using BudgetCompile.Library.Help;

namespace BudgetCompile.Library.ExportDocument
{
    /// <summary>
    /// 预算插件WORD报表
    /// </summary>
    public class MSWordReport
    {
        /// <summary>
        /// Word application and document handed in by the caller; the constructor rejects a null
        /// for either, while the report methods write only to the Table passed to each call.
        /// </summary>
        private Microsoft.Office.Interop.Word._Application _wordApp;
        private Microsoft.Office.Interop.Word._Document _wordDoc;
        /// <summary>
        /// Project whose TheYear, ProjectName, StartYear and EndYear feed the header rows and whose
        /// CompilePerson and CheckPerson feed the signature row at the bottom of each table.
        /// </summary>
        private ProjectBudget _prjbgt = null;
        //上报计划恒定值
        private int _linestartrowindex = 11;//初始行
        private int _lineendrowindex = 13;//结束行

        /// <summary>
        /// Checks the project first, then the Word objects, and throws ArgumentException with a
        /// different message for each; nothing is stored unless both checks pass.
        /// </summary>
        public MSWordReport(ProjectBudget Project, Microsoft.Office.Interop.Word._Application wordApp, Microsoft.Office.Interop.Word._Document wordDoc)
        {
            if (Project == null)
            {
                throw new ArgumentException("子项目数据为空！");
            }
            if (wordApp == null || wordDoc == null)
            {
                throw new ArgumentException("未生成插件数据！");
            }

            _prjbgt = Project;
            _wordApp = wordApp;
            _wordDoc = wordDoc;
        }
        /// <summary>
        /// 生成总预算表
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <param name="CurCostDirectorys"></param>
        /// <returns></returns>
        public bool GetBudget_FYGJHZExcelReport(ref Microsoft.Office.Interop.Word.Table sheet, Budget_FYGJHZs LBdtHelplinetoshow, List<CostDirectory> CurCostDirectorys)
        {
            // Fills the overall budget summary table: header, then one row per cost item sorted by
            // Sequence, then the signature row. Any exception propagates, so true is returned only
            // after every cell has been written.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                // An empty or null collection throws here, unlike the work-description report,
                // which returns true and leaves the table untouched.
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("子项目费用合集为空!");
                }
                Microsoft.Office.Interop.Word.Table ASheet = sheet;
                Budget_FYGJHZs LBdtHL = LBdtHelplinetoshow;
                // The header goes into rows 3 and 4, above the data window, so rows inserted later
                // at row 13 do not shift it.
                this.GetHZExcelHead(ASheet, false);
                // This table reserves 7 data rows (8 through 15), the largest window in this
                // class; the values replace whatever an earlier report left in the fields.
                _linestartrowindex = 8;
                _lineendrowindex = 15;
                int LRowIndex = _lineendrowindex;
                #region
                if (LBdtHL != null)
                {
                    // Rows still needed beyond the 7 reserved ones; for example 10 items give 10 -
                    // 7 = 3, and 7 or fewer give zero or less, so nothing is inserted.
                    int CountLine = LBdtHL.Count - (_lineendrowindex - _linestartrowindex);
                    if (CountLine > 0)
                    {
                        // Extra rows go in at row 13 (start + 5), inside the reserved window and
                        // after the six fixed rows that the first six items fill.
                        this.InsertRows(ASheet, _linestartrowindex + 5, CountLine);
                    }
                    LRowIndex = _linestartrowindex;
                    //序号
                    int intXH = 0;
                    //单个码的序号
                    int _SingleCodeXH = 0;
                    //计算单个码序号
                    int LastCode = 0;
                    // Sorting a SortedBindingList view orders the rows by Sequence for output
                    // without reordering the caller's collection.
                    SortedBindingList<Budget_FYGJHZ> SBLBdt_FYGJHZ = new SortedBindingList<Budget_FYGJHZ>(LBdtHL);
                    SBLBdt_FYGJHZ.ApplySort("Sequence", System.ComponentModel.ListSortDirection.Ascending);
                    foreach (Budget_FYGJHZ _FYGJHZ in SBLBdt_FYGJHZ)
                    {
                        int CellNum = 1;
                        intXH++;//预算项目计数
                        #region 计算单个码号编码
                        // The per-level counter restarts whenever the code length changes between
                        // consecutive items; codes of length 3, 5, 5, 3 give counter values 1, 1,
                        // 2, 1, which GetZDYNum receives for the number prefix.
                        if (LastCode != _FYGJHZ.Code.Length)
                        {
                            _SingleCodeXH = 0;
                            LastCode = _FYGJHZ.Code.Length;
                        }
                        _SingleCodeXH++;
                        #endregion
                        string XuHao = "";
                        // The first six sorted items land on rows whose name column is already in
                        // the table, so only columns 2 to 4 (two amounts and the remark) are
                        // written and column 1 is left as it is.
                        if (intXH < 7)
                        {
                            bool isbold = false;
                            // Of the six fixed rows only the first and the sixth are bold.
                            if (intXH == 1 || intXH == 6)
                            {
                                isbold = true;
                            }
                            CellNum = 2;
                            // GetStrFromDecimal turns a zero amount into an empty string, so zero
                            // budgets show as blank cells rather than 0.00.
                            this.FundSetCellValue(ASheet, LRowIndex, CellNum, this.GetStrFromDecimal(_FYGJHZ.AllYearBudget), isbold, issetwidth: false, iscenter: false); CellNum++;
                            this.FundSetCellValue(ASheet, LRowIndex, CellNum, this.GetStrFromDecimal(_FYGJHZ.ThisYearBudget), isbold, issetwidth: false, iscenter: false); CellNum++;
                            this.FundSetCellValue(ASheet, LRowIndex, CellNum, _FYGJHZ.Remark, isbold, issetwidth: false, iscenter: false); CellNum++;
                        }
                        else
                        {
                            // From the seventh item on, rows whose code has length 3 are bold and
                            // longer codes are plain.
                            bool IsBold = _FYGJHZ.Code.Length == 3 ? true : false;
                            // The name cell gets the number prefix that LPrjBgtHelp.GetZDYNum
                            // builds from the item, its per-level counter and the cost
                            // directories, placed in front of the item name.
                            XuHao = LPrjBgtHelp.GetZDYNum(_FYGJHZ, _SingleCodeXH, CurCostDirectorys);
                            this.FundSetCellValue(ASheet, LRowIndex, CellNum, XuHao + _FYGJHZ.Name, IsBold, issetwidth: false, iscenter: false); CellNum++;
                            this.FundSetCellValue(ASheet, LRowIndex, CellNum, this.GetStrFromDecimal(_FYGJHZ.AllYearBudget), IsBold, issetwidth: false, iscenter: false); CellNum++;
                            this.FundSetCellValue(ASheet, LRowIndex, CellNum, this.GetStrFromDecimal(_FYGJHZ.ThisYearBudget), IsBold, issetwidth: false, iscenter: false); CellNum++;
                            this.FundSetCellValue(ASheet, LRowIndex, CellNum, _FYGJHZ.Remark, IsBold, issetwidth: false, iscenter: false); CellNum++;
                        }
                        // Each item moves to the next row whichever branch it took, so rows stay
                        // aligned with items.
                        LRowIndex++;
                    }
                }
                #endregion
                // Leaves one row blank between the last item and the signatures; with 8 items,
                // rows 8 to 15 are written, LRowIndex ends at 16 and the names go on row 17.
                LRowIndex++;
                // Checker in column 2 and compiler in column 1 of the same row; the order of the
                // two writes has no effect because they touch different cells.
                this.FundSetCellValue(ASheet, LRowIndex, 2, "预算审核人：" + _prjbgt.CheckPerson, isbold: false, issetwidth: false, iscenter: false);
                this.FundSetCellValue(ASheet, LRowIndex, 1, "预算编制人：" + _prjbgt.CompilePerson, isbold: false, issetwidth: false, iscenter: false);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }

        /// <summary>
        /// 导出工作说明
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        public bool GetBudget_GZSDsExcelReport(ref Microsoft.Office.Interop.Word.Table sheet, Budget_GZSDs LBdtHelplinetoshow)
        {
            // Fills the work-description table: header, one row per entry in the collection's own
            // order, then the signature row directly below the last entry.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                // An empty or null collection is not an error here: the method returns true before
                // writing even the header, so the table stays exactly as it was.
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    return true;
                }

                Microsoft.Office.Interop.Word.Table ASheet = sheet;
                // The fields are set, but this method addresses rows through the local
                // _linestartrowindex declared below, which hides the field inside the method.
                this._linestartrowindex = 7;
                this._lineendrowindex = 9;
                this.GetHZExcelHead(ASheet, isallfy: false);
                Budget_GZSDs LBdtHL = LBdtHelplinetoshow;
                // CountLine is the full item count; rows are computed as 7 + j, so item j
                // (1-based) lands on row 7 + j.
                int CountLine = LBdtHL.Count;
                int _linestartrowindex = 7;
                #region
                if (LBdtHL != null)
                {
                    // Two data rows are reserved, so only items beyond two need new rows, inserted
                    // at row 8; for example 5 items insert 3 rows.
                    if (CountLine > 2)
                    {
                        this.InsertRows(ASheet, _linestartrowindex + 1, CountLine - 2);
                    }
                    //序号
                    for (int j = 1; j <= CountLine; j++)
                    {
                        // Indexed access keeps the collection's own order; unlike most reports
                        // here, no sort is applied.
                        Budget_GZSD Budget_GZSD = LBdtHL[j - 1];
                        int col_num = 1;
                        if (Budget_GZSD.IsClassify)
                        {
                            // Category rows are bold only for three-character codes; the two code
                            // checks below turn on extra styling for single categories.
                            bool isbold = (Budget_GZSD.Code.Length == 3) ? true : false;
                            bool isseting = (Budget_GZSD.Code == "G99") ? true : false;
                            bool isCenter = (Budget_GZSD.Code == "G1208") ? true : false;
                            // Arguments are positional after isbold: isCenter fills the issetwidth
                            // slot and isseting fills iscenter, so code G1208 gets the first-line
                            // indent and code G99 gets centered.
                            FundSetCellValue(ASheet, _linestartrowindex + j, col_num++, Budget_GZSD.Name, isbold, isCenter, isseting);//分类名称
                            // Empty strings take the string branch of FundSetCellValue, which
                            // clears whatever text the cell held and sets bold off.
                            FundSetCellValue(ASheet, _linestartrowindex + j, col_num++, "", false, false, false);//工作量所涉及的内容和工作条件的说明
                            FundSetCellValue(ASheet, _linestartrowindex + j, col_num++, "", false, false, false);//表达工作量的测度单位
                            FundSetCellValue(ASheet, _linestartrowindex + j, col_num++, "", false, false, false);//项目、课题研制过程中进行某项工作的总量
                            FundSetCellValue(ASheet, _linestartrowindex + j, col_num++, "", false, false, false);//本年度预期完成工作量
                            FundSetCellValue(ASheet, _linestartrowindex + j, col_num++, "", false, false, false);//预期达到的技术状态、考核指标
                            // Category rows carry only the two standard amounts and the remark;
                            // the six description columns are cleared.
                            FundSetCellValue(ASheet, _linestartrowindex + j, col_num++, GetStrFromDecimal(Budget_GZSD.SysBudgetStandard), isbold, false, false);//军标测度
                            FundSetCellValue(ASheet, _linestartrowindex + j, col_num++, GetStrFromDecimal(Budget_GZSD.BudgetStandard), isbold, false, false);//单价测度
                            FundSetCellValue(ASheet, _linestartrowindex + j, col_num++, Budget_GZSD.Remark, isbold, false, false);//备注
                        }
                        else
                        {
                            // Detail rows show ReportName rather than Name, with a 10-point
                            // first-line indent and no bold.
                            FundSetCellValue(ASheet, _linestartrowindex + j, col_num++, Budget_GZSD.ReportName, issetwidth: true, iscenter: false);//分类名称
                            FundSetCellValue(ASheet, _linestartrowindex + j, col_num++, Budget_GZSD.ConditionDescription, issetwidth: false, iscenter: false);//工作量所涉及的内容和工作条件的说明
                            FundSetCellValue(ASheet, _linestartrowindex + j, col_num++, Budget_GZSD.GZL_MeasurementUnits, issetwidth: false, iscenter: false);//表达工作量的测度单位
                            FundSetCellValue(ASheet, _linestartrowindex + j, col_num++, Budget_GZSD.GZL_All, issetwidth: false, iscenter: false);//项目、课题研制过程中进行某项工作的总量
                            FundSetCellValue(ASheet, _linestartrowindex + j, col_num++, Budget_GZSD.GZL_ThisYear, issetwidth: false, iscenter: false);//本年度预期完成工作量
                            FundSetCellValue(ASheet, _linestartrowindex + j, col_num++, Budget_GZSD.BudgetStandardOfArearDegree, issetwidth: false, iscenter: false);//预期达到的技术状态、考核指标
                            // Detail rows put Budget_All and Budget_ThisYear in columns 7 and 8,
                            // the same columns that category rows use for the two standard
                            // amounts.
                            FundSetCellValue(ASheet, _linestartrowindex + j, col_num++, GetStrFromDecimal(Budget_GZSD.Budget_All), issetwidth: false, iscenter: false);//军标测度
                            FundSetCellValue(ASheet, _linestartrowindex + j, col_num++, GetStrFromDecimal(Budget_GZSD.Budget_ThisYear), issetwidth: false, iscenter: false);//单价测度
                            FundSetCellValue(ASheet, _linestartrowindex + j, col_num++, Budget_GZSD.Remark, issetwidth: false, iscenter: false);//备注
                        }

                    }
                }
                #endregion
                // No gap row here: with 4 entries the data rows are 8 to 11 and the signatures go
                // on row 7 + 4 + 1 = 12.
                this.FundSetCellValue(ASheet, _linestartrowindex + CountLine + 1, 2, "预算审核人：" + _prjbgt.CheckPerson, isbold: false, issetwidth: false, iscenter: false);
                this.FundSetCellValue(ASheet, _linestartrowindex + CountLine + 1, 1, "预算编制人：" + _prjbgt.CompilePerson, isbold: false, issetwidth: false, iscenter: false);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }
        /// <summary>
        /// 导出人员费
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        public bool GetRYFExcelReport(ref Microsoft.Office.Interop.Word.Table sheet, Budget_RYFs LBdtHelplinetoshow)
        {
            // Fills the personnel-cost table: header, rows sorted by the Sequnce property, then a
            // blank row and the signature row.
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

                Microsoft.Office.Interop.Word.Table ASheet = sheet;
                Budget_RYFs LBdtHL = LBdtHelplinetoshow;
                this.GetFYMXExcelHead(ASheet, isallyear: false);
                // Two reserved data rows, 8 and 9; rows for additional people are inserted at row
                // 8.
                this._linestartrowindex = 8;
                this._lineendrowindex = 10;
                int listRow = _lineendrowindex;
                #region
                if (LBdtHL != null && LBdtHL.Count > 0)
                {
                    // Example: 6 people give 6 - 2 = 4 inserted rows; with 1 or 2 people nothing
                    // is inserted.
                    int CountLine = LBdtHL.Count - (_lineendrowindex - _linestartrowindex);
                    if (CountLine > 0)
                    {
                        this.InsertRows(ASheet, _linestartrowindex, CountLine);
                    }
                    listRow = _linestartrowindex;
                    //序号
                    int MXXH = 1;
                    SortedBindingList<Budget_RYF> SBLBdt_RYF = new SortedBindingList<Budget_RYF>(LBdtHL);
                    // The sort key is the property name exactly as written here, Sequnce;
                    // ApplySort looks the property up by this string.
                    SBLBdt_RYF.ApplySort("Sequnce", System.ComponentModel.ListSortDirection.Ascending);
                    foreach (Budget_RYF _RYF in SBLBdt_RYF)
                    {
                        int col_num = 1;
                        // Category rows fill 12 columns: bold name in column 2, bold total work
                        // time in column 7, bold ZCBZ amount in column 11, and the rest cleared.
                        if (_RYF.IsClassify)
                        {
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//序号
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _RYF.Name, true, false, false);//姓名
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//年龄
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//工作单位
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//职务/称
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//工作成效及以往业绩
                            col_num++;
                            // F1 prints one decimal place, so a work time of 12 appears as 12.0
                            // and 7.25 as 7.3 under the usual rounding.
                            FundSetCellValue(ASheet, listRow, col_num, _RYF.WorkTime.ToString("F1"), true, false, false);//总工作时间
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//投入项目或课题工作时间
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//总人工费
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//标准制定本人工资标准
                            col_num++;
                            // On category rows ZCBZ is formatted through GetStrFromDecimal, so
                            // zero shows as blank; detail rows pass ZCBZ unformatted into column
                            // 10.
                            FundSetCellValue(ASheet, listRow, col_num, GetStrFromDecimal(_RYF.ZCBZ), true, false, false);//数额
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//备注
                            col_num++;
                        }
                        else
                        {
                            // The post-increment numbers only detail rows, so numbering continues
                            // across categories: 1, 2, then 3 after a category row.
                            FundSetCellValue(ASheet, listRow, col_num, MXXH++.ToString(), issetwidth: false, iscenter: false);//序号
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _RYF.Name, issetwidth: false, iscenter: false);//姓名
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _RYF.Age.ToString(), issetwidth: false, iscenter: false);//年龄
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _RYF.WorkUnit, issetwidth: false, iscenter: false);//工作单位
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _RYF.Duty, issetwidth: false, iscenter: false);//职务/称
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _RYF.WorkEffect, issetwidth: false, iscenter: false);//工作成效及以往业绩
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _RYF.WorkTime.ToString("F1"), issetwidth: false, iscenter: false);//总工作时间
                            col_num++;
                            // RYFZCBZ is converted with ToString, so it is printed without the
                            // two-decimal formatting used for the amount columns.
                            FundSetCellValue(ASheet, listRow, col_num, _RYF.RYFZCBZ.ToString(), issetwidth: false, iscenter: false);//投入项目或课题工作时间
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, GetStrFromDecimal(_RYF.AllBudget), issetwidth: false, iscenter: false);//总人工费
                            col_num++;
                            // The raw value goes through FundSetCellValue's type checks: a decimal
                            // there loses trailing zeros and leaves the cell unchanged when it is
                            // zero.
                            FundSetCellValue(ASheet, listRow, col_num, _RYF.ZCBZ, issetwidth: false, iscenter: false);//标准制定本人工资标准
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, GetStrFromDecimal(_RYF.Budget), issetwidth: false, iscenter: false);//数额
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _RYF.Remark, issetwidth: false, iscenter: false);//备注
                            col_num++;
                        }
                        listRow++;
                    }
                }
                #endregion
                // One blank row separates the last person from the signatures; with 3 people, rows
                // 8 to 10 are written and the names go on row 12.
                listRow++;
                this.FundSetCellValue(ASheet, listRow, 1, "预算编制人：" + _prjbgt.CompilePerson, isbold: false, issetwidth: false, iscenter: false);
                this.FundSetCellValue(ASheet, listRow, 2, "预算审核人：" + _prjbgt.CheckPerson, isbold: false, issetwidth: false, iscenter: false);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }
        /// <summary>
        /// 各费用模板导出方法
        /// </summary>
        /// <typeparam name="T">实体类类型</typeparam>
        /// <param name="sheet">工作表</param>
        /// <param name="LBdtHelplinetoshow">页面对象</param>
        /// <param name="ishavedetails">是否具体明细项目</param>
        /// <returns></returns>
        public bool GetFYsExcelReport<T>(ref Microsoft.Office.Interop.Word.Table sheet, SortedBindingList<T> LBdtHelplinetoshow, bool ishavedetails) where T : Csla.BusinessBase<T>, ICGSBGTBase, ICGSBGTBaseForExcel
        {
            // Shared exporter for any cost type that implements the two report interfaces; it
            // keeps the list in the order the caller passed and fills a 7-column layout.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("子项目相关信息为空!");
                }

                Microsoft.Office.Interop.Word.Table ASheet = sheet;
                this.GetFYMXExcelHead(ASheet, isallyear: false);
                // Window 7 to 9 reserves two rows; items beyond two are inserted at row 7.
                this._linestartrowindex = 7;
                this._lineendrowindex = 9;
                int listRow = _lineendrowindex;
                #region
                // No ApplySort call here, so rows come out in the order the caller's
                // SortedBindingList already presents.
                SortedBindingList<T> LBdtHL = LBdtHelplinetoshow;
                if (LBdtHL != null && LBdtHL.Count > 0)
                {
                    int CountLine = LBdtHL.Count - (_lineendrowindex - _linestartrowindex);
                    if (CountLine > 0)
                    {
                        this.InsertRows(ASheet, _linestartrowindex, CountLine);
                    }
                    listRow = _linestartrowindex;
                    //序号
                    int MXXH = 1;

                    for (int li = 0; li < LBdtHL.Count; li++)
                    {
                        int col_num = 1;
                        string XH = "";
                        var _Bg = LBdtHL[li];
                        // Category rows: with ishavedetails the sequence cell shows the category's
                        // Remark, otherwise it is cleared.
                        if (_Bg.IsClassify)//分类
                        {
                            XH = ishavedetails ? _Bg.Remark : "";
                            FundSetCellValue(ASheet, listRow, col_num, XH, true, false, false);//序号
                            col_num++;
                            //最后一行加粗
                            if (li == LBdtHL.Count - 1)
                            {
                                // The final row, when it is a category row, keeps the cell's
                                // existing alignment; every earlier category name is forced left
                                // through the isleft overload.
                                FundSetCellValue(ASheet, listRow, col_num, _Bg.Name, true, issetwidth: false, iscenter: false);//名称
                            }
                            else
                            {
                                // The isleft overload sets left alignment before the value is
                                // written, so a category name does not inherit an alignment from
                                // the pre-built table.
                                FundSetCellValue(ASheet, listRow, col_num, _Bg.Name, true, issetwidth: false, iscenter: false, isleft: true);//名称
                            }
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//测度
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//规格型技术要求
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//单价
                            col_num++;
                            // The category total sits in column 6, in bold, the same column that
                            // detail rows use for Budget.
                            FundSetCellValue(ASheet, listRow, col_num, GetStrFromDecimal(_Bg.Price), true, false, false);//单价
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//备注                            							
                        }
                        else//相关预算信息
                        {
                            // Detail rows are numbered 1, 2, 3… only when ishavedetails is false;
                            // in detail mode the category Remark carries the numbering instead.
                            XH = ishavedetails ? "" : (MXXH++).ToString();
                            FundSetCellValue(ASheet, listRow, col_num, XH, false, false, false);//序号
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _Bg.Name, false, false, false);//名称
                            col_num++;
                            // MeasurementUnits is turned into text with ToString before the write,
                            // so its own ToString decides what appears in column 3.
                            FundSetCellValue(ASheet, listRow, col_num, _Bg.MeasurementUnits.ToString(), false, false, false);//测度
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _Bg.Price, false, false, false);//规格型技术要求
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _Bg.Number, false, false, false);//单价
                            col_num++;
                            // Budget is formatted with two decimals, and zero is shown as a blank
                            // cell.
                            FundSetCellValue(ASheet, listRow, col_num, GetStrFromDecimal(_Bg.Budget), false, false, false);//单价
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _Bg.Remark, false, false, false);//备注
                            col_num++;
                        }

                        listRow++;
                    }
                }
                #endregion
                listRow++;
                this.FundSetCellValue(ASheet, listRow, 1, "预算编制人：" + _prjbgt.CompilePerson, isbold: false, issetwidth: false, iscenter: false);
                this.FundSetCellValue(ASheet, listRow, 2, "预算审核人：" + _prjbgt.CheckPerson, isbold: false, issetwidth: false, iscenter: false);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }
        /// <summary>
        /// 输出差旅费导出
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        public bool GetCHLFExcelReport(ref Microsoft.Office.Interop.Word.Table sheet, Budget_CHLFs LBdtHelplinetoshow)
        {
            // Fills the travel-cost table with 16 columns per row, sorted by Sequence, then a
            // blank row and the signatures.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("子项目差旅费为空!");
                }

                Microsoft.Office.Interop.Word.Table ASheet = sheet;
                Budget_CHLFs LBdtHL = LBdtHelplinetoshow;
                this.GetFYMXExcelHead(ASheet, isallyear: false);
                // Window 9 to 11 reserves two data rows; extra rows are inserted at row 9.
                this._linestartrowindex = 9;
                this._lineendrowindex = 11;
                int listRow = _lineendrowindex;
                #region
                SortedBindingList<Budget_CHLF> SBLBdt_CHLF = new SortedBindingList<Budget_CHLF>(LBdtHL);
                // The sort runs before the counts are taken, but sorting does not change Count, so
                // the number of inserted rows depends only on how many items there are.
                SBLBdt_CHLF.ApplySort("Sequence", System.ComponentModel.ListSortDirection.Ascending);
                if (SBLBdt_CHLF != null && SBLBdt_CHLF.Count > 0)
                {
                    int CountLine = SBLBdt_CHLF.Count - (_lineendrowindex - _linestartrowindex);
                    if (CountLine > 0)
                    {
                        this.InsertRows(ASheet, _linestartrowindex, CountLine);
                    }
                    listRow = _linestartrowindex;
                    //序号
                    int MXXH = 1;
                    foreach (Budget_CHLF _CHLF in SBLBdt_CHLF)
                    {
                        int col_num = 1;
                        if (_CHLF.IsClassify)
                        {
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//序号
                            col_num++;
                            // Category rows show their CCLC in bold in column 2 and the Other
                            // total in bold in column 7; the remaining 14 cells are cleared.
                            FundSetCellValue(ASheet, listRow, col_num, _CHLF.CCLC, true, false, false);//出差路程
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//出差人姓名
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//出差人姓名
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//出差人姓名
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//出差人姓名
                            col_num++;
                            // Column 7 is where detail rows print their Budget, so a category's
                            // Other value lines up under its items' budgets.
                            FundSetCellValue(ASheet, listRow, col_num, GetStrFromDecimal(_CHLF.Other), true, false, false);//其他
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//预算
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//已修改
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//异地交通费标准
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//住宿费
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//住宿费 
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//补助费
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//补助费
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//其他
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//备注
                            col_num++;
                        }
                        else
                        {
                            // Detail rows carry 16 values in order: number, CCLC, CCBYXSM, CCZYNR,
                            // Days, PersonNum, Budget, CSJJTF, then the three standard/amount
                            // pairs ZSF, HSF and GZF, Other and Remark.
                            FundSetCellValue(ASheet, listRow, col_num, MXXH++.ToString(), issetwidth: false, iscenter: false);//序号
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _CHLF.CCLC, issetwidth: false, iscenter: false);//出差路程
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _CHLF.CCBYXSM, issetwidth: false, iscenter: false);//出差人姓名
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _CHLF.CCZYNR, issetwidth: false, iscenter: false);//出差人姓名
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _CHLF.Days.ToString(), issetwidth: false, iscenter: false);//出差人姓名
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _CHLF.PersonNum.ToString(), issetwidth: false, iscenter: false);//出差人姓名
                            col_num++;
                            // Budget is the only detail amount formatted through
                            // GetStrFromDecimal; the other money fields go in unformatted and
                            // follow FundSetCellValue's type rules.
                            FundSetCellValue(ASheet, listRow, col_num, GetStrFromDecimal(_CHLF.Budget), issetwidth: false, iscenter: false);//其他
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _CHLF.CSJJTF.ToString(), issetwidth: false, iscenter: false);//预算
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _CHLF.ZSFZCBZ, issetwidth: false, iscenter: false);//已修改
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _CHLF.ZSFJE, issetwidth: false, iscenter: false);//异地交通费标准
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _CHLF.HSFZCBZ, issetwidth: false, iscenter: false);//住宿费
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _CHLF.HSFJE, issetwidth: false, iscenter: false);//住宿费 
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _CHLF.GZFZCBZ, issetwidth: false, iscenter: false);//补助费
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _CHLF.GZFJE, issetwidth: false, iscenter: false);//补助费
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _CHLF.Other, issetwidth: false, iscenter: false);//其他
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _CHLF.Remark, issetwidth: false, iscenter: false);//备注
                            col_num++;
                        }
                        listRow++;
                    }
                }
                #endregion
                listRow++;
                this.FundSetCellValue(ASheet, listRow, 1, "预算编制人：" + _prjbgt.CompilePerson, isbold: false, issetwidth: false, iscenter: false);
                this.FundSetCellValue(ASheet, listRow, 2, "预算审核人：" + _prjbgt.CheckPerson, isbold: false, issetwidth: false, iscenter: false);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }

        /// <summary>
        /// 生成会议费报表
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        public bool GetHYFExcelReport(ref Microsoft.Office.Interop.Word.Table sheet, Budget_HYFs LBdtHelplinetoshow)
        {
            // Fills the meeting-cost table with 16 columns; unlike the travel report, no sort is
            // applied, so the collection's order is kept.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("子项目会议费为空!");
                }

                Microsoft.Office.Interop.Word.Table ASheet = sheet;
                Budget_HYFs LBdtHL = LBdtHelplinetoshow;
                this.GetFYMXExcelHead(ASheet, isallyear: false);
                this._linestartrowindex = 9;
                this._lineendrowindex = 11;
                int listRow = _lineendrowindex;
                #region
                // Built without ApplySort, this view only gives indexed access to the items in
                // their original order.
                SortedBindingList<Budget_HYF> SBLBdt_HYF = new SortedBindingList<Budget_HYF>(LBdtHL);
                if (SBLBdt_HYF != null && SBLBdt_HYF.Count > 0)
                {
                    int CountLine = SBLBdt_HYF.Count - (_lineendrowindex - _linestartrowindex);
                    if (CountLine > 0)
                    {
                        this.InsertRows(ASheet, _linestartrowindex, CountLine);
                    }
                    listRow = _linestartrowindex;

                    for (int i = 0; i < SBLBdt_HYF.Count; i++)
                    {
                        var _HYF = SBLBdt_HYF[i];
                        int col_num = 1;
                        if (_HYF.IsClassify)
                        {
                            // The category's Remark goes into the sequence column in bold; detail
                            // rows get no number at all.
                            FundSetCellValue(ASheet, listRow, col_num, _HYF.Remark, true, false, false);//序号
                            col_num++;
                            //最后一行加粗
                            if (i == SBLBdt_HYF.Count - 1)
                            {
                                // Only the final row keeps the cell's own alignment; earlier
                                // category names are forced left through the isleft overload.
                                FundSetCellValue(ASheet, listRow, col_num, _HYF.HYMC, true, issetwidth: false, iscenter: false);//会议名称
                            }
                            else
                            {
                                FundSetCellValue(ASheet, listRow, col_num, _HYF.HYMC, true, issetwidth: false, iscenter: false, isleft: true);//会议名称
                            }
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//会议目的及内容
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//会议编号
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//时间
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//参会人员
                            col_num++;
                            // The category Other total is written without bold, because isbold is
                            // left at its default false in this call.
                            FundSetCellValue(ASheet, listRow, col_num, GetStrFromDecimal(_HYF.Other), issetwidth: false, iscenter: false);//其他
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//预算
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//已修改
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//住宿费标准
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//住宿费
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//会议费标准
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//会议费
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//交通费
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//场地租金
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//资料费
                            col_num++;
                        }
                        else
                        {
                            // Detail rows clear the sequence cell, then fill meeting name,
                            // purpose, content, days, attendees and the formatted Budget in
                            // columns 2 to 7.
                            FundSetCellValue(ASheet, listRow, col_num++, "", false, false, false);//序号
                            FundSetCellValue(ASheet, listRow, col_num++, _HYF.HYMC, false, false, false);//会议名称
                            FundSetCellValue(ASheet, listRow, col_num++, _HYF.HYBYXSM, false, false, false);//会议目的及内容
                            FundSetCellValue(ASheet, listRow, col_num++, _HYF.HYZYNR, false, false, false);//会议编号
                            FundSetCellValue(ASheet, listRow, col_num++, _HYF.Days.ToString(), false, false, false);//时间                       
                            FundSetCellValue(ASheet, listRow, col_num++, _HYF.PersonNum.ToString(), false, false, false);//参会人员
                            FundSetCellValue(ASheet, listRow, col_num++, GetStrFromDecimal(_HYF.Budget), false, false, false);//预算                          
                            // Columns 8 to 16 take the accommodation and meeting standard/amount
                            // pairs, transport, venue, materials, Other and Remark, all
                            // unformatted.
                            FundSetCellValue(ASheet, listRow, col_num++, _HYF.ZSFZCBZ, false, false, false);//住宿费标准
                            FundSetCellValue(ASheet, listRow, col_num++, _HYF.ZSFJE, false, false, false);//住宿费
                            FundSetCellValue(ASheet, listRow, col_num++, _HYF.HSFZCBZ, false, false, false);//会议费标准
                            FundSetCellValue(ASheet, listRow, col_num++, _HYF.HSFJE, false, false, false);//会议费
                            FundSetCellValue(ASheet, listRow, col_num++, _HYF.JTF, false, false, false);//交通费
                            FundSetCellValue(ASheet, listRow, col_num++, _HYF.CDZJ, false, false, false);//场地租金
                            FundSetCellValue(ASheet, listRow, col_num++, _HYF.ZLF, false, false, false);//资料费
                            FundSetCellValue(ASheet, listRow, col_num++, _HYF.Other, false, false, false);//其他
                            FundSetCellValue(ASheet, listRow, col_num++, _HYF.Remark, false, false, false);//备注
                        }
                        listRow++;
                    }
                }
                #endregion
                listRow++;
                this.FundSetCellValue(ASheet, listRow, 1, "预算编制人：" + _prjbgt.CompilePerson, isbold: false, issetwidth: false, iscenter: false);
                this.FundSetCellValue(ASheet, listRow, 2, "预算审核人：" + _prjbgt.CheckPerson, isbold: false, issetwidth: false, iscenter: false);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }

        /// <summary>
        /// 导出劳务费
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        public bool GetLWFExcelReport(ref Microsoft.Office.Interop.Word.Table sheet, Budget_LWFs LBdtHelplinetoshow)
        {
            // Fills the labour-cost table with 8 columns in the collection's order; the layout
            // matches the equipment report, with different detail fields.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("子项目劳务费为空!");
                }

                Microsoft.Office.Interop.Word.Table ASheet = sheet;
                Budget_LWFs LBdtHL = LBdtHelplinetoshow;
                this.GetFYMXExcelHead(ASheet, isallyear: false);
                this._linestartrowindex = 7;
                this._lineendrowindex = 9;
                int listRow = _lineendrowindex;
                #region
                // No ApplySort call, so rows keep the order in which the collection holds them.
                SortedBindingList<Budget_LWF> SBLBdt_LWF = new SortedBindingList<Budget_LWF>(LBdtHL);
                if (SBLBdt_LWF != null && SBLBdt_LWF.Count > 0)
                {
                    int CountLine = SBLBdt_LWF.Count - (_lineendrowindex - _linestartrowindex);
                    if (CountLine > 0)
                    {
                        this.InsertRows(ASheet, _linestartrowindex, CountLine);
                    }
                    listRow = _linestartrowindex;

                    for (int i = 0; i < SBLBdt_LWF.Count; i++)
                    {
                        var _LWF = SBLBdt_LWF[i];
                        int col_num = 1;
                        // Category rows: bold Remark in column 1, bold name in column 2
                        // (left-aligned unless it is the last row), bold Price total in column 7,
                        // and the other cells cleared.
                        if (_LWF.IsClassify)
                        {
                            FundSetCellValue(ASheet, listRow, col_num, _LWF.Remark, true, false, false);//序号
                            col_num++;
                            //最后一行加粗
                            if (i == SBLBdt_LWF.Count - 1)
                            {
                                FundSetCellValue(ASheet, listRow, col_num, _LWF.Name, true, issetwidth: false, iscenter: false);//名称
                            }
                            else
                            {
                                FundSetCellValue(ASheet, listRow, col_num, _LWF.Name, true, issetwidth: false, iscenter: false, isleft: true);//名称
                            }
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//服务内容
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//技术
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//工作量
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//测度和标准
                            col_num++;
                            // The category's Price value sits in column 7, the same column that
                            // detail rows use for their formatted Budget.
                            FundSetCellValue(ASheet, listRow, col_num, GetStrFromDecimal(_LWF.Price), true, false, false);//预算
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//备注                            							
                        }
                        else
                        {
                            // Detail rows leave the sequence cell empty and write Name, FWNR,
                            // ZCYQ, Number and ZCBZ into columns 2 to 6.
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//序号
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _LWF.Name, false, false, false);//名称
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _LWF.FWNR, false, false, false);//服务内容
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _LWF.ZCYQ, false, false, false);//技术
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _LWF.Number, false, false, false);//技术
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _LWF.ZCBZ, false, false, false);//工作量
                            col_num++;
                            // Budget is the only formatted amount on a detail row; Remark follows
                            // it in column 8.
                            FundSetCellValue(ASheet, listRow, col_num, GetStrFromDecimal(_LWF.Budget), false, false, false);//测度和标准
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _LWF.Remark, false, false, false);//预算
                            col_num++;
                        }
                        listRow++;
                    }
                }
                #endregion
                listRow++;
                this.FundSetCellValue(ASheet, listRow, 1, "预算编制人：" + _prjbgt.CompilePerson, isbold: false, issetwidth: false, iscenter: false);
                this.FundSetCellValue(ASheet, listRow, 2, "预算审核人：" + _prjbgt.CheckPerson, isbold: false, issetwidth: false, iscenter: false);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }

        /// <summary>
        /// 导出委托业务费
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        public bool GetWTYWFExcelReport(ref Microsoft.Office.Interop.Word.Table sheet, Budget_WTYWFs LBdtHelplinetoshow)
        {
            // Fills the commissioned-work table with 9 columns in the collection's order, with
            // totals in column 8.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("子项目委托业务费为空!");
                }

                Microsoft.Office.Interop.Word.Table ASheet = sheet;
                Budget_WTYWFs LBdtHL = LBdtHelplinetoshow;
                this.GetFYMXExcelHead(ASheet, isallyear: false);
                // Window 8 to 10 reserves two data rows; extra rows are inserted at row 8.
                this._linestartrowindex = 8;
                this._lineendrowindex = 10;
                int listRow = _lineendrowindex;
                #region
                SortedBindingList<Budget_WTYWF> SBLBdt_WTYWF = new SortedBindingList<Budget_WTYWF>(LBdtHL);
                if (SBLBdt_WTYWF != null && SBLBdt_WTYWF.Count > 0)
                {
                    int CountLine = SBLBdt_WTYWF.Count - (_lineendrowindex - _linestartrowindex);
                    if (CountLine > 0)
                    {
                        this.InsertRows(ASheet, _linestartrowindex, CountLine);
                    }
                    listRow = _linestartrowindex;
                    for (int i = 0; i < SBLBdt_WTYWF.Count; i++)
                    {
                        var _WTYWF = SBLBdt_WTYWF[i];
                        int col_num = 1;
                        if (_WTYWF.IsClassify)
                        {
                            // Category rows put the bold Remark in column 1, the name in column 2,
                            // clear columns 3 to 7 and 9, and put the bold Price total in column
                            // 8.
                            FundSetCellValue(ASheet, listRow, col_num, _WTYWF.Remark, true, false, false);//序号
                            col_num++;
                            //最后一行加粗
                            if (i == SBLBdt_WTYWF.Count - 1)
                            {
                                FundSetCellValue(ASheet, listRow, col_num, _WTYWF.Name, true, issetwidth: false, iscenter: false);//名称
                            }
                            else
                            {
                                FundSetCellValue(ASheet, listRow, col_num, _WTYWF.Name, true, issetwidth: false, iscenter: false, isleft: true);//名称
                            }
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//委托业务名称
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//委托业务单位
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//数量
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//工作量
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//工作量
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, GetStrFromDecimal(_WTYWF.Price), true, false, false);//预算
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//备注                            							
                        }
                        else
                        {
                            // Detail columns run: empty sequence, Name, WTYWNR, WTYWCDDW,
                            // MeasurementUnits, Price, WXGZL, formatted Budget in column 8, then
                            // Remark.
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//序号
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _WTYWF.Name, false, false, false);//名称
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _WTYWF.WTYWNR, false, false, false);//委托业务内容
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _WTYWF.WTYWCDDW, false, false, false);//委托业务承担单位
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _WTYWF.MeasurementUnits, false, false, false);//数量
                            col_num++;
                            // Price is passed unformatted, so a decimal here loses trailing zeros
                            // and a zero leaves the cell's existing text in place.
                            FundSetCellValue(ASheet, listRow, col_num, _WTYWF.Price, false, false, false);//工作零
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _WTYWF.WXGZL, false, false, false);//工作量
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, GetStrFromDecimal(_WTYWF.Budget), false, false, false);//预算
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _WTYWF.Remark, false, false, false);//备注
                            col_num++;
                        }
                        listRow++;
                    }
                }
                #endregion
                listRow++;
                this.FundSetCellValue(ASheet, listRow, 1, "预算编制人：" + _prjbgt.CompilePerson, isbold: false, issetwidth: false, iscenter: false);
                this.FundSetCellValue(ASheet, listRow, 2, "预算审核人：" + _prjbgt.CheckPerson, isbold: false, issetwidth: false, iscenter: false);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }

        /// <summary>
        /// 导出设备购置费
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        public bool GetSBGZFExcelReport(ref Microsoft.Office.Interop.Word.Table sheet, Budget_SBGZFs LBdtHelplinetoshow)
        {
            // Fills the equipment-purchase table with 8 columns in the collection's order, with
            // totals in column 7.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("子项目设备购置费为空!");
                }

                Microsoft.Office.Interop.Word.Table ASheet = sheet;
                Budget_SBGZFs LBdtHL = LBdtHelplinetoshow;
                this.GetFYMXExcelHead(ASheet, isallyear: false);
                // Window 7 to 9 reserves two data rows; extra rows are inserted at row 7.
                this._linestartrowindex = 7;
                this._lineendrowindex = 9;
                int listRow = _lineendrowindex;
                #region
                SortedBindingList<Budget_SBGZF> SBLBdt_SBGZF = new SortedBindingList<Budget_SBGZF>(LBdtHL);
                if (SBLBdt_SBGZF != null && SBLBdt_SBGZF.Count > 0)
                {
                    int CountLine = SBLBdt_SBGZF.Count - (_lineendrowindex - _linestartrowindex);
                    if (CountLine > 0)
                    {
                        this.InsertRows(ASheet, _linestartrowindex, CountLine);
                    }
                    listRow = _linestartrowindex;

                    for (int i = 0; i < SBLBdt_SBGZF.Count; i++)
                    {
                        var _SBGZF = SBLBdt_SBGZF[i];
                        int col_num = 1;
                        if (_SBGZF.IsClassify)
                        {
                            // Category rows: bold Remark, bold name (left-aligned unless last),
                            // bold Price total in column 7, other cells cleared.
                            FundSetCellValue(ASheet, listRow, col_num, _SBGZF.Remark, true, false, false);//序号
                            col_num++;
                            //最后一行加粗
                            if (i == SBLBdt_SBGZF.Count - 1)
                            {
                                FundSetCellValue(ASheet, listRow, col_num, _SBGZF.Name, true, issetwidth: false, iscenter: false);//名称
                            }
                            else
                            {
                                FundSetCellValue(ASheet, listRow, col_num, _SBGZF.Name, true, issetwidth: false, iscenter: false, isleft: true);//名称
                            }
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//服务内容
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//技术
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//工作量
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//测度和标准
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, GetStrFromDecimal(_SBGZF.Price), true, false, false);//预算
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//备注                            							
                        }
                        else
                        {
                            // Detail rows leave the sequence cell empty and put Name, Price,
                            // Number, SYSJ and NZJL in columns 2 to 6, then the formatted Budget
                            // and Remark.
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//序号
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _SBGZF.Name, false, false, false);//名称
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _SBGZF.Price, false, false, false);//服务内容
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _SBGZF.Number, false, false, false);//技术
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _SBGZF.SYSJ, false, false, false);//工作量
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _SBGZF.NZJL, false, false, false);//工作量
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, GetStrFromDecimal(_SBGZF.Budget), false, false, false);//预算
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _SBGZF.Remark, false, false, false);//备注
                            col_num++;
                        }
                        listRow++;
                    }
                }
                #endregion
                listRow++;
                this.FundSetCellValue(ASheet, listRow, 1, "预算编制人：" + _prjbgt.CompilePerson, isbold: false, issetwidth: false, iscenter: false);
                this.FundSetCellValue(ASheet, listRow, 2, "预算审核人：" + _prjbgt.CheckPerson, isbold: false, issetwidth: false, iscenter: false);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }
        /// <summary>
        /// 输出维修费
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        public bool GetWXFExcelReport(ref Microsoft.Office.Interop.Word.Table sheet, Budget_WXFs LBdtHelplinetoshow)
        {
            // Fills the maintenance-cost table with 9 columns, sorted by Sequence, numbering
            // detail rows only.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("子项目维修费为空!");
                }

                Microsoft.Office.Interop.Word.Table ASheet = sheet;
                Budget_WXFs LBdtHL = LBdtHelplinetoshow;
                this.GetFYMXExcelHead(ASheet, isallyear: false);
                this._linestartrowindex = 7;
                this._lineendrowindex = 9;
                int listRow = _lineendrowindex;
                #region
                SortedBindingList<Budget_WXF> SBLBdt_WXF = new SortedBindingList<Budget_WXF>(LBdtHL);
                // The sort by Sequence runs before rows are counted and written, so numbering
                // follows Sequence order.
                SBLBdt_WXF.ApplySort("Sequence", System.ComponentModel.ListSortDirection.Ascending);
                if (SBLBdt_WXF != null && SBLBdt_WXF.Count > 0)
                {
                    int CountLine = SBLBdt_WXF.Count - (_lineendrowindex - _linestartrowindex);
                    if (CountLine > 0)
                    {
                        this.InsertRows(ASheet, _linestartrowindex, CountLine);
                    }
                    listRow = _linestartrowindex;
                    //序号
                    int MXXH = 1;

                    foreach (Budget_WXF _WXF in SBLBdt_WXF)
                    {
                        int col_num = 1;
                        if (_WXF.IsClassify)
                        {
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//序号
                            col_num++;
                            // Category rows leave the number cell empty, show the bold name, and
                            // put the bold Price total in column 8, under the detail rows' Budget.
                            FundSetCellValue(ASheet, listRow, col_num, _WXF.Name, true, false, false);//维修名称
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//维修保养说明
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//主要技术要求
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//维修工作计划
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//单价
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//数量
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, GetStrFromDecimal(_WXF.Price), true, false, false);//预算
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//备注                            							
                        }
                        else
                        {
                            // MXXH numbers only detail rows and does not restart at a new
                            // category.
                            FundSetCellValue(ASheet, listRow, col_num, MXXH++.ToString(), issetwidth: false, iscenter: false);//序号
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _WXF.Name, issetwidth: false, iscenter: false);//维修名称
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _WXF.WXBYXSM, issetwidth: false, iscenter: false);//维修保养说明
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _WXF.ZYJSYQ, issetwidth: false, iscenter: false);//主要技术要求
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _WXF.WXGZJH, issetwidth: false, iscenter: false);//维修工作计划
                            col_num++;
                            // Price and Number go in unformatted, while Budget in column 8 is
                            // formatted with two decimals.
                            FundSetCellValue(ASheet, listRow, col_num, _WXF.Price, issetwidth: false, iscenter: false);//单价
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _WXF.Number, issetwidth: false, iscenter: false);//数量
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, GetStrFromDecimal(_WXF.Budget), issetwidth: false, iscenter: false);//预算
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _WXF.Remark, issetwidth: false, iscenter: false);//备注
                            col_num++;

                        }
                        listRow++;
                    }
                }
                #endregion
                listRow++;
                this.FundSetCellValue(ASheet, listRow, 1, "预算编制人：" + _prjbgt.CompilePerson, isbold: false, issetwidth: false, iscenter: false);
                this.FundSetCellValue(ASheet, listRow, 2, "预算审核人：" + _prjbgt.CheckPerson, isbold: false, issetwidth: false, iscenter: false);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }

        /// <summary>
        /// 输出其他费
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        public bool GetQTFExcelReport(ref Microsoft.Office.Interop.Word.Table sheet, Budget_QTFs LBdtHelplinetoshow)
        {
            // Fills the other-cost table with 9 columns in the collection's order, with one
            // special case for a single category code.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("子项目其他费为空!");
                }

                Microsoft.Office.Interop.Word.Table ASheet = sheet;
                Budget_QTFs LBdtHL = LBdtHelplinetoshow;
                this.GetFYMXExcelHead(ASheet, isallyear: false);
                // Window 8 to 10 reserves two data rows; extra rows are inserted at row 8.
                this._linestartrowindex = 8;
                this._lineendrowindex = 10;
                int listRow = _lineendrowindex;
                #region
                SortedBindingList<Budget_QTF> SBLBdt_QTF = new SortedBindingList<Budget_QTF>(LBdtHL);
                if (SBLBdt_QTF != null && SBLBdt_QTF.Count > 0)
                {
                    int CountLine = SBLBdt_QTF.Count - (_lineendrowindex - _linestartrowindex);
                    if (CountLine > 0)
                    {
                        this.InsertRows(ASheet, _linestartrowindex, CountLine);
                    }
                    listRow = _linestartrowindex;
                    for (int i = 0; i < SBLBdt_QTF.Count; i++)
                    {
                        var _QTF = SBLBdt_QTF[i];
                        int col_num = 1;
                        if (_QTF.IsClassify)
                        {
                            FundSetCellValue(ASheet, listRow, col_num, _QTF.Remark, true, false, false);//序号
                            col_num++;
                            //最后一行加粗
                            if (i == SBLBdt_QTF.Count - 1)
                            {
                                FundSetCellValue(ASheet, listRow, col_num, _QTF.Name, true, issetwidth: false, iscenter: false);//费用科目名称
                            }
                            else
                            {
                                FundSetCellValue(ASheet, listRow, col_num, _QTF.Name, true, issetwidth: false, iscenter: false, isleft: true);//费用科目名称
                            }
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//费用支出内容
                            col_num++;
                            // Only the category whose Classify equals CostDirectoryHelp.ZDFcode
                            // shows its ZYNRJCSYJ text, in bold in column 4; every other category
                            // clears that cell.
                            if (_QTF.Classify.Equals(CostDirectoryHelp.ZDFcode))//试制费
                            {
                                FundSetCellValue(ASheet, listRow, col_num, _QTF.ZYNRJCSYJ, true, false, false);//自研内容及测试验证
                            }
                            else
                            {
                                FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//自研内容及测试验证
                            }
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//测度
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//工作量
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//单价
                            col_num++;
                            // The bold category total in column 8 lines up with the detail rows'
                            // formatted Budget.
                            FundSetCellValue(ASheet, listRow, col_num, GetStrFromDecimal(_QTF.Price), true, false, false);//预算
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//备注                            							
                        }
                        else
                        {
                            // Detail rows leave the sequence cell empty and write Name, ZCBYXSM,
                            // ZYNRJCSYJ, MeasurementUnits, Price and GZL in columns 2 to 7.
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//序号
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _QTF.Name, false, false, false);//费用科目名称
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _QTF.ZCBYXSM, false, false, false);//费用支出内容
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _QTF.ZYNRJCSYJ, false, false, false);//自研内容及测试验证
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _QTF.MeasurementUnits, false, false, false);//测度
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _QTF.Price, false, false, false);//工作量
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _QTF.GZL, false, false, false);//单价
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, GetStrFromDecimal(_QTF.Budget), false, false, false);//预算
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _QTF.Remark, false, false, false);//备注
                            col_num++;
                        }
                        listRow++;
                    }
                }
                #endregion
                listRow++;
                this.FundSetCellValue(ASheet, listRow, 1, "预算编制人：" + _prjbgt.CompilePerson, isbold: false, issetwidth: false, iscenter: false);
                this.FundSetCellValue(ASheet, listRow, 2, "预算审核人：" + _prjbgt.CheckPerson, isbold: false, issetwidth: false, iscenter: false);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }

        /// <summary>
        /// 导出出国费
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        public bool GetCGFExcelReport(ref Microsoft.Office.Interop.Word.Table sheet, Budget_CGFs LBdtHelplinetoshow)
        {
            // Fills the overseas-travel table with 15 columns, sorted by Sequence; the layout
            // matches the travel report except that detail rows have no Other column.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("子项目出国费为空!");
                }

                Microsoft.Office.Interop.Word.Table ASheet = sheet;
                Budget_CGFs LBdtHL = LBdtHelplinetoshow;
                this.GetFYMXExcelHead(ASheet, isallyear: false);
                // Window 9 to 11 reserves two data rows; extra rows are inserted at row 9.
                this._linestartrowindex = 9;
                this._lineendrowindex = 11;
                int listRow = _lineendrowindex;
                #region
                SortedBindingList<Budget_CGF> SBLBdt_CGF = new SortedBindingList<Budget_CGF>(LBdtHL);
                SBLBdt_CGF.ApplySort("Sequence", System.ComponentModel.ListSortDirection.Ascending);
                if (SBLBdt_CGF != null && SBLBdt_CGF.Count > 0)
                {
                    int CountLine = SBLBdt_CGF.Count - (_lineendrowindex - _linestartrowindex);
                    if (CountLine > 0)
                    {
                        this.InsertRows(ASheet, _linestartrowindex, CountLine);
                    }
                    listRow = _linestartrowindex;
                    //序号
                    int MXXH = 1;

                    foreach (Budget_CGF _CGF in SBLBdt_CGF)
                    {
                        int col_num = 1;
                        if (_CGF.IsClassify)
                        {
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//序号
                            col_num++;
                            // Category rows show their CCLC in bold in column 2 and the Other
                            // total in bold in column 7, and clear the other 13 cells.
                            FundSetCellValue(ASheet, listRow, col_num, _CGF.CCLC, true, false, false);//出差路程
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//出差人姓名
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//出差人姓名
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//出差人姓名
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//出差人姓名
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, GetStrFromDecimal(_CGF.Other), true, false, false);//其他
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//预算
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//已修改
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//异地交通费标准
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//住宿费
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//住宿费 
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//补助费
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//补助费
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//备注
                            col_num++;
                        }
                        else
                        {
                            // Detail rows: number, CCLC, CCBYXSM, CCZYNR, Days, PersonNum,
                            // formatted Budget, CSJJTF, the ZSF, HSF and GZF standard/amount
                            // pairs, and Remark in column 15.
                            FundSetCellValue(ASheet, listRow, col_num, MXXH++.ToString(), issetwidth: false, iscenter: false);//序号
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _CGF.CCLC, issetwidth: false, iscenter: false);//出差路程
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _CGF.CCBYXSM, issetwidth: false, iscenter: false);//出差人姓名
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _CGF.CCZYNR, issetwidth: false, iscenter: false);//出差人姓名
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _CGF.Days.ToString(), issetwidth: false, iscenter: false);//出差人姓名
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _CGF.PersonNum.ToString(), issetwidth: false, iscenter: false);//出差人姓名
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, GetStrFromDecimal(_CGF.Budget), issetwidth: false, iscenter: false);//其他
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _CGF.CSJJTF.ToString(), issetwidth: false, iscenter: false);//预算
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _CGF.ZSFZCBZ, issetwidth: false, iscenter: false);//已修改
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _CGF.ZSFJE, issetwidth: false, iscenter: false);//异地交通费标准
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _CGF.HSFZCBZ, issetwidth: false, iscenter: false);//住宿费
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _CGF.HSFJE, issetwidth: false, iscenter: false);//住宿费 
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _CGF.GZFZCBZ, issetwidth: false, iscenter: false);//补助费
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _CGF.GZFJE, issetwidth: false, iscenter: false);//补助费
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _CGF.Remark, issetwidth: false, iscenter: false);//备注
                            col_num++;
                        }
                        listRow++;
                    }
                }
                #endregion
                listRow++;
                this.FundSetCellValue(ASheet, listRow, 1, "预算编制人：" + _prjbgt.CompilePerson, isbold: false, issetwidth: false, iscenter: false);
                this.FundSetCellValue(ASheet, listRow, 2, "预算审核人：" + _prjbgt.CheckPerson, isbold: false, issetwidth: false, iscenter: false);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }

        /// <summary>
        /// 输出政府采购
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        public bool GetZFCGExcelReport(ref Microsoft.Office.Interop.Word.Table sheet, Budget_ZFCGs LBdtHelplinetoshow, bool ishavedetails = false)
        {
            // Fills the government-procurement table with 11 columns; ishavedetails switches both
            // the sorting and the numbering scheme.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    throw new ArgumentException("项目政采信息为空!");
                }

                Microsoft.Office.Interop.Word.Table ASheet = sheet;
                Budget_ZFCGs LBdtHL = LBdtHelplinetoshow;
                this.GetFYMXExcelHead(ASheet, isallyear: false);
                // Window 8 to 10 reserves two data rows; extra rows are inserted at row 8.
                this._linestartrowindex = 8;
                this._lineendrowindex = 10;
                int listRow = _lineendrowindex;
                #region
                SortedBindingList<Budget_ZFCG> SBLBdt_ZFCG = new SortedBindingList<Budget_ZFCG>(LBdtHL);
                // Rows are sorted by Sequence only in the numbered mode; with ishavedetails the
                // collection's own order is kept.
                if (!ishavedetails)
                {
                    SBLBdt_ZFCG.ApplySort("Sequence", System.ComponentModel.ListSortDirection.Ascending);
                }
                if (SBLBdt_ZFCG != null && SBLBdt_ZFCG.Count > 0)
                {
                    int CountLine = SBLBdt_ZFCG.Count - (_lineendrowindex - _linestartrowindex);
                    if (CountLine > 0)
                    {
                        this.InsertRows(ASheet, _linestartrowindex, CountLine);
                    }
                    listRow = _linestartrowindex;
                    //序号
                    int MXXH = 1;
                    foreach (Budget_ZFCG _ZFCG in SBLBdt_ZFCG)
                    {
                        int col_num = 1;
                        string xh = "";
                        if (_ZFCG.IsClassify)
                        {
                            // In detail mode the category row shows its Remark as the sequence and
                            // detail rows stay unnumbered; otherwise categories are unnumbered and
                            // detail rows count 1, 2, 3….
                            xh = ishavedetails ? _ZFCG.Remark : "";
                            FundSetCellValue(ASheet, listRow, col_num, xh, true, false, false);//序号
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _ZFCG.Name, true, false, false);//名称
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//采购项目所涉及的内容和工作条件的说明
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//采购项目所涉及的内容和工作条件的说明
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//采购项目所涉及的内容和工作条件的说明
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//表达工作量的测度单位
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//项目、课题研制过程中进行某项工作的总量
                            col_num++;
                            // The category's Price total goes in bold into column 8, the column
                            // where detail rows put their formatted Budget.
                            FundSetCellValue(ASheet, listRow, col_num, GetStrFromDecimal(_ZFCG.Price), true, false, false);//项目、课题研制单价
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//单位测度预算标准
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//备注
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, "", false, false, false);//备注
                            col_num++;
                        }
                        else
                        {
                            xh = ishavedetails ? "" : (MXXH++).ToString();
                            FundSetCellValue(ASheet, listRow, col_num, xh, false, false, false);//序号
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _ZFCG.Name, false, false, false);//采购项目名称
                            col_num++;
                            // Detail columns 3 to 7 take CD, SBXH, ZYJSXNZB, Price and Number
                            // unformatted.
                            FundSetCellValue(ASheet, listRow, col_num, _ZFCG.CD, false, false, false);//采购项目所涉及的内容和工作条件的说明
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _ZFCG.SBXH, false, false, false);//采购项目所涉及的内容和工作条件的说明
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _ZFCG.ZYJSXNZB, false, false, false);//采购项目所涉及的内容和工作条件的说明
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _ZFCG.Price, false, false, false);//表达工作量的测度单位
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _ZFCG.Number, false, false, false);//项目、课题研制过程中进行某项工作的总量
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, GetStrFromDecimal(_ZFCG.Budget), false, false, false);//项目、课题研制单价
                            col_num++;
                            // CZBK is printed through ToString, then QTZJ and Remark fill columns
                            // 10 and 11.
                            FundSetCellValue(ASheet, listRow, col_num, _ZFCG.CZBK.ToString(), false, false, false);//单位测度预算标准
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _ZFCG.QTZJ, false, false, false);//备注
                            col_num++;
                            FundSetCellValue(ASheet, listRow, col_num, _ZFCG.Remark, false, false, false);//备注
                            col_num++;

                        }
                        listRow++;
                    }
                }
                #endregion
                listRow++;
                this.FundSetCellValue(ASheet, listRow, 1, "预算编制人：" + _prjbgt.CompilePerson, isbold: false, issetwidth: false, iscenter: false);
                this.FundSetCellValue(ASheet, listRow, 2, "预算审核人：" + _prjbgt.CheckPerson, isbold: false, issetwidth: false, iscenter: false);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }

        #region 编制方法
        /// <summary>
        /// Adds rows one at a time through the Rows collection of the cell at (fromrow, 1); a zero
        /// or negative count leaves the loop without adding anything.
        /// </summary>
        public void InsertRows(Microsoft.Office.Interop.Word.Table table, int fromrow, int rows)
        {
            // Missing.Value fills the optional BeforeRow argument of Rows.Add, which interop takes
            // by reference.
            Object oMissing = System.Reflection.Missing.Value;
            for (int i = 0; i < rows; i++)
            {
                table.Cell(fromrow, 1).Range.Rows.Add(ref oMissing);
            }
        }

        /// <summary>
        /// Styles a cell range before its text is set. Bold is set on every call, on or off, while
        /// indent and alignment change only when their flag is true; otherwise the cell keeps what
        /// it had.
        /// </summary>
        private void GetCellStyle(Microsoft.Office.Interop.Word.Range range, bool isbold = false, bool issetwidth = false, bool iscenter = false)
        {
            range.Font.Bold = isbold ? 1 : 0;

            if (issetwidth)
            {
                // A 10-point first-line indent; float.Parse of the constant "10" gives 10.
                range.ParagraphFormat.FirstLineIndent = float.Parse("10");      // 首行缩进
            }
            if (iscenter)
            {
                //水平对齐方式  Center 
                range.ParagraphFormat.Alignment = Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphCenter;
            }
        }
        /// <summary>
        /// 赋值给单元格
        /// </summary>
        /// <param name="table"></param>
        /// <param name="row"></param>
        /// <param name="colum"></param>
        /// <param name="obj"></param>
        public void FundSetCellValue(Microsoft.Office.Interop.Word.Table table, int row, int colum, object obj, bool isbold = false, bool issetwidth = false, bool iscenter = false)
        {
            // Writes one value into a cell. A null value returns before any styling, so the cell
            // keeps its formatting and text. Otherwise the style is applied and the value is
            // turned into text by type: strings as they are, decimals through double, DateTimes in
            // long-date form, and anything else through ToString.
            try
            {
                if (obj == null)
                {
                    return;
                }
                // Styling comes first, so even a decimal zero that writes no text still changes
                // the cell's bold setting and alignment.
                GetCellStyle(table.Cell(row, colum).Range, isbold, issetwidth, iscenter);

                // Pre-formatted amounts from GetStrFromDecimal take this branch, so an empty
                // string clears the cell.
                if (obj is string)
                {
                    table.Cell(row, colum).Range.Text = (string)obj;
                }
                else if (obj is decimal?)
                {
                    // A boxed decimal matches decimal?. It is printed through double, so 1234.50m
                    // becomes the string "1234.50", parses to 1234.5 and is written as "1234.5",
                    // without trailing zeros.
                    double v_d = 0;
                    if (obj != null)//如果有预算问题
                    {
                        try
                        {
                            decimal dec = new decimal(0);
                            dec = (decimal)obj;
                            // Formatting and parsing both use the current culture, so the decimal
                            // separator round-trips; any failure becomes a FormatException.
                            v_d = double.Parse(dec.ToString());
                        }
                        catch (Exception)
                        {
                            throw new FormatException("数字格式转换出错！");
                        }
                    }
                    // A zero amount writes nothing, which leaves the cell's earlier text in place;
                    // this differs from an empty string, which clears it.
                    if (v_d != 0)//等于0的时候单元格为空
                    {
                        table.Cell(row, colum).Range.Text = v_d.ToString();
                    }
                }
                else if (obj is DateTime?)
                {
                    if (obj != null)
                    {
                        // "D" is the long date pattern of the current culture.
                        table.Cell(row, colum).Range.Text = ((DateTime)obj).ToString("D");//标准日期格式
                    }
                    else
                    {
                        table.Cell(row, colum).Range.Text = "";
                    }
                }
                else
                {
                    table.Cell(row, colum).Range.Text = obj == null ? "" : obj.ToString();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Sets left alignment, then delegates; because the other overload changes alignment only
        /// when iscenter is true, left alignment survives unless centering is asked for.
        /// </summary>
        public void FundSetCellValue(Microsoft.Office.Interop.Word.Table table, int row, int colum, object obj, bool isbold, bool issetwidth, bool iscenter, bool isleft)
        {
            table.Cell(row, colum).Range.ParagraphFormat.Alignment = Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphLeft;
            FundSetCellValue(table, row, colum, obj, isbold, issetwidth, iscenter);
        }
        #endregion
        #region 表头
        /// <summary>
        ///  //资金汇总表提取表头
        /// </summary>
        /// <param name="sheet1"></param>
        /// <param name="isallfy"></param>
        protected bool GetHZExcelHead(Microsoft.Office.Interop.Word.Table sheet1, bool isallfy, string standardversion = null)
        {
            // Writes the summary-table header: the budget year in row 3, then the project name and
            // start and end years in row 4.
            try
            {
                if (sheet1 == null)
                {
                    throw new ArgumentException("找不到模板文件！");
                }
                Microsoft.Office.Interop.Word.Table ASheet1 = sheet1;
                int rowindex = 3;
                // For a project year of 2024 this writes （2024年度） into row 3, column 1; the
                // post-increment moves rowindex to 4 for the next two cells.
                FundSetCellValue(ASheet1, rowindex++, 1, "（" + _prjbgt.TheYear.ToString()+ "年度）", issetwidth: false, iscenter: false);
                FundSetCellValue(ASheet1, rowindex, 1, "子项目名称：" + _prjbgt.ProjectName, issetwidth: false, iscenter: false);
                int colindex = 2;
                // Row 4, column 2 gets the start and end years in the form 起止年限：A年至B年.
                FundSetCellValue(ASheet1, rowindex, colindex, "起止年限：" + _prjbgt.StartYear.ToString() + "年至" + _prjbgt.EndYear.ToString() + "年", issetwidth: false, iscenter: false); //起止年限
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return true;
        }

        /// <summary>
        /// 费用明细提取表头
        /// </summary>
        /// <param name="sheet1"></param>
        /// <param name="isallyear"></param>
        protected bool GetFYMXExcelHead(Microsoft.Office.Interop.Word.Table sheet1, bool isallyear, string standardversion = null)
        {
            // Writes the cost-detail header: the year in row 3 and the project name in row 4, both
            // in column 1; unlike the summary header it writes no year range.
            try
            {
                if (sheet1 == null)
                {
                    throw new ArgumentException("找不到模板文件！");
                }
                Microsoft.Office.Interop.Word.Table ASheet1 = sheet1;
                int excelrow = 3;
                FundSetCellValue(ASheet1, excelrow++, 1, "（" + _prjbgt.TheYear.ToString() + "年度）", issetwidth: false, iscenter: false);
                FundSetCellValue(ASheet1, excelrow, 1, "子项目名称：" + _prjbgt.ProjectName, issetwidth: false, iscenter: false);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return true;
        }
        #endregion
        #region 方法
        /// <summary>
        /// Formats a money amount with two decimals: 1234.5 gives "1234.50" and -3 gives "-3.00".
        /// Zero gives an empty string, so the cell is cleared, or "0" when zeroisnull is false.
        /// </summary>
        private string GetStrFromDecimal(decimal number, bool zeroisnull = true)
        {
            // 0.00M compares equal to 0.0M, so any zero, whatever its scale, takes this branch.
            if (number == 0.0M)
            {
                if (!zeroisnull) return "0";
                return "";
            }
            // F2 rounds to two places in the current culture's format, so 2.345 becomes 2.35 with
            // midpoint rounding away from zero.
            return number.ToString("F2");
        }
        #endregion
    }
}
