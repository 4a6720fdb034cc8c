/*
 * Fills a copy of an Excel template with the cost tables of one ProjectBudget and saves it as a
 * workbook file. The constructor checks its arguments and starts a hidden Excel instance, which
 * creates a new workbook from the template. GetExcel then takes the worksheets by position one at
 * a time and passes each cost category's lines to a writer. Each writer inserts enough rows, fills
 * them cell by cell through FundSetCellValue and adds every line's Budget to a running-total
 * field. The summary sheet at index 1 is written last from those totals, and GetReportFile then
 * saves the file, releases the COM objects and quits Excel. If any step fails, the same release
 * runs before the error is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using BudgetCompile.Library.Help;
using System.ComponentModel;
using Csla;
using System.IO;
using System.Windows.Forms;
using Workbooks = Microsoft.Office.Interop.Excel.Workbooks;
using Excel = Microsoft.Office.Interop.Excel;
using System.Xml.Serialization;

namespace BudgetCompile.Library.ExportDocument
{
    /// <summary>
    /// Holds one Excel application, its workbook collection and one workbook for its whole life.
    /// The per-category totals are only ever added to, and GetReportFile releases the workbook and
    /// quits Excel, so each instance produces a single report.
    /// </summary>
    public class ConnextMSystemMSExcel
    {
        #region 字段
        /// <summary>
        /// 工作簿集合
        /// </summary>
        private Workbooks _workbooks = null;
        /// <summary>
        /// ExcelApplication对象
        /// </summary>
        private Excel.Application _ExcelApp = null;
        /// <summary>
        /// 工作簿
        /// </summary>
        private Excel._Workbook _workbook = null;
        /// <summary>
        /// 项目预算对象
        /// </summary>
        private ProjectBudget _ProjectBudget = null;
        /// <summary>
        /// 报表根目录
        /// </summary>
        private string _excelpathname = null;
        /// <summary>
        /// 模版EXCEL文件
        /// </summary>
        private string _ExcelTemplateFileName = null;
        /// <summary>
        /// 各费用项合计
        /// </summary>
        private decimal _1RYFBudget;
        /// <summary>
        /// Each of these totals is added to by the writer of its cost sheet, one line's Budget at a
        /// time. GetFirstExcelReport reads them once, in the order of their numeric prefixes, and
        /// writes them down column 2 from row 53.
        /// </summary>
        private decimal _2BGFBudget;
        private decimal _3YSFBudget;
        private decimal _4SDFBudget;
        private decimal _5YDFBudget;
        private decimal _6CHLFBudget;
        private decimal _7HYFBudget;
        private decimal _8WXFBudget;
        private decimal _9ZLFBudget;
        /// <summary>
        /// Filled through the ref argument of GetFYsExcelReport for the material-cost sheet, not by
        /// a dedicated writer.
        /// </summary>
        private decimal _10CLFBudget;
        private decimal _11WTYWFBudget;
        private decimal _12LWFBudget;
        private decimal _13CGFBudget;
        /// <summary>
        /// Filled through the ref argument of GetFYsExcelReport, but only from JTF lines classified
        /// exactly as "30231 公务用车运行维护费".
        /// </summary>
        private decimal _14GCFBudget;
        /// <summary>
        /// Takes the single amount from LPBgtSumHelp.GetZDF for the whole budget, not a sum over
        /// lines.
        /// </summary>
        private decimal _15ZDFBudget;
        /// <summary>
        /// Filled through the ref argument of GetFYsExcelReport from JTF lines classified exactly
        /// as "30239 其他交通工具运行维护".
        /// </summary>
        private decimal _16JTFBudget;
        /// <summary>
        /// GetSBGZFExcelReport adds to this total when it is called with isbangong true, and to
        /// _18ZYSBFBudget otherwise.
        /// </summary>
        private decimal _17BGSBFBudget;
        private decimal _18ZYSBFBudget;
        private decimal _19QTFBudget;
        /// <summary>
        /// Computed when the instance is created, from the directory of the running executable plus
        /// a fixed file name.
        /// </summary>
        private string xlstemfilename = System.Windows.Forms.Application.StartupPath + "\\123(12110214024).xls";
        /// <summary>
        /// Uses the WinForms file-dialog filter format, a description and a wildcard pattern
        /// separated by "|".
        /// </summary>
        private string openfiltername = "Excel2003文件|*.xls";

        /// <summary>
        /// 地勘费对应sheet表
        /// </summary>
        private string _FY1SheetName = "人员费";
        /// <summary>
        /// These names label template sheets. GetExcel finds sheets by position through GetSheet,
        /// so changing these strings does not change which sheet a writer fills.
        /// </summary>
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
        /// <summary>
        /// 以下两行仅用于需要明细费用的Excel模版
        /// </summary>
        private int _linestartrowindex = 11;
        /// <summary>
        /// Both values are replaced by startrow and endrow at the start of every writer before they
        /// are read, so the initial 11 and 13 do not reach any sheet.
        /// </summary>
        private int _lineendrowindex = 13;
        /// <summary>
        /// 临时变量可替代
        /// </summary>
        private int startrow = 3;
        /// <summary>
        /// The template keeps two blank data rows, rows 3 and 4 (startrow and endrow), and
        /// allblankrownum records that count. A writer inserts Count minus 2 extra rows at row 4
        /// before filling from row 3. For example, 5 lines give 3 inserted rows and fill rows 3 to
        /// 7. Classification lines count toward the insert but are not written, so they leave blank
        /// rows at the bottom.
        /// </summary>
        private int endrow = 4;
        private int allblankrownum = 2;

        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="p">项目预算</param>
        /// <param name="ExcelTemplateFile">报表模版文件</param>
        /// <param name="excelpathname">报表根目录</param>
        public ConnextMSystemMSExcel(ProjectBudget p, string ExcelTemplateFile, string excelpathname)
        {
            // The budget and template path are checked first. _ProjectBudget is assigned before
            // the output path is checked, but the exception stops the constructor in either case.
            if (p == null || string.IsNullOrEmpty(ExcelTemplateFile))
            {
                throw new ArgumentException("项目信息或模板目录为空!");
            }
            this._ProjectBudget = p;
            if (string.IsNullOrEmpty(excelpathname))
            {
                throw new ArgumentException("报表目录为空！");
            }
            this._excelpathname = excelpathname;
            this._ExcelTemplateFileName = ExcelTemplateFile;
            // The template's existence is checked before any Excel process is started, so a bad
            // path does not leave an Excel instance running.
            if (!File.Exists(this._ExcelTemplateFileName))
            {
                throw new ArgumentException(this._ExcelTemplateFileName + ",没有此文件！");
            }
            // From here on the instance owns live COM objects. Only GetExcel (in its catch) or
            // GetReportFile releases them and quits Excel.
            this.InitializeWorkbook();
        }
        #endregion

        #region  生成报表

        /// <summary>
        /// 生成报表并输出到指定目录
        /// </summary>
        public void GetExcel()
        {
            // One variable is reused for every worksheet. Each sheet is released with NAR before
            // the next GetSheet, so at most one worksheet reference is held at a time.
            Excel._Worksheet sheet;
            try
            {
                // The work-volume sheet at index 2 is filled only for budgets whose TheType is not
                // YILEI. Otherwise that sheet keeps its template contents.
                if (this._ProjectBudget.TheType != ProjectBudget.BudgetType.YILEI)
                {
                    sheet = this.GetSheet(2);
                    this.GetGZSDExcelReport(sheet, this._ProjectBudget);
                    this.NAR(sheet);
                }
                //人员费
                Budget_RYFs ryfs = this._ProjectBudget.RYFs;
                sheet = this.GetSheet(3);
                this.GetRYFExcelReport(sheet, ryfs);
                this.NAR(sheet);
                //办公费
                SortedBindingList<Budget_BGF> bgfs = new SortedBindingList<Budget_BGF>(this._ProjectBudget.BGFs);
                bgfs.ApplySort("Sequence", ListSortDirection.Ascending);
                sheet = this.GetSheet(4);
                // The ref argument makes GetFYsExcelReport add each written line's Budget directly
                // into _2BGFBudget.
                this.GetFYsExcelReport<Budget_BGF>(sheet, bgfs, false, ref this._2BGFBudget, 3);
                this.NAR(sheet);
                //印刷费
                SortedBindingList<Budget_YSF> ysfs = new SortedBindingList<Budget_YSF>(this._ProjectBudget.YSFs);
                ysfs.ApplySort("Sequence", ListSortDirection.Ascending);
                sheet = this.GetSheet(5);
                this.GetFYsExcelReport<Budget_YSF>(sheet, ysfs, true, ref this._3YSFBudget, 3);
                this.NAR(sheet);
                //水电费
                SortedBindingList<Budget_SDF> sdfs = new SortedBindingList<Budget_SDF>(this._ProjectBudget.SDFs);
                sdfs.ApplySort("Sequence", ListSortDirection.Ascending);
                sheet = this.GetSheet(6);
                this.GetFYsExcelReport<Budget_SDF>(sheet, sdfs, true, ref this._4SDFBudget, 3);
                this.NAR(sheet);
                //邮电费
                SortedBindingList<Budget_YDF> ydfs = new SortedBindingList<Budget_YDF>(this._ProjectBudget.YDFs);
                ydfs.ApplySort("Sequence", ListSortDirection.Ascending);
                sheet = this.GetSheet(7);
                this.GetFYsExcelReport<Budget_YDF>(sheet, ydfs, false, ref this._5YDFBudget, 3);
                this.NAR(sheet);
                //差旅费
                Budget_CHLFs chlfs = this._ProjectBudget.CHLFs;
                sheet = this.GetSheet(8);
                this.GetCHLFExcelReport(sheet, chlfs);
                this.NAR(sheet);
                //会议费
                Budget_HYFs hyfs = Budget_HYFs.NewBudget_HYFs();
                foreach (Budget_HYF item in this._ProjectBudget.HYFs)
                {
                    if (item.InterfaceClassify.Equals("30215 会议费"))
                    {
                        hyfs.Add(item);
                    }
                }
                sheet = this.GetSheet(9);
                this.GetHYFExcelReport(sheet, hyfs);
                this.NAR(sheet);
                //维修费
                Budget_WXFs wxfs = this._ProjectBudget.WXFs;
                sheet = this.GetSheet(10);
                this.GetWXFExcelReport(sheet, wxfs);
                this.NAR(sheet);
                //租赁费
                Budget_SBGZFs zlfs = Budget_SBGZFs.NewBudget_SBGZFs();
                foreach (Budget_SBGZF item in this._ProjectBudget.SBGZFs)
                {
                    if (item.InterfaceClassify.Equals("30214 租赁费"))
                    {
                        zlfs.Add(item);
                    }
                }
                sheet = this.GetSheet(11);
                this.GetSBGZZLFFExcelReport(sheet, zlfs);
                this.NAR(sheet);
                //材料费
                SortedBindingList<Budget_CLF> clfs = new SortedBindingList<Budget_CLF>(this._ProjectBudget.CLFs);
                clfs.ApplySort("Sequence", ListSortDirection.Ascending);
                sheet = this.GetSheet(12);
                this.GetFYsExcelReport<Budget_CLF>(sheet, clfs, true, ref this._10CLFBudget, 3);
                this.NAR(sheet);
                //委托业务费
                Budget_WTYWFs wtywfs = this._ProjectBudget.WTYWFs;
                sheet = this.GetSheet(13);
                this.GetWTYWFExcelReport(sheet, wtywfs);
                this.NAR(sheet);
                //劳务费
                Budget_LWFs lwfs = this._ProjectBudget.LWFs;
                sheet = this.GetSheet(14);
                this.GetLWFExcelReport(sheet, lwfs);
                this.NAR(sheet);
                //出国费
                Budget_CGFs cgfs = this._ProjectBudget.CGFs;
                sheet = this.GetSheet(15);
                this.GetCGFExcelReport(sheet, cgfs);
                this.NAR(sheet);
                //公务用车运行维护费
                List<Budget_JTF> gcfList = new List<Budget_JTF>();
                foreach (Budget_JTF item in this._ProjectBudget.JTFs)
                {
                    if (item.InterfaceClassify.Equals("30231 公务用车运行维护费"))
                    {
                        gcfList.Add(item);
                    }
                }
                SortedBindingList<Budget_JTF> gcfs = new SortedBindingList<Budget_JTF>(gcfList);
                sheet = this.GetSheet(16);
                // The last argument is 2 here, whereas the other GetFYsExcelReport calls pass 3.
                this.GetFYsExcelReport<Budget_JTF>(sheet, gcfs, true, ref this._14GCFBudget, 2);
                this.NAR(sheet);
                //招待费
                sheet = this.GetSheet(17);
                this.GetZDFExcelReport(sheet, this._ProjectBudget);
                this.NAR(sheet);
                //其他交通工具运行维护费
                List<Budget_JTF> jtfList = new List<Budget_JTF>();
                foreach (Budget_JTF item in this._ProjectBudget.JTFs)
                {
                    if (item.InterfaceClassify.Equals("30239 其他交通工具运行维护"))
                    {
                        jtfList.Add(item);
                    }
                }
                SortedBindingList<Budget_JTF> jtfs = new SortedBindingList<Budget_JTF>(jtfList);
                sheet = this.GetSheet(18);
                this.GetFYsExcelReport<Budget_JTF>(sheet, jtfs, true, ref this._16JTFBudget, 2);
                this.NAR(sheet);
                //办公设备购置
                Budget_SBGZFs bgsbs = Budget_SBGZFs.NewBudget_SBGZFs();
                foreach (Budget_SBGZF item in this._ProjectBudget.SBGZFs)
                {
                    if (item.InterfaceClassify.Equals("31002 办公设备购置"))
                    {
                        bgsbs.Add(item);
                    }
                }
                sheet = this.GetSheet(19);
                // isbangong true sends these lines' budgets to _17BGSBFBudget; the call for sheet
                // 20 passes false so they go to _18ZYSBFBudget.
                this.GetSBGZFExcelReport(sheet, bgsbs, true);
                this.NAR(sheet);
                //专用设备购置
                Budget_SBGZFs zysbs = Budget_SBGZFs.NewBudget_SBGZFs();
                foreach (Budget_SBGZF item in this._ProjectBudget.SBGZFs)
                {
                    if (item.InterfaceClassify.Equals("31003 专用设备购置") || item.InterfaceClassify.Equals("31007 信息网络购建"))
                    {
                        zysbs.Add(item);
                    }
                }
                sheet = this.GetSheet(20);
                this.GetSBGZFExcelReport(sheet, zysbs, false);
                this.NAR(sheet);
                //其他费用
                Budget_QTFs qtfs = Budget_QTFs.NewBudget_QTFs();
                foreach (Budget_QTF item in this._ProjectBudget.QTFs)
                {
                    if (item.InterfaceClassify.Equals("30204 手续费") || item.InterfaceClassify.Equals("30209 物业管理费") || item.InterfaceClassify.Equals("30216 培训费") || item.InterfaceClassify.Equals("30229 福利费") || item.InterfaceClassify.Equals("30299 其他商品和服务支出"))
                    {
                        qtfs.Add(item);
                    }
                }
                foreach (Budget_HYF item in this._ProjectBudget.HYFs)
                {
                    if (item.InterfaceClassify.Equals("30216 培训费"))
                    {
                        // Each training line is copied field by field into a new QTF that is not
                        // part of the budget's QTFs. The project budget itself is not changed.
                        Budget_QTF qtf = Budget_QTF.NewBudget_QTF();
                        qtf.Name = item.HYMC;
                        qtf.InterfaceClassify = item.InterfaceClassify;
                        qtf.ZCBYXSM = item.HYBYXSM;
                        qtf.ZYNRJCSYJ = item.HYZYNR;
                        qtf.MeasurementUnits = "元/人天";
                        // The per-person-day price is in yuan, because Budget is multiplied by
                        // 10000. For example, Budget 1.2 over 3 days and 20 people gives 12000 / 3
                        // / 20 = 200. A zero day or person count gives 0 instead of dividing by
                        // zero.
                        qtf.Price = item.Days == 0 || item.PersonNum == 0 ? 0 : item.Budget * 10000 / item.Days / item.PersonNum;
                        // The work amount is person-days, e.g. 3 days × 20 people = 60.
                        qtf.GZL = item.Days * item.PersonNum;
                        qtf.Remark = item.Remark;
                        qtfs.Add(qtf);
                    }
                }
                sheet = this.GetSheet(21);
                this.GetQTFExcelReport(sheet, qtfs);
                this.NAR(sheet);
                //政府采购
                Budget_ZFCGs zfcgs = this._ProjectBudget.ZFCGs;
                // Government-procurement lines are written to sheet 23 and add to none of the
                // totals shown on the summary sheet.
                sheet = this.GetSheet(23);
                this.GetZFCGExcelReport(sheet, zfcgs, false);
                this.NAR(sheet);
                //汇总表
                sheet = this.GetSheet(1);
                this.GetFirstExcelReport(sheet);
                this.NAR(sheet);
            }
            catch
            {
                // If any sheet fails, the workbook, the workbook collection and the application
                // are released in that order and Excel is quit. The bare throw then rethrows the
                // original exception with its stack trace.
                this.NAR(this._workbook);
                this.NAR(this._workbooks);
                this._ExcelApp.Quit();
                this.NAR(this._ExcelApp);
                throw;
            }
            // The file is saved only when every sheet succeeded. GetReportFile also releases
            // Excel, so nothing may touch the workbook after this call.
            this.GetReportFile();
        }

        #region 地勘费类

        /// <summary>
        /// 获取工作量设定
        /// </summary>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        private void GetGZSDExcelReport(Excel._Worksheet sheet, ProjectBudget LBdtHelplinetoshow)
        {
            // Writes the work-volume lines sorted by Code, then up to three extra rows for
            // contingency, site building and special equipment. The room for those extra rows is
            // reserved in advance through alwaysnum.
            try
            {
                // A null sheet makes this writer return silently, whereas the cost-sheet writers
                // throw.
                if (sheet == null) { return; }
                Excel._Worksheet ws1sheet = sheet;
                if (ws1sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                // With no work-volume lines the method returns before the three extra rows are
                // considered, so they are not written even when their amounts are nonzero.
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.GZSDs == null || LBdtHelplinetoshow.GZSDs.Count == 0)
                {
                    return;
                }
                Budget_GZSDs linetoshow = LBdtHelplinetoshow.GZSDs;
                _linestartrowindex = startrow;
                _lineendrowindex = endrow;
                int rownumber = this._lineendrowindex;
                Budget_GZSDs thisbudget_gzsds = linetoshow;
                if (thisbudget_gzsds != null && thisbudget_gzsds.Count > 0)
                {
                    // These helper values are the contingency, site-building and equipment
                    // amounts, each for all years and for this year. They decide which extra rows
                    // get space and what those rows contain.
                    decimal bkyjfzng = LPrjBgtHelp.GetBudgetAllYear_BKYJF(LBdtHelplinetoshow);
                    decimal bkyjfthisyear = LPrjBgtHelp.GetBudgetThisYear_BKYJF(LBdtHelplinetoshow);
                    decimal gdzng = LPrjBgtHelp.GetBudgetAllYear_GDJZ(LBdtHelplinetoshow);
                    decimal gdthisyear = LPrjBgtHelp.GetBudgetThisYear_GDJZ(LBdtHelplinetoshow);
                    decimal sbzng = LPrjBgtHelp.GetSumSBGZF(LBdtHelplinetoshow.SBGZFs);
                    // alwaysnum counts one row for each extra category with a positive amount in
                    // either period, to a maximum of 3.
                    int alwaysnum = 0;
                    if (bkyjfzng > 0 || bkyjfthisyear > 0)
                        alwaysnum++;
                    if (gdzng > 0 || gdthisyear > 0)
                        alwaysnum++;
                    if (sbzng > 0 || LBdtHelplinetoshow.SBGZF_ALL > 0)
                        alwaysnum++;
                    // For example, 6 work-volume lines with 2 blank template rows and 2 extra
                    // categories give 6 - 2 + 2 = 6 inserted rows.
                    int count = thisbudget_gzsds.Count - allblankrownum + alwaysnum;
                    if (count > 0)
                        InsertRows(ws1sheet, this._linestartrowindex + 1, count);
                    rownumber = this._linestartrowindex;
                    // Sorting by the property named "Code" keeps lines with the same code prefix
                    // together in the sheet.
                    SortedBindingList<Budget_GZSD> thebudgets = new SortedBindingList<Budget_GZSD>(thisbudget_gzsds);
                    thebudgets.ApplySort("Code", ListSortDirection.Ascending);
                    foreach (Budget_GZSD v in thebudgets)
                    {
                        int cellindex2 = 1;
                        if (!v.IsClassify)
                        {
                            //设定代码（Code）导出为  科目名称代码
                            this.FundSetCellValue(ws1sheet, rownumber, cellindex2, this.GetMSGZSDCode(v.Code));
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.ConditionDescription);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.GZL_All);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.GZL_ThisYear);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.GZL_MeasurementUnits);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.BudgetStandardOfArearDegree);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Budget_All);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Budget_ThisYear);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Remark);
                            rownumber++;
                        }
                    }
                    // The contingency row needs both a positive BKYJF rate and a positive
                    // contingency amount.
                    if (LBdtHelplinetoshow.BKYJF > 0)
                    {
                        if (bkyjfzng > 0 || bkyjfthisyear > 0)
                        {
                            // The columns are 1 for the name, 3 and 4 for the work amount of 1,
                            // and 6 for this year's amount × 10000 as a unit price. Column 7 holds
                            // the all-year total, 8 this year's amount and 9 the rate text.
                            // Columns 2 and 5 are left as they are.
                            int i = 1;
                            FundSetCellValue(ws1sheet, rownumber, i, "0212 其他地质工作"); i++;//名称
                            i++;
                            FundSetCellValue(ws1sheet, rownumber, i, 1); i++;
                            FundSetCellValue(ws1sheet, rownumber, i, 1); i++;
                            i++;
                            FundSetCellValue(ws1sheet, rownumber, i, bkyjfthisyear * 10000); i++;
                            FundSetCellValue(ws1sheet, rownumber, i, bkyjfzng); i++;//合计预算
                            FundSetCellValue(ws1sheet, rownumber, i, bkyjfthisyear); i++;
                            // StringHelper formats the BKYJF rate before it is joined into the
                            // percentage remark.
                            FundSetCellValue(ws1sheet, rownumber, i, "不可预见费预算标准为" + StringHelper.GetStringOfNumber_trimZero(LBdtHelplinetoshow.BKYJF) + "%"); rownumber++;
                        }
                    }
                    // The site-building row is written when either rate is positive and the amount
                    // for the matching period is positive.
                    if (LBdtHelplinetoshow.GDJZ_Dgree > 0 || LBdtHelplinetoshow.GDJZ_Dgree_All > 0)
                    {
                        string gdtxt = "";
                        if (LBdtHelplinetoshow.GDJZ_Dgree > 0 && gdthisyear > 0 || LBdtHelplinetoshow.GDJZ_Dgree_All > 0 && gdzng > 0)
                        {
                            // Equal rates give one combined text. Otherwise, a zero this-year rate
                            // or amount gives the all-year text, and a zero all-year rate or
                            // amount gives the this-year text. For example, rates 3 and 5 with
                            // both amounts positive reach the last branch and name both
                            // percentages.
                            if (LBdtHelplinetoshow.GDJZ_Dgree == LBdtHelplinetoshow.GDJZ_Dgree_All)
                            {
                                gdtxt = "工地建筑预算标准为" + StringHelper.GetStringOfNumber_trimZero(LBdtHelplinetoshow.GDJZ_Dgree) + "%";
                            }
                            else if (LBdtHelplinetoshow.GDJZ_Dgree == 0 || gdthisyear == 0)
                            {
                                gdtxt = "工地建筑总年度预算标准为" + StringHelper.GetStringOfNumber_trimZero(LBdtHelplinetoshow.GDJZ_Dgree_All) + "%";
                            }
                            else if (LBdtHelplinetoshow.GDJZ_Dgree_All == 0 || gdzng == 0)
                            {
                                gdtxt = "工地建筑本年度预算标准为" + StringHelper.GetStringOfNumber_trimZero(LBdtHelplinetoshow.GDJZ_Dgree) + "%";
                            }
                            else
                            {
                                gdtxt = "工地建筑本年度预算标准为" + StringHelper.GetStringOfNumber_trimZero(LBdtHelplinetoshow.GDJZ_Dgree) + "%,总年度为" + StringHelper.GetStringOfNumber_trimZero(LBdtHelplinetoshow.GDJZ_Dgree_All) + "%";
                            }
                            int i = 1;
                            // Uses the same column layout as the contingency row, with the
                            // site-building amounts and the chosen text.
                            FundSetCellValue(ws1sheet, rownumber, i, "0213 工地建筑"); i++;//名称
                            i++;
                            FundSetCellValue(ws1sheet, rownumber, i, 1); i++;
                            FundSetCellValue(ws1sheet, rownumber, i, 1); i++;
                            i++;
                            FundSetCellValue(ws1sheet, rownumber, i, gdthisyear * 10000); i++;
                            FundSetCellValue(ws1sheet, rownumber, i, gdzng); i++;//合计预算
                            FundSetCellValue(ws1sheet, rownumber, i, gdthisyear); i++;
                            FundSetCellValue(ws1sheet, rownumber, i, gdtxt); rownumber++;
                        }
                    }
                    // The equipment row is the last one written. It has no remark column and does
                    // not advance rownumber.
                    if (LBdtHelplinetoshow.SBGZF_ALL > 0 || sbzng > 0)
                    {
                        int i = 1;
                        FundSetCellValue(ws1sheet, rownumber, i, "0214 专用仪器设备费"); i++;//名称
                        i++;
                        FundSetCellValue(ws1sheet, rownumber, i, 1); i++;
                        FundSetCellValue(ws1sheet, rownumber, i, 1); i++;
                        i++;
                        // This year's equipment sum × 10000 fills the unit-price column, e.g. 0.5
                        // becomes 5000.
                        FundSetCellValue(ws1sheet, rownumber, i, sbzng * 10000); i++;
                        FundSetCellValue(ws1sheet, rownumber, i, LBdtHelplinetoshow.SBGZF_ALL); i++;//合计预算
                        FundSetCellValue(ws1sheet, rownumber, i, sbzng); i++;
                    }
                }
            }
            catch (Exception)
            {
                // Rethrows unchanged, so GetExcel's catch does the Excel cleanup.
                throw;
            }
        }

        /// <summary>
        /// 获取人员费
        /// </summary>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        private void GetRYFExcelReport(Excel._Worksheet sheet, Budget_RYFs LBdtHelplinetoshow)
        {
            // Writes one row per personnel line sorted by the property named "Sequnce" and adds
            // each Budget to _1RYFBudget.
            try
            {
                if (sheet == null) { return; }
                Excel._Worksheet ws1sheet = sheet;
                if (ws1sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    return;
                }
                Budget_RYFs linetoshow = LBdtHelplinetoshow;
                _linestartrowindex = startrow;
                _lineendrowindex = endrow;
                int rownumber = this._lineendrowindex;
                Budget_RYFs thisbudget_ryfs = linetoshow;
                if (thisbudget_ryfs != null && thisbudget_ryfs.Count > 0)
                {
                    int count = thisbudget_ryfs.Count - allblankrownum;
                    if (count > 0)
                        InsertRows(ws1sheet, this._linestartrowindex + 1, count);
                    rownumber = this._linestartrowindex;
                    SortedBindingList<Budget_RYF> thebudgets = new SortedBindingList<Budget_RYF>(thisbudget_ryfs);
                    // The sort key is the property named "Sequnce", as spelled.
                    thebudgets.ApplySort("Sequnce", ListSortDirection.Ascending);
                    foreach (Budget_RYF v in thebudgets)
                    {
                        int cellindex2 = 1;
                        if (!v.IsClassify)
                        {
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Name);
                            cellindex2++;
                            // Age is written as text. Column 3 is cleared with an empty string
                            // rather than filled.
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Age.ToString());
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, "");
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.WorkUnit);
                            cellindex2++;
                            // GetMSDuty turns the title into its numbered form, and a title not in
                            // its table leaves the cell empty.
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, this.GetMSDuty(v.Duty));
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.WorkEffect);
                            cellindex2++;
                            // Work time is written as text with one decimal place, e.g. 2.5 months
                            // as "2.5".
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.WorkTime.ToString("F1"));
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.RYFZCBZ.ToString());
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.ZCBZ);
                            cellindex2++;
                            // GetStrFromDecimal writes a zero budget as an empty cell instead of
                            // "0.00".
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, this.GetStrFromDecimal(v.Budget));
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Remark);
                            rownumber++;
                            // Only lines that are not classifications add to the personnel total.
                            // Lines that are not written never reach the summary.
                            this._1RYFBudget += v.Budget;
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region 附属表(费用项目)

        /// <summary>
        /// 获取费用项通用：办公费、印刷费、水电费、邮电费、材料费、交通费
        /// </summary>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        private bool GetFYsExcelReport<T>(Excel._Worksheet sheet, SortedBindingList<T> LBdtHelplinetoshow, bool ishavedetails, ref decimal budget, int insertaddrow = 3) where T : Csla.BusinessBase<T>, ICGSBGTBase, ICGSBGTBaseForExcel
        {
            // Shared writer for the simple cost sheets. T must be a Csla business object exposing
            // Name, InterfaceClassify, MeasurementUnits, Price, Number, Budget and Remark through
            // the two interfaces. It returns false for an empty list, leaving the template
            // untouched, and true after writing.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    return false;
                }
                Excel._Worksheet ws1sheet = sheet;
                _linestartrowindex = startrow;
                _lineendrowindex = endrow;
                int rownumber = this._lineendrowindex;
                SortedBindingList<T> linetoshow = LBdtHelplinetoshow;
                // Lines are written in the order the caller's SortedBindingList gives them; no
                // sort is applied here.
                SortedBindingList<T> thebudgets = linetoshow;
                if (thebudgets != null && thebudgets.Count > 0)
                {
                    int count = thebudgets.Count - allblankrownum;
                    if (count > 0)
                        InsertRows(ws1sheet, this._linestartrowindex + 1, count);
                    rownumber = this._linestartrowindex;
                    foreach (T v in thebudgets)
                    {
                        int cellindex2 = 1;
                        if (!v.IsClassify)
                        {
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Name);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.InterfaceClassify);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.MeasurementUnits.ToString());
                            cellindex2++;
                            // Passing true formats the cell as "0.00" before the value is written,
                            // so price and count show two decimals.
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Price, true);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Number, true);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, this.GetStrFromDecimal(v.Budget));
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Remark);
                            rownumber++;
                            // budget is a ref to one of the class's total fields, so this adds
                            // straight into the summary value.
                            budget += v.Budget;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // throw ex rethrows the same exception object to GetExcel, which still runs the
                // Excel cleanup.
                throw ex;
            }
            return true;
        }
        /// <summary>
        /// 获取差旅费
        /// </summary>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        private bool GetCHLFExcelReport(Excel._Worksheet sheet, Budget_CHLFs LBdtHelplinetoshow)
        {
            // Writes travel lines sorted by Sequence into 16 columns, from route to remark, and
            // adds each Budget to _6CHLFBudget.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    return false;
                }
                Excel._Worksheet ws1sheet = sheet;
                Budget_CHLFs linetoshow = LBdtHelplinetoshow;
                _linestartrowindex = startrow;
                _lineendrowindex = endrow;
                int rownumber = this._lineendrowindex;
                // The sorted view is built before the null and count check, so that check only
                // guards against an empty list.
                SortedBindingList<Budget_CHLF> thebudgets = new SortedBindingList<Budget_CHLF>(linetoshow);
                thebudgets.ApplySort("Sequence", ListSortDirection.Ascending);
                if (thebudgets != null && thebudgets.Count > 0)
                {
                    int count = thebudgets.Count - allblankrownum;
                    if (count > 0)
                        InsertRows(ws1sheet, this._linestartrowindex + 1, count);
                    rownumber = this._linestartrowindex;
                    foreach (Budget_CHLF v in thebudgets)
                    {
                        int cellindex2 = 1;
                        if (!v.IsClassify)
                        {
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.CCLC);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.InterfaceClassify);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.CCBYXSM);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.CCZYNR);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Days.ToString());
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.PersonNum.ToString());
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, this.GetStrFromDecimal(v.Budget));
                            cellindex2++;
                            // Columns 8 to 15 hold the transport cost, then the standard and
                            // amount pairs for three allowances, then the other costs.
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.CSJJTF);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.ZSFZCBZ);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.ZSFJE);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.HSFZCBZ);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.HSFJE);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.GZFZCBZ);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.GZFJE);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Other);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Remark);
                            rownumber++;

                            this._6CHLFBudget += v.Budget;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }
        /// <summary>
        /// 获取会议费
        /// </summary>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        private bool GetHYFExcelReport(Excel._Worksheet sheet, Budget_HYFs LBdtHelplinetoshow)
        {
            // Writes meeting lines in collection order and adds each Budget to _7HYFBudget. The
            // caller has already filtered the list to "30215" meetings.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    return false;
                }
                Excel._Worksheet ws1sheet = sheet;
                Budget_HYFs linetoshow = LBdtHelplinetoshow;
                _linestartrowindex = startrow;
                _lineendrowindex = endrow;
                int rownumber = this._lineendrowindex;
                SortedBindingList<Budget_HYF> thebudgets = new SortedBindingList<Budget_HYF>(linetoshow);
                if (thebudgets != null && thebudgets.Count > 0)
                {
                    int count = thebudgets.Count - allblankrownum;
                    if (count > 0)
                        InsertRows(ws1sheet, this._linestartrowindex + 1, count);
                    rownumber = this._linestartrowindex;
                    foreach (Budget_HYF v in thebudgets)
                    {
                        int cellindex2 = 1;
                        if (!v.IsClassify)
                        {
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.HYMC);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.InterfaceClassify);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.HYBYXSM);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.HYZYNR);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Days.ToString());
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.PersonNum.ToString());
                            cellindex2++;
                            // The per-person-day price is computed as at the training conversion:
                            // Budget × 10000 / days / people. It is written as text, and is blank
                            // when either count is zero. For example, 0.6 over 2 days and 15
                            // people gives 200.
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Days == 0 || v.PersonNum == 0 ? "" : (v.Budget * 10000 / v.Days / v.PersonNum).ToString());
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, this.GetStrFromDecimal(v.Budget));
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Remark);
                            rownumber++;
                            this._7HYFBudget += v.Budget;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }
        /// <summary>
        /// 获取劳务费
        /// </summary>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        private bool GetLWFExcelReport(Excel._Worksheet sheet, Budget_LWFs LBdtHelplinetoshow)
        {
            // Writes labour lines in collection order into 8 columns and adds each Budget to
            // _12LWFBudget.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    return false;
                }
                Excel._Worksheet ws1sheet = sheet;
                Budget_LWFs linetoshow = LBdtHelplinetoshow;
                _linestartrowindex = startrow;
                _lineendrowindex = endrow;
                int rownumber = this._lineendrowindex;
                SortedBindingList<Budget_LWF> thebudgets = new SortedBindingList<Budget_LWF>(linetoshow);
                if (thebudgets != null && thebudgets.Count > 0)
                {
                    int count = thebudgets.Count - allblankrownum;
                    if (count > 0)
                        InsertRows(ws1sheet, this._linestartrowindex + 1, count);
                    rownumber = this._linestartrowindex;
                    foreach (Budget_LWF v in thebudgets)
                    {
                        int cellindex2 = 1;
                        if (!v.IsClassify)
                        {
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Name);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.InterfaceClassify);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.FWNR);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.ZCYQ);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Number);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.ZCBZ);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, this.GetStrFromDecimal(v.Budget));
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Remark);
                            rownumber++;
                            this._12LWFBudget += v.Budget;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }
        /// <summary>
        /// 获取委托业务费
        /// </summary>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        private bool GetWTYWFExcelReport(Excel._Worksheet sheet, Budget_WTYWFs LBdtHelplinetoshow)
        {
            // Writes delegated-work lines in collection order into 9 columns and adds each Budget
            // to _11WTYWFBudget.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    return false;
                }
                Excel._Worksheet ws1sheet = sheet;
                Budget_WTYWFs linetoshow = LBdtHelplinetoshow;
                _linestartrowindex = startrow;
                _lineendrowindex = endrow;
                int rownumber = this._lineendrowindex;
                SortedBindingList<Budget_WTYWF> thebudgets = new SortedBindingList<Budget_WTYWF>(linetoshow);
                if (thebudgets != null && thebudgets.Count > 0)
                {
                    int count = thebudgets.Count - allblankrownum;
                    if (count > 0)
                        InsertRows(ws1sheet, this._linestartrowindex + 1, count);
                    rownumber = this._linestartrowindex;
                    foreach (Budget_WTYWF v in thebudgets)
                    {
                        int cellindex2 = 1;
                        if (!v.IsClassify)
                        {
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Name);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.InterfaceClassify);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.WTYWNR);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.WTYWCDDW);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.MeasurementUnits);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Price);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.WXGZL);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, this.GetStrFromDecimal(v.Budget));
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Remark);
                            rownumber++;
                            this._11WTYWFBudget += v.Budget;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }
        /// <summary>
        /// 获取租赁费
        /// </summary>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        private bool GetSBGZZLFFExcelReport(Excel._Worksheet sheet, Budget_SBGZFs LBdtHelplinetoshow)
        {
            // Writes the rental lines the caller filtered to "30214" and adds each Budget to
            // _9ZLFBudget.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    return false;
                }
                Excel._Worksheet ws1sheet = sheet;
                Budget_SBGZFs linetoshow = LBdtHelplinetoshow;
                _linestartrowindex = startrow;
                _lineendrowindex = endrow;
                int rownumber = this._lineendrowindex;
                SortedBindingList<Budget_SBGZF> thebudgets = new SortedBindingList<Budget_SBGZF>(linetoshow);
                if (thebudgets != null && thebudgets.Count > 0)
                {
                    int count = thebudgets.Count - allblankrownum;
                    if (count > 0)
                        InsertRows(ws1sheet, this._linestartrowindex + 1, count);
                    rownumber = this._linestartrowindex;
                    foreach (Budget_SBGZF v in thebudgets)
                    {
                        int cellindex2 = 1;
                        if (!v.IsClassify)
                        {
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Name);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.InterfaceClassify);
                            cellindex2++;
                            // Columns 3 and 4 are cleared with empty strings on rental rows.
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, "");
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, "");
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Price);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Number);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, this.GetStrFromDecimal(v.Budget));
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Remark);
                            rownumber++;
                            this._9ZLFBudget += v.Budget;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }
        /// <summary>
        /// 获取设备购置费
        /// </summary>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        private bool GetSBGZFExcelReport(Excel._Worksheet sheet, Budget_SBGZFs LBdtHelplinetoshow, bool isbangong)
        {
            // Writes equipment lines for either the office or the special-equipment sheet.
            // isbangong picks which of the two totals each written Budget adds to.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    return false;
                }
                Excel._Worksheet ws1sheet = sheet;
                Budget_SBGZFs linetoshow = LBdtHelplinetoshow;
                _linestartrowindex = startrow;
                _lineendrowindex = endrow;
                int rownumber = this._lineendrowindex;
                SortedBindingList<Budget_SBGZF> thebudgets = new SortedBindingList<Budget_SBGZF>(linetoshow);
                if (thebudgets != null && thebudgets.Count > 0)
                {
                    int count = thebudgets.Count - allblankrownum;
                    if (count > 0)
                        InsertRows(ws1sheet, this._linestartrowindex + 1, count);
                    rownumber = this._linestartrowindex;
                    foreach (Budget_SBGZF v in thebudgets)
                    {
                        int cellindex2 = 1;
                        // Lines whose Classify equals CostDirectoryHelp.SBGZZJFcode are skipped
                        // along with classification lines. They are still counted when rows are
                        // inserted, so each one leaves a blank row.
                        if (!v.IsClassify && !v.Classify.Equals(CostDirectoryHelp.SBGZZJFcode))
                        {
                            // This sheet puts the classification in column 1 and the name in
                            // column 2, the reverse of the other cost sheets. Columns 3 to 7 are
                            // cleared.
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.InterfaceClassify);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Name);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, "");
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, "");
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, "");
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, "");
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, "");
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Price);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Number);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, this.GetStrFromDecimal(v.Budget));
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Remark);
                            rownumber++;
                            if (isbangong) { this._17BGSBFBudget += v.Budget; }
                            else
                            {
                                _18ZYSBFBudget += v.Budget;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }
        /// <summary>
        /// 获取维修费
        /// </summary>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        private bool GetWXFExcelReport(Excel._Worksheet sheet, Budget_WXFs LBdtHelplinetoshow)
        {
            // Writes repair lines sorted by Sequence into 9 columns and adds each Budget to
            // _8WXFBudget.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    return false;
                }
                Excel._Worksheet ws1sheet = sheet;
                Budget_WXFs linetoshow = LBdtHelplinetoshow;
                _linestartrowindex = startrow;
                _lineendrowindex = endrow;
                int rownumber = this._lineendrowindex;
                SortedBindingList<Budget_WXF> thebudgets = new SortedBindingList<Budget_WXF>(linetoshow);
                thebudgets.ApplySort("Sequence", ListSortDirection.Ascending);
                if (thebudgets != null && thebudgets.Count > 0)
                {
                    int count = thebudgets.Count - allblankrownum;
                    if (count > 0)
                        InsertRows(ws1sheet, this._linestartrowindex + 1, count);
                    rownumber = this._linestartrowindex;
                    foreach (Budget_WXF v in thebudgets)
                    {
                        int cellindex2 = 1;
                        if (!v.IsClassify)
                        {
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Name);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.InterfaceClassify);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.WXBYXSM);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.ZYJSYQ);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.WXGZJH);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Price);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Number);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, this.GetStrFromDecimal(v.Budget));
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Remark);
                            rownumber++;
                            this._8WXFBudget += v.Budget;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }
        /// <summary>
        /// 获取其他支出费
        /// </summary>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        private bool GetQTFExcelReport(Excel._Worksheet sheet, Budget_QTFs LBdtHelplinetoshow)
        {
            // Writes the combined other-cost list in the order GetExcel built it, QTF lines first
            // and then converted training lines. Each Budget is added to _19QTFBudget.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    return false;
                }
                Excel._Worksheet ws1sheet = sheet;
                Budget_QTFs linetoshow = LBdtHelplinetoshow;
                _linestartrowindex = startrow;
                _lineendrowindex = endrow;
                int rownumber = this._lineendrowindex;
                SortedBindingList<Budget_QTF> thebudgets = new SortedBindingList<Budget_QTF>(linetoshow);
                if (thebudgets != null && thebudgets.Count > 0)
                {
                    int count = thebudgets.Count - allblankrownum;
                    if (count > 0)
                        InsertRows(ws1sheet, this._linestartrowindex + 1, count);
                    rownumber = this._linestartrowindex;
                    foreach (Budget_QTF v in thebudgets)
                    {
                        int cellindex2 = 1;
                        if (!v.IsClassify)
                        {
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Name);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.InterfaceClassify);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.ZCBYXSM);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.ZYNRJCSYJ);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.MeasurementUnits);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Price);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.GZL);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, this.GetStrFromDecimal(v.Budget));
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Remark);
                            rownumber++;
                            this._19QTFBudget += v.Budget;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }
        /// <summary>
        /// 获取出国费
        /// </summary>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        private bool GetCGFExcelReport(Excel._Worksheet sheet, Budget_CGFs LBdtHelplinetoshow)
        {
            // Writes travel-abroad lines sorted by Sequence. The layout matches the travel sheet
            // for columns 1 to 14, then column 15 is skipped and the remark goes in 16. Each
            // Budget is added to _13CGFBudget.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    return false;
                }
                Excel._Worksheet ws1sheet = sheet;
                Budget_CGFs linetoshow = LBdtHelplinetoshow;
                _linestartrowindex = startrow;
                _lineendrowindex = endrow;
                int rownumber = this._lineendrowindex;
                SortedBindingList<Budget_CGF> thebudgets = new SortedBindingList<Budget_CGF>(linetoshow);
                thebudgets.ApplySort("Sequence", ListSortDirection.Ascending);
                if (thebudgets != null && thebudgets.Count > 0)
                {
                    int count = thebudgets.Count - allblankrownum;
                    if (count > 0)
                        InsertRows(ws1sheet, this._linestartrowindex + 1, count);
                    rownumber = this._linestartrowindex;
                    foreach (Budget_CGF v in thebudgets)
                    {
                        int cellindex2 = 1;
                        if (!v.IsClassify)
                        {
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.CCLC);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.InterfaceClassify);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.CCBYXSM);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.CCZYNR);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Days.ToString());
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.PersonNum.ToString());
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, this.GetStrFromDecimal(v.Budget));
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.CSJJTF.ToString());
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.ZSFZCBZ);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.ZSFJE);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.HSFZCBZ);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.HSFJE);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.GZFZCBZ);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.GZFJE);
                            // The extra increment moves the remark from column 15 to column 16,
                            // where the travel sheet's Other value would sit.
                            cellindex2++;
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Remark);
                            rownumber++;
                            this._13CGFBudget += v.Budget;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }
        /// <summary>
        /// 获取招待费
        /// </summary>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        private bool GetZDFExcelReport(Excel._Worksheet sheet, ProjectBudget LBdtHelplinetoshow)
        {
            // Writes a single hospitality row at row 3 without inserting rows, because the amount
            // comes from the whole budget rather than from a list.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null)
                {
                    return false;
                }
                Excel._Worksheet ws1sheet = sheet;
                int rownumber = 3;
                int cellindex2 = 1;
                // GetZDF's amount is written twice, × 10000 as the unit price in column 5 and
                // unchanged as the budget in column 6. It is also added to _15ZDFBudget.
                decimal zdfq = LPBgtSumHelp.GetZDF(LBdtHelplinetoshow);
                FundSetCellValue(ws1sheet, rownumber, cellindex2, "招待费");
                cellindex2++;
                FundSetCellValue(ws1sheet, rownumber, cellindex2, "30217 公务招待费");
                cellindex2++;
                // The explanation text includes ThisYearZDFBL, written with its own ToString
                // formatting, followed by a percent sign.
                FundSetCellValue(ws1sheet, rownumber, cellindex2, "招待费按扣除委托业务费后项目年度预算的" + LBdtHelplinetoshow.ThisYearZDFBL.ToString() + "%计算");
                cellindex2++;
                FundSetCellValue(ws1sheet, rownumber, cellindex2, "1");
                cellindex2++;
                FundSetCellValue(ws1sheet, rownumber, cellindex2, this.GetStrFromDecimal(zdfq * 10000));
                cellindex2++;
                FundSetCellValue(ws1sheet, rownumber, cellindex2, this.GetStrFromDecimal(zdfq));
                cellindex2++;
                FundSetCellValue(ws1sheet, rownumber, cellindex2, "");
                rownumber++;
                this._15ZDFBudget += zdfq;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }
        /// <summary>
        /// 获取政府采购
        /// </summary>
        /// <param name="LBdtHelplinetoshow"></param>
        /// <returns></returns>
        private bool GetZFCGExcelReport(Excel._Worksheet sheet, Budget_ZFCGs LBdtHelplinetoshow, bool ishavedetails = false)
        {
            // Writes procurement lines into 7 columns. Nothing is added to any total.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                if (LBdtHelplinetoshow == null || LBdtHelplinetoshow.Count == 0)
                {
                    return false;
                }
                Excel._Worksheet ws1sheet = sheet;
                Budget_ZFCGs linetoshow = LBdtHelplinetoshow;
                _linestartrowindex = startrow;
                _lineendrowindex = endrow;
                int rownumber = this._lineendrowindex;
                SortedBindingList<Budget_ZFCG> thebudgets = new SortedBindingList<Budget_ZFCG>(linetoshow);
                // The Sequence sort runs only when ishavedetails is false; GetExcel passes false.
                if (!ishavedetails)
                    thebudgets.ApplySort("Sequence", ListSortDirection.Ascending);
                if (thebudgets != null && thebudgets.Count > 0)
                {
                    int count = thebudgets.Count - allblankrownum;
                    if (count > 0)
                        InsertRows(ws1sheet, this._linestartrowindex + 1, count);
                    rownumber = this._linestartrowindex;
                    foreach (Budget_ZFCG v in thebudgets)
                    {
                        int cellindex2 = 1;
                        if (!v.IsClassify)
                        {
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.InterfaceClassify);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.MeasurementUnits);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Number);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, this.GetStrFromDecimal(v.Budget));
                            cellindex2++;
                            // CZBK is written through ToString, so it lands as text instead of
                            // going through the decimal branch of FundSetCellValue.
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.CZBK.ToString());
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.QTZJ);
                            cellindex2++;
                            FundSetCellValue(ws1sheet, rownumber, cellindex2, v.Remark);
                            rownumber++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }
        /// <summary>
        /// 获取第一表
        /// </summary>
        /// <param name="sheet"></param>
        /// <returns></returns>
        private bool GetFirstExcelReport(Excel._Worksheet sheet)
        {
            // Writes the 19 accumulated totals down column 2 from row 53 to row 71, in the order
            // of the fields' numeric prefixes.
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentException("sheet为空!");
                }
                Excel._Worksheet ws1sheet = sheet;
                _linestartrowindex = startrow;
                _lineendrowindex = endrow;
                int rownumber = this._lineendrowindex;
                // The fixed row 53 replaces the value just derived from _lineendrowindex; the
                // summary rows sit at a fixed place in the template.
                rownumber = 53;
                int cellindex2 = 2;
                // Totals are passed as decimal, so FundSetCellValue rounds them to two places and
                // skips zeros. A category with no lines keeps whatever the template cell already
                // holds.
                FundSetCellValue(ws1sheet, rownumber, cellindex2, this._1RYFBudget);
                rownumber++;
                FundSetCellValue(ws1sheet, rownumber, cellindex2, this._2BGFBudget);
                rownumber++;
                FundSetCellValue(ws1sheet, rownumber, cellindex2, this._3YSFBudget);
                rownumber++;
                FundSetCellValue(ws1sheet, rownumber, cellindex2, this._4SDFBudget);
                rownumber++;
                FundSetCellValue(ws1sheet, rownumber, cellindex2, this._5YDFBudget);
                rownumber++;
                FundSetCellValue(ws1sheet, rownumber, cellindex2, this._6CHLFBudget);
                rownumber++;
                FundSetCellValue(ws1sheet, rownumber, cellindex2, this._7HYFBudget);
                rownumber++;
                FundSetCellValue(ws1sheet, rownumber, cellindex2, this._8WXFBudget);
                rownumber++;
                FundSetCellValue(ws1sheet, rownumber, cellindex2, this._9ZLFBudget);
                rownumber++;
                FundSetCellValue(ws1sheet, rownumber, cellindex2, this._10CLFBudget);
                rownumber++;
                FundSetCellValue(ws1sheet, rownumber, cellindex2, this._11WTYWFBudget);
                rownumber++;
                FundSetCellValue(ws1sheet, rownumber, cellindex2, this._12LWFBudget);
                rownumber++;
                FundSetCellValue(ws1sheet, rownumber, cellindex2, this._13CGFBudget);
                rownumber++;
                FundSetCellValue(ws1sheet, rownumber, cellindex2, this._14GCFBudget);
                rownumber++;
                FundSetCellValue(ws1sheet, rownumber, cellindex2, this._15ZDFBudget);
                rownumber++;
                FundSetCellValue(ws1sheet, rownumber, cellindex2, this._16JTFBudget);
                rownumber++;
                FundSetCellValue(ws1sheet, rownumber, cellindex2, this._17BGSBFBudget);
                rownumber++;
                FundSetCellValue(ws1sheet, rownumber, cellindex2, this._18ZYSBFBudget);
                rownumber++;
                FundSetCellValue(ws1sheet, rownumber, cellindex2, this._19QTFBudget);
                rownumber++;

            }

            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }

        #endregion
        #endregion

        #region 辅助方法
        #region 暂时接口
        /// <summary>
        /// 获取地勘工作量设定代码类别
        /// </summary>
        /// <param name="code">设定代码</param>
        private string GetMSGZSDCode(string code)
        {
            // Null or empty codes give an empty label.
            if (string.IsNullOrEmpty(code))
            {
                return "";
            }
            string cpmc = "";
            // Only the first three characters are matched, e.g. "G0712" gives "0207 钻探". A prefix
            // not listed gives "", and a code of one or two characters makes Substring throw
            // ArgumentOutOfRangeException.
            switch (code.Substring(0, 3))
            {
                case "G01":
                    cpmc = "0201 地形测绘"; break;
                case "G02":
                    cpmc = "0202 地质测量"; break;
                case "G03":
                    cpmc = "0203 物探"; break;
                case "G04":
                    cpmc = "0204 化探"; break;
                case "G05":
                    cpmc = "0205 遥感"; break;
                case "G07":
                    cpmc = "0207 钻探"; break;
                case "G08":
                    cpmc = "0208 坑探"; break;
                case "G09":
                    cpmc = "0209 浅井"; break;
                case "G10":
                    cpmc = "0210 槽探"; break;
                case "G11":
                    cpmc = "0211 岩矿测试"; break;
                case "G12":
                    cpmc = "0212 其他地质工作"; break;
                case "G13":
                    cpmc = "0213 工地建筑"; break;
                case "G14":
                    cpmc = "0214 专用仪器设备费"; break;
            }
            return cpmc;
        }
        /// <summary>
        /// 获取人员费中获取人员职务代码
        /// </summary>
        /// <param name="oldduty">职务名称</param>
        private string GetMSDuty(string oldduty)
        {
            // Null or empty titles give an empty result.
            if (string.IsNullOrEmpty(oldduty))
            {
                return "";
            }
            string result = "";
            // Needs an exact, case-sensitive match on the whole title. The result is the title
            // prefixed with its four-digit code, and anything not listed gives "".
            switch (oldduty)
            {
                case "教授":
                    result = "0101 教授";
                    break;
                case "研究员":
                    result = "0102 研究员";
                    break;
                case "主任医、护、技师":
                    result = "0103 主任医、护、技师";
                    break;
                case "译审":
                    result = "0104 译审";
                    break;
                case "研究馆员":
                    result = "0105 研究馆员";
                    break;
                case "副教授":
                    result = "0201 副教授";
                    break;
                case "副研究员":
                    result = "0202 副研究员";
                    break;
                case "高级讲师":
                    result = "0203 高级讲师";
                    break;
                case "副主任医、护、技师":
                    result = "0204 副主任医、护、技师";
                    break;
                case "高级工程师":
                    result = "0205 高级工程师";
                    break;
                case "高级农艺师":
                    result = "0206 高级农艺师";
                    break;
                case "高级经济、会计、统计师":
                    result = "0207 高级经济、会计、统计师";
                    break;
                case "副编审":
                    result = "0208 副编审";
                    break;
                case "副译审":
                    result = "0209 副译审";
                    break;
                case "副研究馆员":
                    result = "0210 副研究馆员";
                    break;
                case "讲师":
                    result = "0301 讲师";
                    break;
                case "助理研究员":
                    result = "0302 助理研究员";
                    break;
                case "主治医（主管护、药、技）师":
                    result = "0303 主治医（主管护、药、技）师";
                    break;
                case "工程师":
                    result = "0304 工程师";
                    break;
                case "农艺师、经济、会计、统计师":
                    result = "0305 农艺师、经济、会计、统计师";
                    break;
                case "翻译":
                    result = "0306 翻译";
                    break;
                case "馆员":
                    result = "0307 馆员";
                    break;
            }
            return result;
        }
        /// <summary>
        /// 获取人员费中获取人员类别代码
        /// </summary>
        /// <param name="oldduty">类别名称</param>
        private string GetMSPinMing(string oldduty)
        {
            // Null or empty input gives an empty result.
            if (string.IsNullOrEmpty(oldduty))
            {
                return "";
            }
            string result = "";
            // Uses the same title-to-code table as GetMSDuty, with exact matching and "" for
            // unlisted values.
            switch (oldduty)
            {
                case "教授":
                    result = "0101 教授";
                    break;
                case "研究员":
                    result = "0102 研究员";
                    break;
                case "主任医、护、技师":
                    result = "0103 主任医、护、技师";
                    break;
                case "译审":
                    result = "0104 译审";
                    break;
                case "研究馆员":
                    result = "0105 研究馆员";
                    break;
                case "副教授":
                    result = "0201 副教授";
                    break;
                case "副研究员":
                    result = "0202 副研究员";
                    break;
                case "高级讲师":
                    result = "0203 高级讲师";
                    break;
                case "副主任医、护、技师":
                    result = "0204 副主任医、护、技师";
                    break;
                case "高级工程师":
                    result = "0205 高级工程师";
                    break;
                case "高级农艺师":
                    result = "0206 高级农艺师";
                    break;
                case "高级经济、会计、统计师":
                    result = "0207 高级经济、会计、统计师";
                    break;
                case "副编审":
                    result = "0208 副编审";
                    break;
                case "副译审":
                    result = "0209 副译审";
                    break;
                case "副研究馆员":
                    result = "0210 副研究馆员";
                    break;
                case "讲师":
                    result = "0301 讲师";
                    break;
                case "助理研究员":
                    result = "0302 助理研究员";
                    break;
                case "主治医（主管护、药、技）师":
                    result = "0303 主治医（主管护、药、技）师";
                    break;
                case "工程师":
                    result = "0304 工程师";
                    break;
                case "农艺师、经济、会计、统计师":
                    result = "0305 农艺师、经济、会计、统计师";
                    break;
                case "翻译":
                    result = "0306 翻译";
                    break;
                case "馆员":
                    result = "0307 馆员";
                    break;
            }
            return result;
        }
        #endregion

        /// <summary>
        /// 对指定的Excel表格赋值
        /// </summary>
        /// <param name="sheet">Excel Sheet</param>
        /// <param name="row">行Index</param>
        /// <param name="colum">列Index</param>
        /// <param name="obj">要赋值的值</param>
        protected void FundSetCellValue(Excel._Worksheet sheet, int row, int colum, object obj, bool isnum = false)
        {
            // Every writer goes through here. A null sheet throws ArgumentException with no
            // message.
            if (sheet == null)
            {
                throw new ArgumentException();
            }
            // The number format is set before the value is written, and it applies even when the
            // value turns out to be a string or a skipped zero.
            if (isnum)
            {
                Excel.Range rng = sheet.Range[sheet.Cells[row, colum], sheet.Cells[row, colum]];
                rng.NumberFormatLocal = "0.00"; //数值型的保留两位小数 
            }
            // Strings, including the text returned by GetStrFromDecimal, are written unchanged and
            // never get numeric conversion.
            if (obj is string)
            {
                sheet.Cells[row, colum] = (obj as string);
                return;
            }
            // A boxed decimal passes this test. It is rounded to two places with Math.Round's
            // default banker's rounding, e.g. 12.345 to 12.34 and 12.355 to 12.36, and then stored
            // as a double.
            if (obj is decimal?)
            {
                double r = 0;
                if (obj != null)
                {
                    decimal thed = 0;
                    thed = Math.Round((decimal)obj, 2);
                    // The rounded value goes to double through its string form, which is formatted
                    // and parsed with the same current culture.
                    r = double.Parse(thed.ToString());
                }
                // A zero value is not written at all, so the cell keeps its template content.
                if (r != 0)
                {
                    sheet.Cells[row, colum] = r;
                }
            }
            else if (obj is DateTime?)
            {
                if (obj != null)
                {
                    // Dates are written as text in the current culture's long-date pattern ("D").
                    sheet.Cells[row, colum] = ((DateTime)obj).ToString("D");
                }
                else
                {
                    sheet.Cells[row, colum] = "";
                }
            }
            else
            {
                // Any other type, such as int or a boxed enum, is written through ToString, and
                // null becomes an empty string.
                sheet.Cells[row, colum] = (obj == null ? "" : obj.ToString());
            }
        }
        /// <summary>
        /// Turns a decimal into two-decimal text, e.g. 3.5 into "3.50". Zero gives "" by default,
        /// or "0" when zeroisnull is false.
        /// </summary>
        private string GetStrFromDecimal(decimal number, bool zeroisnull = true)
        {
            if (number == 0.0M)
            {
                return zeroisnull ? "" : "0";
            }
            return number.ToString("F2");
        }
        /// <summary>
        /// Inserts rowCount blank rows starting at fromRowIndex. A count of zero or less inserts
        /// nothing.
        /// </summary>
        protected static void InsertRows(Excel._Worksheet thissheet, int fromRowIndex, int rowCount)
        {
            if (thissheet == null)
            {
                throw new ArgumentException();
            }
            // Each insert goes at the same index and pushes the earlier inserts and the rows below
            // further down. For example, inserting 3 rows at row 4 makes rows 4 to 6 new and moves
            // old row 4 to row 7.
            for (int i = 0; i < rowCount; i++)
            {
                (thissheet.Rows[fromRowIndex, System.Reflection.Missing.Value] as Excel.Range).Insert(System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            }
        }
        /// <summary>
        /// 根据Sheet序号获取Excel中对应的表
        /// </summary>
        /// <param name="sheetindex">Sheet序号</param>
        /// <returns>需要的sheet</returns>
        private Excel._Worksheet GetSheet(int sheetindex)
        {
            // Only negative indexes are rejected here, with a message about an empty name. Excel's
            // Sheets collection starts at 1.
            if (sheetindex < 0)
            {
                throw new ArgumentException("表名为空!");
            }
            if (this._workbook == null)
            {
                throw new ArgumentException();
            }
            // The as cast yields null for a sheet that is not a worksheet, such as a chart sheet,
            // and that reaches the NotImplementedException below.
            Excel._Worksheet sheet = this._workbook.Sheets[sheetindex] as Excel._Worksheet;
            if (sheet == null)
            {
                throw new NotImplementedException("未找到" + sheetindex + "模板!");
            }
            return sheet;
        }
        /// <summary>
        /// 获取报表文件到指定目录
        /// </summary>
        /// <returns></returns>
        public bool GetReportFile()
        {
            // Saves the filled workbook to _excelpathname, which is the full output file path. It
            // then always releases the COM objects and quits Excel, whether the save succeeded or
            // not.
            try
            {
                // With alerts and the overwrite prompt off, SaveAs replaces an existing file at
                // the path without asking, and nothing blocks the hidden instance.
                this._ExcelApp.DisplayAlerts = false;//不显示任何警告信息,如果为true那么在关闭是会出现类似“文件已修改，是否保存”的提示
                this._ExcelApp.AlertBeforeOverwriting = false;
                this._workbook.SaveAs(this._excelpathname, Excel.XlFileFormat.xlWorkbookNormal, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                return true;
            }
            catch (Exception ex)
            {
                // Any save error is rethrown as NotImplementedException carrying only the original
                // message. The original exception object is not attached.
                throw new NotImplementedException("未能输出报表" + ex.Message);
            }
            finally
            {
                // The finally block runs on success too, so after this method the workbook and
                // application can no longer be used.
                this.NAR(this._workbook);
                this.NAR(this._workbooks);
                this._ExcelApp.Quit();
                this.NAR(this._ExcelApp);
            }
        }
        /// <summary>
        /// 释放非托管资源
        /// </summary>
        /// <param name="o">非托管资源</param>
        private void NAR(object o)
        {
            // ReleaseComObject lowers the runtime-callable wrapper's reference count so Excel can
            // exit once all its references are gone. Any exception, such as for null or a non-COM
            // argument, is swallowed so that cleanup continues.
            try
            {
                Marshal.ReleaseComObject(o);
            }
            catch
            {
            }
            finally
            {
                o = null;
            }
        }
        /// <summary>
        /// Starts a hidden Excel instance and creates one new workbook from the template. The
        /// template file itself is left unchanged, because output goes through SaveAs to a
        /// different path.
        /// </summary>
        private void InitializeWorkbook()
        {
            try
            {
                if (string.IsNullOrEmpty(this._ExcelTemplateFileName))
                    throw new ArgumentException("Excel目录或Excel文件名为空!");
                string thefile = this._ExcelTemplateFileName;
                // ApplicationClass starts a new Excel process through COM, and that process stays
                // alive until Quit and the release in GetReportFile or GetExcel.
                this._ExcelApp = new Excel.ApplicationClass();
                if (this._ExcelApp == null)
                {
                    MessageBox.Show("本台电脑上缺少Excel组件，需要安装Office软件。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // The instance stays hidden. UserControl set to true is part of the setup.
                this._ExcelApp.Visible = false;
                this._ExcelApp.UserControl = true;
                this._workbooks = this._ExcelApp.Workbooks;
                // Workbooks.Add with a file name creates a new, unsaved workbook based on that
                // file rather than opening the file itself.
                this._workbook = this._workbooks.Add(thefile);
            }
            catch (FileNotFoundException ex)
            {
                throw ex;
            }
            // A null workbook after setup is reported as FileNotFoundException.
            if (this._workbook == null)
                throw new FileNotFoundException("找不到Excel文件!");
        }

        /// <summary>
        /// 为了导出，获取排好顺序的List
        /// </summary>
        /// <typeparam name="T">T为T<![CDATA[<]]>LineContainer,StringLine><![CDATA[>]]></typeparam>
        /// <typeparam name="C">泛型，类型为StringLine</typeparam>
        /// <param name="lines">专项集合</param>
        /// <param name="curcode">费用科目代码</param>
        /// <returns></returns>
        private SortedBindingList<C> GetCodeSortList<T, C>(T lines, string curcode, T newnulllines, C newnullline, bool ishavedetails = false) where T : BusinessListBase<T, C> where C : BusinessBase<C>, ICGSBGTBase
        {
            // Builds a code frame from the current cost directory for curcode and lets
            // LPrjBgtHelp.linetoshowFYMZ arrange the lines against it. A null arrangement gives
            // null. Otherwise the result is sorted by Sequence unless ishavedetails is true.
            CostDirectoryHelp cdh = new CostDirectoryHelp();
            Dictionary<string, string> hanzigs = cdh.GetFrame(GetCurCostDirectorys(), curcode);
            T result = LPrjBgtHelp.linetoshowFYMZ<T, C>(lines, hanzigs, newnulllines, newnullline, ishavedetails);
            if (result == null)
            { return null; }
            SortedBindingList<C> thebudgets = new SortedBindingList<C>(result);
            if (!ishavedetails)
                thebudgets.ApplySort("Sequence", ListSortDirection.Ascending);
            return thebudgets;
        }

        /// <summary>
        /// Returns the frame dictionary that CostDirectoryHelp.GetFrame builds for the given code
        /// from a freshly loaded cost directory.
        /// </summary>
        public Dictionary<string, string> GetThisCodeFrame(string code)
        {
            CostDirectoryHelp cdh = new CostDirectoryHelp();
            Dictionary<string, string> hanzigs = cdh.GetFrame(GetCurCostDirectorys(), code);
            return hanzigs;
        }

        public List<CostDirectory> GetCurCostDirectorys()
        {
            // The list is created empty just above, so the Count check always passes. Each call
            // loads the directory again from CostDirectoryHelp.GetOriginCostDirectory, and nothing
            // is cached between calls.
            List<CostDirectory> CostDirectorys = new List<CostDirectory>();
            if (CostDirectorys.Count == 0)
            {
                CostDirectoryHelp cdh = new CostDirectoryHelp();
                //部门预算体系
                CostDirectorys = cdh.GetOriginCostDirectory();
            }
            return CostDirectorys;
        }
        #endregion
    }

}
