/*
 * Builds budgets in memory with fixed names, years and a few line items. It runs the report
 * writers against the templates in TestEnv.Templates, writing each report to a fresh temp file,
 * then reopens the saved workbook or document with NPOI and checks titles, cell values, bold runs
 * and signature rows. Lwf, AddLwfs and AddGzsd set inputs whose derived amounts are worked out in
 * their comments, so each expected figure can be traced back to them. C and W read one cell as
 * text, and Xls and Docx reopen an output file. Budget sets the principal before each
 * ProjectBudget is created, and one test drives Word through interop and saves the document before
 * reading it back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using BudgetCompile.Library;
using BudgetCompile.Library.ExportDocument;
using BudgetCompile.Library.Help;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XWPF.UserModel;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace BudgetCompile.Tests
{
    /// <summary>
    /// The report writers (J7–J12, J15): each writes a report from a budget built here, from the shipped
    /// templates, and the written cells are read back with NPOI.
    /// </summary>
    public class ReportTests
    {
        /// <summary>
        /// Loaded once when the class is first used and shared by every test; subsets such as
        /// "F50", "F35" and "F05" are cut from it with GetFrame.
        /// </summary>
        static readonly List<CostDirectory> Cds = new CostDirectoryHelp().GetOriginCostDirectory();

        static ProjectBudget Budget(ProjectBudget.BudgetType type, ProjectBudget.BudgetStage stage)
        {
            // The principal is set before NewProjectBudget, so any role check made while creating
            // or reporting the budget sees Administrator.
            TestEnv.SignIn("Administrator");
            var pb = ProjectBudget.NewProjectBudget();
            pb.TheType = type; pb.TheStage = stage;
            pb.ProjectName = "测试项目"; pb.CompilePerson = "张三"; pb.CheckPerson = "李四";
            // These years reach the headings: the tests expect "起止年限2015年至2017年" and "（2016年度）".
            pb.TheYear = 2016; pb.StartYear = 2015; pb.EndYear = 2017;
            return pb;
        }

        // Budget = Price × Number / 10000
        static Budget_LWF Lwf(string name, string classify, decimal price, decimal number)
        {
            var l = Budget_LWF.NewBudget_LWF();
            // FWNR and ZCYQ are the same for every item; Classify decides which catalogue group
            // the item is listed under.
            l.Name = name; l.FWNR = "评审"; l.ZCYQ = "高级"; l.Classify = classify; l.Price = price; l.Number = number;
            return l;
        }

        // A = 1000 × 5 / 10000 = 0.50 in F50100100, B = 200 × 30 / 10000 = 0.60 in F50100400
        static void AddLwfs(ProjectBudget pb)
        {
            pb.LWFs.InsertItem(Lwf("专家咨询", "F50100100", 1000, 5));
            // The two items sit in different nine-digit codes, so the LWF sheet shows them under
            // separate numbered group headings.
            pb.LWFs.InsertItem(Lwf("野外雇工", "F50100400", 200, 30));
        }

        // GZSD G0101: 2000 × 1 × 100 / 10000 = 20.00 in all, × 50 = 10.00 this year
        static Dictionary<string, string> AddGzsd(ProjectBudget pb)
        {
            // Only GZL_ThisYear and GZL_All differ in the amounts: 50 of 100 units at 2000 gives
            // 10.00 this year and 20.00 in all.
            var g = Budget_GZSD.NewBudget_GZSD();
            g.Code = "G0101"; g.Name = g.ReportName = "1:5万地形测量"; g.GZL_MeasurementUnits = "km2";
            g.BudgetStandard = 2000; g.GZL_All = 100; g.GZL_ThisYear = 50;
            pb.GZSDs.InsertItem(g);
            // The returned codes and names let linetoshow put a G01 heading line above G0101;
            // callers that only need the item ignore it.
            return new Dictionary<string, string> { { "G01", "地形测绘" }, { "G0101", "1:5万地形测量" } };
        }

        /// <summary>
        /// A Guid name keeps each output apart from files left by earlier runs; the files stay in
        /// the temp folder.
        /// </summary>
        static string Out(string ext) { return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ext); }

        /// <summary>
        /// HSSFWorkbook reads the whole stream when it is constructed, so the workbook stays usable
        /// after the using block closes the file.
        /// </summary>
        static HSSFWorkbook Xls(string file) { using (var fs = File.OpenRead(file)) return new HSSFWorkbook(fs); }

        /// <summary>
        /// i is zero-based, while the row comments in the tests count from 1.
        /// </summary>
        static XWPFTable Docx(string file, int i) { using (var fs = File.OpenRead(file)) return new XWPFDocument(fs).Tables[i]; }

        static string C(ISheet s, int r, int c)
        {
            // A missing row or cell gives null rather than throwing, so tests can check that
            // nothing was written there.
            NPOI.SS.UserModel.ICell cell = s.GetRow(r) == null ? null : s.GetRow(r).GetCell(c);
            // Numeric cells come back through ToString, so a number 18.5 reads "18.5" and 10 reads
            // "10". Text such as "4.50" shows the writer stored a formatted string. Every other
            // cell type is read through StringCellValue.
            return cell == null ? null : cell.CellType == CellType.Numeric ? cell.NumericCellValue.ToString() : cell.StringCellValue;
        }

        /// <summary>
        /// The row and cell must exist, otherwise indexing throws.
        /// </summary>
        static string W(XWPFTable t, int r, int c) { return t.Rows[r].GetCell(c).GetText(); }

        /// <summary>
        /// Checks only the first run of the first paragraph, which is where the writers put the
        /// cell text.
        /// </summary>
        static bool Bold(XWPFTable t, int r, int c) { return t.Rows[r].GetCell(c).Paragraphs[0].Runs[0].IsBold; }

        [Fact] // J7: summary sheet from linetoshowFYGJHZs and the LWF sheet, written by GetReportFile
        public void ExcelSummaryAndLwfSheets()
        {
            var pb = Budget(ProjectBudget.BudgetType.YILEI, ProjectBudget.BudgetStage.Design);
            AddLwfs(pb);
            // The two incomes add to the 收入合计 of 3 + 1.5 = 4.50 asserted at row 7.
            pb.SR_CZBK_AllyearBudget = 3; pb.SR_DWZC_AllyearBudget = 1.5m;
            // The only all-year figure, so the F50 all-year total in 支出合计 comes out as 2.
            pb.FYGJHZs.GetFYGJHZ("F50100100").AllYearBudget = 2;
            Budget_FYGJHZs sum = LPrjBgtHelp.linetoshowFYGJHZs(pb, Cds);
            Budget_LWFs lwfs = LPrjBgtHelp.linetoshowFYMZ(pb.LWFs, new CostDirectoryHelp().GetFrame(Cds, "F50"), Budget_LWFs.NewBudget_LWFs(), Budget_LWF.NewBudget_LWF(), true);
            string file = Out(".xls");
            var h = new ExportExcelHelper(pb, TestEnv.Templates, file);
            // The && order stops at the first writer that returns false. Both sheets are filled
            // before GetReportFile saves the file.
            Assert.True(h.GetFYGJHZsReport(sum, Cds) && h.GetLWFsReport(lwfs) && h.GetReportFile());

            ISheet s = Xls(file).GetSheet("预工-1");
            Assert.Equal("经费预算总表（乙类）", C(s, 0, 0));  // YILEI -> 88YTemplet.xls
            Assert.Equal("起止年限2015年至2017年", C(s, 3, 2));
            Assert.Equal("4.50", C(s, 7, 1));   // 收入合计 = 3 + 1.5
            Assert.Equal("2.00", C(s, 12, 1));  // 支出合计: F50 all = its 9-digit children = 2
            // this year 0.50 + 0.60, plus 招待费 under F70 (default 1%): 1.10 × 1 / 99 = 0.01
            Assert.Equal("1.11", C(s, 12, 2));
            // rows from 7: six income/total lines, then the catalogue by code; F50 is its 28th entry -> row 40
            Assert.Equal("十、咨询劳务费", C(s, 40, 0));
            // The F50 heading carries the sum of its children this year, 0.50 + 0.60. Its first
            // child is on the next row, and the F50100400 line is three rows further down.
            Assert.Equal("1.10", C(s, 40, 2));
            Assert.Equal("  1.设计审查", C(s, 41, 0));
            Assert.Equal("0.50", C(s, 41, 2));
            Assert.Equal("0.60", C(s, 44, 2));
            // Lines start at row 7 and the signature row follows the last line directly, hence
            // sum.Count + 7.
            Assert.Equal("预算编制人:张三", C(s, sum.Count + 7, 0));

            // LWF lines: [1 设计审查][A][2 成果验收][3 临时聘用人员][4 野外雇工][B][合计], from row 6
            s = Xls(file).GetSheet("预工附表10(劳务)");
            // Group headings carry a sequence number and the group total. Item rows carry number,
            // price and amount.
            Assert.Equal("1", C(s, 6, 0));
            Assert.Equal("设计审查", C(s, 6, 1));
            Assert.Equal("0.50", C(s, 6, 6));
            Assert.Equal("专家咨询", C(s, 7, 1));
            Assert.Equal("5", C(s, 7, 4));
            Assert.Equal("1000", C(s, 7, 5));
            Assert.Equal("0.50", C(s, 7, 6));
            Assert.Equal("0.60", C(s, 11, 6));
            Assert.Equal("合  计", C(s, 12, 1));
            Assert.Equal("1.10", C(s, 12, 6));
            // The signature row comes directly after the 合计 row.
            Assert.Equal("预算编制人:张三", C(s, 13, 0));
            Assert.Equal("预算审核人:李四", C(s, 13, 5));

            // the summary through the Excel-or-Word switch; Word: first table, lines from row 8 (1-based) as in the sheet
            string xls = Out(".xls"), docx = Out(".docx");
            // The same summary lines go to both outputs; true selects Excel, false selects Word.
            Assert.True(new ExportExcelWordHelper(pb, TestEnv.Templates, xls, true).GetFYGJHZsReport(sum, Cds));
            Assert.True(new ExportExcelWordHelper(pb, TestEnv.Templates, docx, false).GetFYGJHZsReport(sum, Cds));
            Assert.Equal("1.11", C(Xls(xls).GetSheet("预工-1"), 12, 2));
            XWPFTable t = Docx(docx, 0);
            Assert.Equal("4.50", W(t, 7, 1));
            Assert.Equal("支出合计", W(t, 12, 0));
            Assert.Equal("1.11", W(t, 12, 2));
            Assert.Equal("十、咨询劳务费", W(t, 40, 0));
            // In Word the signature is one row lower than in Excel (sum.Count + 8), and it uses
            // the full-width colon "：" where the sheet uses ":".
            Assert.Equal("预算编制人：张三", W(t, sum.Count + 8, 0));
        }

        [Fact] // J7/J8/J11/J12: a template that is not there, or no output path
        public void MissingTemplateIsRefused()
        {
            var pb = Budget(ProjectBudget.BudgetType.YILEI, ProjectBudget.BudgetStage.Design);
            // A new empty directory, so no template can be found in it.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            var e = Assert.Throws<ArgumentException>(() => new ExportExcelHelper(pb, dir, Out(".xls")));
            // The message is the full template path followed by ",没有此文件！"; a YILEI design budget
            // looks for 88YTemplet.xls.
            Assert.Equal(Path.Combine(dir, "88YTemplet.xls") + ",没有此文件！", e.Message);
            // Changing type and stage switches the Word template to 88JLTemplet.doc.
            pb.TheType = ProjectBudget.BudgetType.JIALEI; pb.TheStage = ProjectBudget.BudgetStage.Approve;
            e = Assert.Throws<ArgumentException>(() => new ExportExcelWordHelper(pb, dir, Out(".doc"), false));
            Assert.Equal(Path.Combine(dir, "88JLTemplet.doc") + ",没有此文件！", e.Message);
            string xmhz = Path.Combine(dir, "XMHZTemplet.xls");
            // This helper and ConnectMSExcel take the full template path, not a directory.
            e = Assert.Throws<ArgumentException>(() => new ExportProjectHZExcelHelper(new DataSetFYHZ.DataTableGZSDHZDataTable(), xmhz, Out(".xls")));
            Assert.Equal(xmhz + ",没有此文件！", e.Message);
            e = Assert.Throws<ArgumentException>(() => new ConnectMSExcel(pb, xmhz, Out(".xls")));
            Assert.Equal(xmhz + ",没有此文件！", e.Message);
            // An empty output path is refused even when the templates exist.
            e = Assert.Throws<ArgumentException>(() => new ExportExcelHelper(pb, TestEnv.Templates, ""));
            Assert.Equal("报表目录为空！", e.Message);
            // Directory.Delete without recursion fails on a non-empty directory, so this also
            // shows no constructor wrote anything there.
            Directory.Delete(dir);
        }

        [Fact] // J8 (+J5 linetoshow): the GZSD table written to Excel (now saved too) and to Word
        public void GzsdTableToExcelAndWord()
        {
            var pb = Budget(ProjectBudget.BudgetType.JIALEI, ProjectBudget.BudgetStage.Approve);
            var frame = AddGzsd(pb);
            pb.GDJZ_Dgree_Budget = 1; pb.GDJZ_Dgree_All_Budget = 2;   // 合计 = 10 + 1 this year, 20 + 2 in all
            Budget_GZSDs lines = LPrjBgtHelp.linetoshow(pb, frame);    // [G01 sum][G0101][G99 合计]
            string xls = Out(".xls"), docx = Out(".docx");
            // The same lines go to both outputs; true selects Excel, false selects Word.
            Assert.True(new ExportExcelWordHelper(pb, TestEnv.Templates, xls, true).GetGZSDsReport(lines));
            Assert.True(new ExportExcelWordHelper(pb, TestEnv.Templates, docx, false).GetGZSDsReport(lines));

            ISheet s = Xls(xls).GetSheet("预工-2");
            Assert.Equal("工作手段经费预算表（甲类立项）", C(s, 0, 0));   // JIALEI approve -> 88JLTemplet.xls
            Assert.Equal("地形测绘", C(s, 7, 0));
            // The G01 heading repeats its single child: 20.00 in all and 10.00 this year.
            Assert.Equal("20.00", C(s, 7, 6));
            Assert.Equal("10.00", C(s, 7, 7));
            Assert.Equal("1:5万地形测量", C(s, 8, 0));
            // GZL_All 100 and BudgetStandard 2000 appear as written, with no decimals.
            Assert.Equal("100", C(s, 8, 3));
            Assert.Equal("2000", C(s, 8, 5));
            Assert.Equal("合  计", C(s, 9, 0));
            // The totals add the GDJZ figures set above: 20 + 2 in all and 10 + 1 this year.
            Assert.Equal("22.00", C(s, 9, 6));
            Assert.Equal("11.00", C(s, 9, 7));
            // The signature row comes directly after the 合计 row.
            Assert.Equal("预算审核人:李四", C(s, 10, 6));

            // Word: lines from table row 8 (1-based), one row added for the third line
            XWPFTable t = Docx(docx, 1);
            // The GZSD table is the second table in the document, and 11 rows means exactly one
            // row was inserted for the three lines.
            Assert.Equal(11, t.Rows.Count);
            Assert.Equal("（2016年度）", W(t, 2, 0));
            Assert.Equal("起止年限：2015年至2017年", W(t, 3, 1));
            Assert.Equal("地形测绘", W(t, 7, 0));
            // Heading lines are written bold and item lines are not.
            Assert.True(Bold(t, 7, 0));
            Assert.Equal("20.00", W(t, 7, 6));
            Assert.Equal("1:5万地形测量", W(t, 8, 0));
            Assert.False(Bold(t, 8, 0));
            Assert.Equal("50", W(t, 8, 4));
            Assert.Equal("10.00", W(t, 8, 7));
            Assert.Equal("22.00", W(t, 9, 6));
            Assert.Equal("11.00", W(t, 9, 7));
            Assert.Equal("预算编制人：张三", W(t, 10, 0));
        }

        [Fact] // J9: MSWordReport fills a table of an open document; the caller saves it
        public void WordLwfTable()
        {
            var pb = Budget(ProjectBudget.BudgetType.YILEI, ProjectBudget.BudgetStage.Design);
            AddLwfs(pb);
            Budget_LWFs lines = LPrjBgtHelp.linetoshowFYMZ(pb.LWFs, new CostDirectoryHelp().GetFrame(Cds, "F50"), Budget_LWFs.NewBudget_LWFs(), Budget_LWF.NewBudget_LWF());
            // Starts Word through COM; the document is built from a template and saved under a new
            // name.
            var app = new Word.ApplicationClass();
            object template = Path.Combine(TestEnv.Templates, "88YTemplet.doc"), file = Out(".docx");
            Word._Document doc = app.Documents.Add(ref template);
            // Word's Tables collection counts from 1, so these are NPOI table indexes 11 and 8
            // when the file is read back below.
            Word.Table table = doc.Tables[12], chlf = doc.Tables[9];   // 预工附表10(劳务), 预工附表7（差旅）
            // The table is passed by ref, as GetLWFExcelReport declares it.
            Assert.True(new MSWordReport(pb, app, doc).GetLWFExcelReport(ref table, lines));
            var ch = Budget_CHLF.NewBudget_CHLF();
            ch.CCLC = "北京-拉萨"; ch.Classify = "F35"; ch.Days = 10; ch.PersonNum = 2; ch.ZSFZCBZ = 300;   // 300 × 10 × 2 / 10000 = 0.60
            pb.CHLFs.InsertItem(ch);
            // Travel lines are built from the F35 frame and written into the second table of the
            // same open document.
            Assert.True(new MSWordReport(pb, app, doc).GetCHLFExcelReport(ref chlf, LPrjBgtHelp.linetoshowCHLFs(pb, new CostDirectoryHelp().GetFrame(Cds, "F35"))));
            // The document must be saved here, before NPOI can read the written tables.
            doc.SaveAs(ref file);

            // [A][B][合计] from row 7 (1-based); one row added; signature two rows after the last line
            XWPFTable t = Docx((string)file, 11);
            Assert.Equal(11, t.Rows.Count);
            Assert.Equal("子项目名称：测试项目", W(t, 3, 0));
            Assert.Equal("专家咨询", W(t, 6, 1));
            Assert.Equal("5", W(t, 6, 4));
            Assert.Equal("1000", W(t, 6, 5));
            Assert.Equal("0.50", W(t, 6, 6));
            Assert.Equal("0.60", W(t, 7, 6));
            Assert.Equal("合  计", W(t, 8, 1));
            // The 合计 line is bold.
            Assert.True(Bold(t, 8, 1));
            Assert.Equal("1.10", W(t, 8, 6));
            // The signature is two rows below 合计 (row 8 + 2).
            Assert.Equal("预算编制人：张三", W(t, 10, 0));

            // [item][合计] from row 9 (1-based), under the captions of row 8
            t = Docx((string)file, 8);
            // Twelve rows: row 8 keeps the captions, the item is at row 9 and 合计 at row 10, then
            // the signature two rows later.
            Assert.Equal(12, t.Rows.Count);
            Assert.Equal("出差路线", W(t, 7, 1));
            Assert.Equal("北京-拉萨", W(t, 8, 1));
            Assert.Equal("0.60", W(t, 8, 6));
            Assert.Equal("合  计", W(t, 9, 1));
            Assert.Equal("0.60", W(t, 9, 6));
            Assert.Equal("预算编制人：张三", W(t, 11, 0));
        }

        [Fact] // J10: the compile-description .docx, five headed sections
        public void CompileDescriptionDocx()
        {
            var pb = Budget(ProjectBudget.BudgetType.YILEI, ProjectBudget.BudgetStage.Design);
            // Each field fills the body text of one of the five sections.
            pb.DOC1_XMGK = "概况"; pb.DOC2_YSBZYJ = "依据"; pb.DOC3_FYBJ_CSYJ = "标准"; pb.DOC4_HLX_KKXFX = "分析"; pb.DOC5_XYSMWT = "问题";
            string file = Out(".docx");
            ExportWord.GetBudgetCompileDoc(pb, file);
            IList<XWPFRun> runs;
            // All headings and texts are runs of the first paragraph, with line breaks ending each
            // run, so the comparison trims '\n'.
            using (var fs = File.OpenRead(file)) runs = new XWPFDocument(fs).Paragraphs[0].Runs;
            string[] texts = { "一、项目编制说明", "    (一)项目概况", "概况", "    (二)预算编制依据", "依据", "    (三)采用的费用标准和测算依据", "标准",
                               "    (四)项目预算的合理性及可靠性分析", "分析", "    (五)需要说明的问题", "问题" };
            Assert.Equal(texts.Length, runs.Count);
            for (int i = 0; i < texts.Length; i++)
            {
                Assert.Equal(texts[i], runs[i].Text.TrimEnd('\n'));
                // Runs 0 and 1 are the title and first heading. After that, odd indexes are
                // headings and even indexes are texts: i = 2 ("概况") is not bold, i = 3 is bold.
                Assert.Equal(i < 2 || i % 2 == 1, runs[i].IsBold);   // headings bold, texts not
                Assert.Equal(14, runs[i].FontSize);
            }
            // Out("") names a directory that is never created, so saving fails. The writer
            // rethrows the failure as NotImplementedException.
            var e = Assert.Throws<NotImplementedException>(() => ExportWord.GetBudgetCompileDoc(pb, Path.Combine(Out(""), "x.docx")));
            Assert.IsType<DirectoryNotFoundException>(e.InnerException);   // the cause is kept
        }

        static List<ProManageFile> Files(params ProjectBudget[] pbs)
        {
            var list = new List<ProManageFile>();
            // Wraps each budget the way the project summaries read it, through
            // ProBudgetFile.CurBudget.
            foreach (var pb in pbs) list.Add(new ProManageFile { ProBudgetFile = new ProBudgetFile { CurBudget = pb } });
            return list;
        }

        [Fact] // J11: multi-project GZSD summary (YILEI skipped) written to 项目汇总
        public void ProjectGzsdSummaryToExcel()
        {
            var p1 = Budget(ProjectBudget.BudgetType.JIALEI, ProjectBudget.BudgetStage.Approve);
            AddGzsd(p1);
            p1.BKYJF_Budget = 1.5m; p1.GDJZ_Dgree_Budget = 2;          // total 10 + 2 + 1.5 = 13.5; G12 column gets 1.5
            var p2 = Budget(ProjectBudget.BudgetType.YILEI, ProjectBudget.BudgetStage.Design);
            AddGzsd(p2);
            var p3 = Budget(ProjectBudget.BudgetType.JIALEI_QITA, ProjectBudget.BudgetStage.Design);
            p3.ProjectName = "项目三";
            var g = Budget_GZSD.NewBudget_GZSD();
            // The item has no name; 1000 × 50 / 10000 gives 5.00 this year, under G02.
            g.Code = "G0201"; g.BudgetStandard = 1000; g.GZL_ThisYear = 50;   // 5.00 this year
            p3.GZSDs.InsertItem(g);
            var table = LPrjBgtHelp.linetoshowProjectGZSDHZs(Files(p1, p2, p3), Cds);
            // Three rows: the 支出合计 row plus the two non-YILEI projects.
            Assert.Equal(3, table.Rows.Count);
            string file = Out(".xls");
            var h = new ExportProjectHZExcelHelper(table, Path.Combine(TestEnv.Templates, "XMHZTemplet.xls"), file);
            Assert.True(h.GetGZSDHZsReport() && h.GetReportFile());

            ISheet s = Xls(file).GetSheet("项目汇总");
            Assert.Equal("  支出合计", C(s, 1, 1));
            // 13.5 from the first project plus 5 from the third; the YILEI project adds nothing.
            Assert.Equal("18.5", C(s, 1, 4));
            // Only the first project has a G01 item counted, 10 this year.
            Assert.Equal("10", C(s, 1, 5));     // G01
            Assert.Equal("1.5", C(s, 1, 15));   // G12 <- 不可预见费
            Assert.Equal("2", C(s, 1, 16));     // 工地建筑
            Assert.Equal("1", C(s, 2, 0));
            Assert.Equal("甲类", C(s, 2, 2));
            Assert.Equal("立项", C(s, 2, 3));
            Assert.Equal("13.5", C(s, 2, 4));
            Assert.Equal("2", C(s, 3, 0));      // YILEI project left out, numbering goes on
            Assert.Equal("项目三", C(s, 3, 1));
            Assert.Equal("设计", C(s, 3, 3));
            // The third project's G0201 amount lands in the G02 column.
            Assert.Equal("5", C(s, 3, 6));
        }

        [Fact] // J11: fee summary: JIALEI approve takes its total from GZSD and only the 委托/设备/出国 columns
        public void ProjectFeeSummaryJialeiApprove()
        {
            var p1 = Budget(ProjectBudget.BudgetType.YILEI, ProjectBudget.BudgetStage.Design);
            var p2 = Budget(ProjectBudget.BudgetType.JIALEI, ProjectBudget.BudgetStage.Approve);
            AddGzsd(p2);
            foreach (var pb in new[] { p1, p2 })
            {
                // Both budgets get identical inputs, so any difference in the table comes from
                // type and stage.
                pb.ThisyearBudget = 3;
                pb.FYGJHZs.GetFYGJHZ("F50").ThisYearBudget = 1.1m;
                pb.FYGJHZs.GetFYGJHZ("F55").ThisYearBudget = 2;
            }
            var cds = new CostDirectoryHelp().GetOriginHZCostDirectory();
            var table = LPrjBgtHelp.linetoshowProjectFYHZs(Files(p1, p2), cds);
            // column = 5 + index in the HZ catalogue: F50 is 31st -> 36, F55 is 37th -> 42
            Assert.Equal(3m, table.Rows[1][4]);
            // A YILEI design budget takes its total from ThisyearBudget (3) and keeps its F50
            // figure.
            Assert.Equal(1.1m, table.Rows[1][36]);
            // For JIALEI approve the total is the GZSD amount this year, 2000 × 50 / 10000 = 10,
            // not ThisyearBudget.
            Assert.Equal(10m, table.Rows[2][4]);
            // F50 is not one of the columns a JIALEI approve budget fills, so the cell stays
            // DBNull.
            Assert.Equal(DBNull.Value, table.Rows[2][36]);
            Assert.Equal(2m, table.Rows[2][42]);
            // Row 0 is the total: 3 + 10 = 13, and F55 is 2 + 2 = 4.
            Assert.Equal(13m, table.Rows[0][4]);
            Assert.Equal(4m, table.Rows[0][42]);
            string file = Out(".xls");
            var h = new ExportProjectHZExcelHelper(table, Path.Combine(TestEnv.Templates, "XMHZTemplet.xls"), file);
            Assert.True(h.GetFYGJHZsReport() && h.GetReportFile());
            ISheet s = Xls(file).GetSheet("项目汇总");
            // Table row r appears on sheet row r + 1 below the header row, written as numbers.
            Assert.Equal("13", C(s, 1, 4));
            Assert.Equal("1.1", C(s, 2, 36));
            // The DBNull cell comes out as an empty string.
            Assert.Equal("", C(s, 3, 36));
            Assert.Equal("2", C(s, 3, 42));
        }

        [Fact] // J12: default MIS codes, and an item with no code refused
        public void MisCodesDefaultAndCheck()
        {
            var pb = Budget(ProjectBudget.BudgetType.YILEI, ProjectBudget.BudgetStage.Design);
            var bgf = Budget_BGF.NewBudget_BGF(); bgf.Name = "办公用品";
            pb.BGFs.InsertItem(bgf);
            var sdf = Budget_SDF.NewBudget_SDF(); sdf.Name = "电"; sdf.Classify = CostDirectoryHelp.SDFDF;
            pb.SDFs.InsertItem(sdf);
            var clf = Budget_CLF.NewBudget_CLF(); clf.Name = "柴油"; clf.Classify = CostDirectoryHelp.CLF5code;
            var clf2 = Budget_CLF.NewBudget_CLF(); clf2.Name = "岩心箱"; clf2.Classify = "F45100100"; clf2.InterfaceClassify = "自定";
            pb.CLFs.InsertItem(clf); pb.CLFs.InsertItem(clf2);
            AddLwfs(pb);
            var helper = new ConnectMSystemHelper();
            // Fills InterfaceClassify from each item's Classify; an item that already has one,
            // like clf2, keeps it.
            helper.GetDefaultMSCode(pb);
            Assert.Equal("30201 办公费", bgf.InterfaceClassify);
            Assert.Equal("30206 电费", sdf.InterfaceClassify);
            Assert.Equal("30225 专用燃料费", clf.InterfaceClassify);
            Assert.Equal("自定", clf2.InterfaceClassify);
            Assert.Equal("", pb.LWFs[0].InterfaceClassify);   // no default for 劳务费
            // IsCanConnect throws a plain Exception naming the table and the first item whose code
            // is empty.
            var e = Assert.Throws<Exception>(() => helper.IsCanConnect(pb));
            Assert.Equal("咨询劳务费预算明细表中专家咨询的对接科目为空!", e.Message);
            foreach (Budget_LWF l in pb.LWFs) l.InterfaceClassify = "30226 劳务费";
            // Once every LWF item has a code, the check returns true.
            Assert.True(helper.IsCanConnect(pb));

            // no 办公费 items: the other tables still get their defaults and are still checked
            pb = Budget(ProjectBudget.BudgetType.YILEI, ProjectBudget.BudgetStage.Design);
            sdf = Budget_SDF.NewBudget_SDF(); sdf.Name = "电"; sdf.Classify = CostDirectoryHelp.SDFDF;
            pb.SDFs.InsertItem(sdf);
            AddLwfs(pb);
            // With no BGF items, SDF still receives its default and LWF is still checked.
            helper.GetDefaultMSCode(pb);
            Assert.Equal("30206 电费", sdf.InterfaceClassify);
            e = Assert.Throws<Exception>(() => helper.IsCanConnect(pb));
            Assert.Equal("咨询劳务费预算明细表中专家咨询的对接科目为空!", e.Message);
        }

        static ProjectBudget WithPersons()
        {
            var pb = Budget(ProjectBudget.BudgetType.YILEI, ProjectBudget.BudgetStage.Design);
            foreach (var p in new[] { new { N = "王五", T = 12m, Z = 5000m }, new { N = "赵六", T = 6m, Z = 3000m } })
            {
                var r = Budget_RYF.NewBudget_RYF();
                // Amounts work out as WorkTime × ZCBZ / 10000: 6.00 for the first person and 1.80
                // for the second.
                r.Name = p.N; r.Age = 40; r.WorkUnit = "地调院"; r.WorkEffect = "填图"; r.WorkTime = p.T; r.ZCBZ = p.Z; r.Classify = "F05";
                pb.RYFs.InsertItem(r);
            }
            return pb;
        }

        [Fact] // J12: NPOI variant, the 人员费 sheet (合计 line left out)
        public void MisPersonSheet()
        {
            var pb = WithPersons();
            Budget_RYFs lines = LPrjBgtHelp.linetoshowRYFs(pb, new CostDirectoryHelp().GetFrame(Cds, "F05"));
            string file = Out(".xls");
            // Takes the template's full path, like ExportProjectHZExcelHelper.
            var x = new ConnectMSExcel(pb, Path.Combine(TestEnv.Templates, "ConnectMSTemplet.xls"), file);
            Assert.True(x.GetRYFsReport(lines) && x.GetReportFile());
            ISheet s = Xls(file).GetSheet("人员费");
            Assert.Equal("王五", C(s, 2, 0));
            Assert.Equal("40", C(s, 2, 1));
            // WorkTime is written as text with one decimal, so 12 reads "12.0".
            Assert.Equal("12.0", C(s, 2, 6));
            Assert.Equal("5000", C(s, 2, 8));
            Assert.Equal("6.00", C(s, 2, 9));    // 12 × 5000 / 10000
            Assert.Equal("赵六", C(s, 3, 0));
            Assert.Equal("1.80", C(s, 3, 9));    // 6 × 3000 / 10000
            Assert.True(string.IsNullOrEmpty(C(s, 4, 0)));
            Assert.Equal(4, s.LastRowNum);       // the template's spare row; none inserted for the 合计 line
        }

        [Fact] // J12: Excel-automation variant, sheets by index and the 汇总 totals
        public void MisWorkbookByAutomation()
        {
            var pb = WithPersons();
            // 300 × 20 / 10000 = 0.60.
            var bgf = Budget_BGF.NewBudget_BGF(); bgf.Name = "办公用品"; bgf.MeasurementUnits = "人·月"; bgf.Price = 300; bgf.Number = 20;  // 0.60
            pb.BGFs.InsertItem(bgf);
            AddLwfs(pb);
            // The defaults give BGF its code; LWF has no default, so its items are set by hand
            // below.
            new ConnectMSystemHelper().GetDefaultMSCode(pb);
            foreach (Budget_LWF l in pb.LWFs) l.InterfaceClassify = "30226 劳务费";
            // meetings: 300 × 2 days × 10 persons / 10000 = 0.60; one with no days yet; a training with no persons yet
            foreach (var m in new[] { new { N = "评审会", C = "30215 会议费", D = 2, P = 10 }, new { N = "座谈会", C = "30215 会议费", D = 0, P = 5 }, new { N = "培训班", C = "30216 培训费", D = 3, P = 0 } })
            {
                var h = Budget_HYF.NewBudget_HYF();
                // JTF 0.2 is added to each meeting's amount, which is why the meeting without days
                // still shows 0.20.
                h.HYMC = m.N; h.InterfaceClassify = m.C; h.Days = m.D; h.PersonNum = m.P; h.ZSFZCBZ = 300; h.JTF = 0.2m;
                pb.HYFs.InsertItem(h);
            }
            string file = Out(".xls");
            // Fills the workbook through Excel automation and saves it to file.
            new ConnextMSystemMSExcel(pb, Path.Combine(TestEnv.Templates, "ConnextMSTemplet.xls"), file).GetExcel();

            HSSFWorkbook wb = Xls(file);
            // NPOI sheet indexes start at 0, Excel's Sheets at 1, hence the pairs in the comments.
            ISheet s = wb.GetSheetAt(2);   // Sheets[3] 人员费
            Assert.Equal("王五", C(s, 2, 0));
            Assert.Equal("6.00", C(s, 2, 9));
            s = wb.GetSheetAt(3);          // Sheets[4] 办公费
            Assert.Equal("办公用品", C(s, 2, 0));
            Assert.Equal("30201 办公费", C(s, 2, 1));
            Assert.Equal("300", C(s, 2, 3));
            // The price cell keeps a "0.00" number format.
            Assert.Equal("0.00", s.GetRow(2).GetCell(3).CellStyle.GetDataFormatString());
            Assert.Equal("0.60", C(s, 2, 5));
            s = wb.GetSheetAt(8);          // Sheets[9] 会议费: price per person-day left empty without days or persons
            Assert.Equal("400.00", C(s, 2, 6)); // 0.80 × 10000 / 2 / 10
            Assert.Equal("0.80", C(s, 2, 7));   // 0.60 + 交通费 0.20
            Assert.Equal("座谈会", C(s, 3, 0));
            Assert.Equal("", C(s, 3, 6));
            Assert.Equal("0.20", C(s, 3, 7));
            // The training, coded 30216 培训费, is written to this sheet, not to the meeting sheet.
            s = wb.GetSheetAt(20);         // Sheets[21] 其他费用
            Assert.Equal("培训班", C(s, 2, 0));
            // Its price per person-day stays empty because it has no persons.
            Assert.Equal("", C(s, 2, 5));
            s = wb.GetSheetAt(13);         // Sheets[14] 劳务费
            Assert.Equal("专家咨询", C(s, 2, 0));
            Assert.Equal("30226 劳务费", C(s, 2, 1));
            Assert.Equal("0.50", C(s, 2, 6));
            s = wb.GetSheetAt(0);          // 汇总: B53 人员费, B54 办公费 … B64 劳务费
            Assert.Equal("7.8", C(s, 52, 1));   // 6.00 + 1.80
            // The 汇总 sheet holds numbers: 0.60 reads "0.6", and 0.50 + 0.60 for 劳务费 reads "1.1".
            Assert.Equal("0.6", C(s, 53, 1));
            Assert.Equal("1.1", C(s, 63, 1));
        }

        [Fact] // J15: the persons table (ExportPersonToTable's shape) to sheet1
        public void CustomPersonsToExcel()
        {
            var dt = new DataTable();
            // Four string columns in the order they appear on the sheet.
            foreach (var c in new[] { "Name", "Birthday", "Unit", "Duty" }) dt.Columns.Add(c, typeof(string));
            dt.Rows.Add("王五", "1970-01-02", "地调院", "研究员");
            dt.Rows.Add("赵六", "1980-03-04", "矿产所", "工程师");
            dt.Rows.Add("孙七", "1990-05-06", "测绘队", "助理工程师");
            string file = Out(".xls");
            Assert.True(new ExportCustomDataExcelHelper(dt, Path.Combine(TestEnv.Templates, "CustomDataTemplet.xls"), file).GetReportFile());
            ISheet s = Xls(file).GetSheet("sheet1");
            // Row 0 keeps the template's caption; data rows start at row 1.
            Assert.Equal("姓名", C(s, 0, 0));
            Assert.Equal("王五", C(s, 1, 0));
            Assert.Equal("1980-03-04", C(s, 2, 1));
            Assert.Equal("测绘队", C(s, 3, 2));
            Assert.Equal("助理工程师", C(s, 3, 3));
            // LastRowNum 3 means exactly the three data rows were written after the caption.
            Assert.Equal(3, s.LastRowNum);
        }
    }
}
