/*
 * Checks the budget library's money calculations on in-memory ProjectBudget objects, with amounts
 * in 万元. Small factories build single items, and FeePb and GzsdPb build two prepared budgets. Each
 * check fills tables with InsertItem, then calls the static or instance helpers and compares sums,
 * maxima, report lines, multi-project tables, rule messages and copied tables. Each expected
 * amount can be traced from the item prices and quantities. Rule checks capture their message
 * boxes through Shown rather than waiting on a user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BudgetCompile.Library;
using BudgetCompile.Library.Help;
using Xunit;
using BT = BudgetCompile.Library.ProjectBudget.BudgetType;
using BS = BudgetCompile.Library.ProjectBudget.BudgetStage;

namespace BudgetCompile.Tests
{
    // In memory. Money in 万元: item Budget = Price × quantity / 10000, 2 places.
    public class BudgetCalcTests
    {
        /// <summary>
        /// Every budget here is created through this method, so signing in always comes before
        /// ProjectBudget.NewProjectBudget.
        /// </summary>
        static ProjectBudget NewPb() { TestEnv.SignIn("Administrator"); return ProjectBudget.NewProjectBudget(); }

        /// <summary>
        /// Lwf(3000, 20, …) gives Budget 3000 × 20 / 10000 = 6.0; the name only matters where
        /// report lines are listed by Name.
        /// </summary>
        static Budget_LWF Lwf(decimal price, decimal n, string code, string name = "专家咨询")
        { var x = Budget_LWF.NewBudget_LWF(); x.Name = name; x.Price = price; x.Number = n; x.Classify = code; return x; }

        /// <summary>
        /// The quantity of an other-fee item is GZL, so Qtf(2000, 10, …) is 2.0 and Qtf(1000, 10,
        /// …) is 1.0.
        /// </summary>
        static Budget_QTF Qtf(decimal price, decimal gzl, string code)
        { var x = Budget_QTF.NewBudget_QTF(); x.Name = "其他"; x.Price = price; x.GZL = gzl; x.Classify = code; return x; }

        /// <summary>
        /// Sbgzf(350000, 1, …) is 35.0 and Sbgzf(10000, 1, …) is 1.0.
        /// </summary>
        static Budget_SBGZF Sbgzf(decimal price, decimal n, string code)
        { var x = Budget_SBGZF.NewBudget_SBGZF(); x.Name = "设备"; x.Price = price; x.Number = n; x.Classify = code; return x; }

        /// <summary>
        /// Name and Code are both set to the code. The this-year budget works out as BudgetStandard
        /// × ArearDegree × GZL_ThisYear / 10000, e.g. 1000 × 1.2 × 50 / 10000 = 6.00. The all-year
        /// budget uses GZL_All the same way. gdjzBase marks whether the item counts toward the GDJZ
        /// base.
        /// </summary>
        static Budget_GZSD Gzsd(string code, decimal std, decimal area, decimal gzlThis, decimal gzlAll, bool gdjzBase)
        {
            var x = Budget_GZSD.NewBudget_GZSD(); x.Name = code; x.Code = code; x.BudgetStandard = std;
            x.ArearDegree = area; x.GZL_ThisYear = gzlThis; x.GZL_All = gzlAll; x.GDJZ_Base = gdjzBase; return x;
        }

        // BGF 1.5, LWF 6.0, WTYWF 4.0, QTF 2.0 (+ 招待费 item 1.0), 招待费 rate 5%.
        static ProjectBudget FeePb(bool withZdfItem)
        {
            var pb = NewPb();
            // 1500 × 10 / 10000 = 1.5.
            var bgf = Budget_BGF.NewBudget_BGF(); bgf.Name = "办公"; bgf.Price = 1500; bgf.Number = 10; bgf.Classify = "F10";
            pb.BGFs.InsertItem(bgf);
            pb.LWFs.InsertItem(Lwf(3000, 20, "F50100100"));
            // The delegated item's quantity is WXGZL: 20000 × 2 / 10000 = 4.0.
            var w = Budget_WTYWF.NewBudget_WTYWF(); w.Name = "施工"; w.Price = 20000; w.WXGZL = 2; w.Classify = "F55100300";
            pb.WTYWFs.InsertItem(w);
            pb.QTFs.InsertItem(Qtf(2000, 10, "F70100300"));
            // The optional item sits under the 招待费 code, so the ZDF sums treat it apart from the
            // 2.0 item.
            if (withZdfItem) pb.QTFs.InsertItem(Qtf(1000, 10, CostDirectoryHelp.ZDFcode));
            // The rate is a percentage; ZDF is computed from it on demand, not stored as an item.
            pb.ThisYearZDFBL = 5;
            return pb;
        }

        // GZSD this/all: G0101 6.00/12.00 (GDJZ base), G070101 4.69/9.38 (GDJZ + BKYJF base),
        // G1101 2.00/4.00 (no base), G070220 1.00/2.00 (GDJZ base, excluded from the BKYJF base).
        static ProjectBudget GzsdPb()
        {
            var pb = NewPb();
            pb.GZSDs.InsertItem(Gzsd("G0101", 1000, 1.2m, 50, 100, true));
            pb.GZSDs.InsertItem(Gzsd("G070101", 2345, 1, 20, 40, true));
            pb.GZSDs.InsertItem(Gzsd("G1101", 500, 1, 40, 80, false));
            pb.GZSDs.InsertItem(Gzsd("G070220", 1000, 1, 10, 20, true));
            // These four amounts stay within the maxima derived later (0.46, 0.93, 0.59, 1.18), so
            // the whole-budget check passes as built.
            pb.BKYJF_Budget = 0.2m; pb.BKYJF_All_Budget = 0.4m;
            pb.GDJZ_Dgree_Budget = 0.3m; pb.GDJZ_Dgree_All_Budget = 0.6m;
            return pb;
        }

        // ---- J3 catalogue and FYGJHZ ----

        [Fact]
        public void BudgetCalc_CatalogueFrames()
        {
            var cdh = new CostDirectoryHelp();
            var cds = cdh.GetOriginCostDirectory();
            // The frame is an ordered map from the child codes under F50 to numbered display
            // names.
            var frame = cdh.GetFrame(cds, "F50");
            Assert.Equal(new[] { "F50100100", "F50100200", "F50100300", "F50100400" }, frame.Keys.ToArray());
            Assert.Equal("1.设计审查", frame["F50100100"]);
            // F05 is not a classify row, so its frame holds the code itself mapped to its chapter
            // title.
            Assert.Equal("一、人员费", cdh.GetFrame(cds, "F05")["F05"]);
            // Both an empty code and an empty catalogue throw ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => cdh.GetFrame(cds, ""));
            Assert.Throws<ArgumentNullException>(() => cdh.GetFrame(new List<CostDirectory>(), "F50"));
            var pb = NewPb();
            // A new budget gets exactly one summary line per catalogue entry.
            Assert.Equal(cds.Count, pb.FYGJHZs.Count);
            // 15-digit codes sort after their parent: 70100100100200 / 10^6
            Assert.Equal(70100100.1002m, pb.FYGJHZs.GetFYGJHZ("F70100100100200").Sequence);
            var last = pb.FYGJHZs[pb.FYGJHZs.Count - 1]; // each line is its own item
            Assert.Equal(pb.FYGJHZs.Count - 1, pb.FYGJHZs.IndexOf(last));
            // A negative all-year total makes the line invalid.
            last.AllYearBudget = -1;
            Assert.False(last.IsValid); // 总预算不能小于0
        }

        [Fact]
        public void BudgetCalc_GetFYCodeAddsUserCode()
        {
            var cdh = new CostDirectoryHelp();
            var now = cdh.GetOriginCostDirectory();
            // now is this budget's catalogue with user entry 甲 at F50100401. outs is the incoming
            // one, with 乙 at the same code and 甲 at F50100405.
            now.Add(new CostDirectory("甲", "F50100401", "", CostDtyState.TwoThisDelEdit));
            var outs = cdh.GetOriginCostDirectory();
            outs.Add(new CostDirectory("乙", "F50100401", "", CostDtyState.TwoThisDelEdit));
            outs.Add(new CostDirectory("甲", "F50100405", "", CostDtyState.TwoThisDelEdit));
            var pb = NewPb();
            int n = pb.FYGJHZs.Count;
            string code;
            // 乙 is new here: next code after the last F50 nine-digit code (F50100401)
            CostDirectoryHelp.GetFYCode("F50100401", out code, now, outs, pb);
            Assert.Equal("F50100402", code);
            var added = pb.FYGJHZs.GetFYGJHZ("F50100402");
            Assert.Equal("乙", added.Name);
            // A nine-digit code's Sequence is its digits read as a number.
            Assert.Equal(50100402m, added.Sequence);
            // 甲 exists under the same name: its code here, nothing added
            CostDirectoryHelp.GetFYCode("F50100405", out code, now, outs, pb);
            Assert.Equal("F50100401", code);
            // Across the two calls, only 乙 added a summary line.
            Assert.Equal(n + 1, pb.FYGJHZs.Count);
            // A standard catalogue code present in both lists gives an empty code back.
            CostDirectoryHelp.GetFYCode("F50100100", out code, now, outs, pb);
            Assert.Equal("", code);
            // GetFYCode also appended 乙 to the now list, and user entries are numbered after the
            // four standard ones.
            var frame = cdh.GetFrame(now, "F50");
            Assert.Equal("5.甲", frame["F50100401"]);
            Assert.Equal("6.乙", frame["F50100402"]);
            var cd = new CostDirectory("丙", "F50000401");
            // GetNewCode adds one to the numeric tail and keeps its zero padding.
            cd.GetNewCode(cd.Code);
            Assert.Equal("F50000402", cd.Code); // the six digits keep their width
            // Comparing with a plain string fails with a general Exception wrapping an
            // InvalidCastException.
            Assert.IsType<InvalidCastException>(Assert.Throws<Exception>(() => cd.CompareTo("F50")).InnerException);
        }

        // ---- J4 summary sums ----

        [Fact]
        public void BudgetCalc_FeeSumsAndZDF()
        {
            var pb = FeePb(true);
            Assert.Equal(6.0m, LPBgtSumHelp.GetSumLWF(pb.LWFs));
            // With false, both the 1.0 招待费 item and the computed ZDF are left out, leaving only
            // the 2.0 item.
            Assert.Equal(2.0m, LPBgtSumHelp.GetSumQTF(pb, false));
            // ZDF base excludes WTYWF and the 招待费 item: 9.5 × 5 / 95
            Assert.Equal(0.5m, LPBgtSumHelp.GetZDF(pb));
            // The default sum adds the item and the computed ZDF: 2.0 + 1.0 + 0.5.
            Assert.Equal(3.5m, LPBgtSumHelp.GetSumQTF(pb));
            // 1.5 (BGF) + 6.0 (LWF) + 4.0 (WTYWF) + 3.5 (QTF) = 15.0.
            Assert.Equal(15.0m, LPBgtSumHelp.GetThisyearBudget(pb));
            pb.ThisYearZDFBL = 3; // 9.5 × 3 / 97 = 0.2938
            Assert.Equal(0.29m, LPBgtSumHelp.GetZDF(pb));
            pb.ThisYearZDFBL = 0;
            // A zero rate gives zero ZDF, and the QTF sum falls back to 2.0 + 1.0.
            Assert.Equal(0m, LPBgtSumHelp.GetZDF(pb));
            Assert.Equal(3.0m, LPBgtSumHelp.GetSumQTF(pb));
        }

        [Fact]
        public void BudgetCalc_AllYearRollsUpClassifyRows()
        {
            var pb = NewPb();
            var h = pb.FYGJHZs;
            h.GetFYGJHZ("F05").AllYearBudget = 10;
            h.GetFYGJHZ("F15").AllYearBudget = 100; // replaced by its children
            h.GetFYGJHZ("F15100100").AllYearBudget = 1;
            h.GetFYGJHZ("F15100200").AllYearBudget = 2;
            h.GetFYGJHZ("F20100100").AllYearBudget = 0.5m; // 水费, 电费 under 四、水电暖费
            h.GetFYGJHZ("F20100200").AllYearBudget = 0.8m;
            // This fifteen-digit line rolls into F70100100 first, and that then rolls into F70
            // together with F70100300.
            h.GetFYGJHZ("F70100100100100").AllYearBudget = 4;
            h.GetFYGJHZ("F70100300").AllYearBudget = 5;
            var cds = new CostDirectoryHelp().GetOriginCostDirectory();
            // F05 10 + F15 (1+2) + F20 (0.5+0.8) + F70 (F70100100 = 4, + 5)
            Assert.Equal(23.3m, LPBgtSumHelp.GetSumAllYearBudget(pb, cds));
            Assert.Equal(3m, h.GetFYGJHZ("F15").AllYearBudget);
            Assert.Equal(1.3m, h.GetFYGJHZ("F20").AllYearBudget);
            Assert.Equal(4m, h.GetFYGJHZ("F70100100").AllYearBudget);
            Assert.Equal(9m, h.GetFYGJHZ("F70").AllYearBudget);
            // F05 has no child rows, so its own 10 is used as set.
            Assert.False(h.GetFYGJHZ("F05").IsClassify);
        }

        [Fact]
        public void BudgetCalc_GzsdBudgetsAndMaxima()
        {
            var pb = GzsdPb();
            pb.SBGZFs.InsertItem(Sbgzf(350000, 1, "F60100100"));
            var zj = Sbgzf(1000, 2, "F60100200"); // 折旧: 1000 × 2 × 12 months × 10% / 10000 = 0.24
            zj.SYSJ = 12; zj.NZJL = 10;
            pb.SBGZFs.InsertItem(zj);
            // SBGZF_ALL replaces the item sum in the all-year budget.
            pb.SBGZF_ALL = 3;
            // 13.69 + GDJZ 0.3 + BKYJF 0.2 + SBGZF 35.24 ; 27.38 + 0.6 + 0.4 + SBGZF_ALL 3
            Assert.Equal(49.43m, LPrjBgtHelp.GetGZSDThisYearBudget(pb));
            Assert.Equal(31.38m, LPrjBgtHelp.GetGZSDAllYearBudget(pb));
            bool over30;
            // Only the 35-万元 purchase item is summed, not the 0.24 depreciation. The out flag
            // comes back true with that item at 35.
            Assert.Equal(35m, LPBgtSumHelp.GetSumOnlySBGZF(pb.SBGZFs, out over30));
            Assert.True(over30);
            // BKYJF max = 10% of the BKYJF base (G070101 only), truncated: 0.469 -> 0.46, 0.938 -> 0.93
            Assert.Equal(0.46m, LPrjBgtHelp.GetBudgetThisYear_BKYJF_Max(pb));
            Assert.Equal(0.93m, LPrjBgtHelp.GetBudgetAllYear_BKYJF_Max(pb));
            // GDJZ base = GDJZ-base items + BKYJF: this 11.69 + 0.2 = 11.89, all 23.38 + 0.4 = 23.78
            Assert.Equal(0.59m, LPrjBgtHelp.GetBudgetThisYear_GDJZ_Max(pb)); // 5%: 0.5945
            Assert.Equal(1.18m, LPrjBgtHelp.GetBudgetAllYear_GDJZ_Max(pb)); // 5%: 1.189
            // For this type the rate rises to 8% on the same bases. The results are cut to two
            // places, as 1.189 → 1.18 above shows.
            pb.TheType = BT.JIALEI_QITA;
            Assert.Equal(0.95m, LPrjBgtHelp.GetBudgetThisYear_GDJZ_Max(pb)); // 8%: 0.9512
            Assert.Equal(1.90m, LPrjBgtHelp.GetBudgetAllYear_GDJZ_Max(pb)); // 8%: 1.9024
            pb.TheType = BT.JIALEI_JISHIZHUBAN; // alias of JIALEI_JICHU
            Assert.Equal(0.59m, LPrjBgtHelp.GetBudgetThisYear_GDJZ_Max(pb));
            // 四舍五入 both ways from zero
            Assert.Equal(new[] { 1.3m, -1.3m, -1.3m }, new[] { 1.25m, -1.25m, -1.26m }.Select(v => Budget_GZSD.ChinaRound.MyRound(v, 1)).ToArray());
        }

        // ---- J5 report lines ----

        [Fact]
        public void BudgetCalc_LinesFeeTableWithClassifyRows()
        {
            var pb = NewPb();
            pb.LWFs.InsertItem(Lwf(3000, 20, "F50100100", "a")); // 6.0
            pb.LWFs.InsertItem(Lwf(2500, 2, "F50100300", "b"));  // 0.5
            pb.LWFs.InsertItem(Lwf(1000, 5, "F50100100", "c"));  // 0.5
            var cdh = new CostDirectoryHelp();
            var frame = cdh.GetFrame(cdh.GetOriginCostDirectory(), "F50");
            // With the last argument true, each frame entry gets a heading row pricing the sum of
            // its items, followed by those items. Entries without items, such as 成果验收 and 野外雇工,
            // still show a heading, and one 合  计 row closes the list.
            var lines = LPrjBgtHelp.linetoshowFYMZ<Budget_LWFs, Budget_LWF>(pb.LWFs, frame, Budget_LWFs.NewBudget_LWFs(), Budget_LWF.NewBudget_LWF(), true);
            Assert.Equal(new[] { "设计审查", "a", "c", "成果验收", "临时聘用人员", "b", "野外雇工", "合  计" }, lines.Select(l => l.Name).ToArray());
            // The heading's Remark carries the number from the frame name "1.设计审查".
            Assert.Equal("1", lines[0].Remark);
            // Items a and c together: 6.0 + 0.5.
            Assert.Equal(6.5m, lines[0].Price);
            // Row 4 is the 临时聘用人员 heading carrying item b.
            Assert.Equal(0.5m, lines[4].Price);
            Assert.Equal(7.0m, lines[7].Price);
            // Without the flag only items remain, grouped in frame order (a, c under F50100100
            // before b), then the total.
            var plain = LPrjBgtHelp.linetoshowFYMZ<Budget_LWFs, Budget_LWF>(pb.LWFs, frame, Budget_LWFs.NewBudget_LWFs(), Budget_LWF.NewBudget_LWF());
            Assert.Equal(new[] { "a", "c", "b", "合  计" }, plain.Select(l => l.Name).ToArray());
            Assert.Equal(7.0m, plain[3].Price);
        }

        [Fact]
        public void BudgetCalc_LinesRYFsAndSummary()
        {
            var pr = NewPb();
            foreach (var t in new[] { new[] { 12m, 5000m }, new[] { 6m, 3000m } })
            {
                // An item costs WorkTime × ZCBZ / 10000: 12 × 5000 → 6.0, 6 × 3000 → 1.8.
                var r = Budget_RYF.NewBudget_RYF(); r.Name = "人"; r.WorkTime = t[0]; r.ZCBZ = t[1]; r.Classify = "F05";
                pr.RYFs.InsertItem(r);
            }
            var ryfs = LPrjBgtHelp.linetoshowRYFs(pr, new Dictionary<string, string> { { "F05", "一、人员费" } });
            Assert.Equal(new[] { "人", "人", "合  计" }, ryfs.Select(x => x.Name).ToArray());
            // On the total row, WorkTime sums the hours (12 + 6) while ZCBZ sums the item costs.
            Assert.Equal(18m, ryfs[2].WorkTime);
            Assert.Equal(7.8m, ryfs[2].ZCBZ); // 6.0 + 1.8

            var pb = FeePb(false); // ZDF = (1.5 + 6 + 2) × 5 / 95 = 0.5
            pb.SR_CZBK_ThisyearBudget = 12;
            pb.FYGJHZs.GetFYGJHZ("F10").AllYearBudget = 2;
            pb.FYGJHZs.GetFYGJHZ("F20100100").AllYearBudget = 3;
            pb.FYGJHZs.GetFYGJHZ("F50100100").AllYearBudget = 8;
            var cds = new CostDirectoryHelp().GetOriginCostDirectory();
            // The table has five leading rows, one row per catalogue entry and a closing 支出合计 row.
            var hz = LPrjBgtHelp.linetoshowFYGJHZs(pb, cds);
            Assert.Equal(5 + cds.Count + 1, hz.Count);
            Assert.Equal("收入合计", hz[0].Name);
            // The income row takes SR_CZBK_ThisyearBudget.
            Assert.Equal(12m, hz[0].ThisYearBudget);
            Func<string, Budget_FYGJHZ> row = c => hz.First(l => l.Code == c);
            // This-year values come from the detail tables: F10 from the BGF item, F50 from the
            // LWF item.
            Assert.Equal(1.5m, row("F10").ThisYearBudget);
            Assert.Equal(6.0m, row("F50").ThisYearBudget);
            Assert.Equal(8m, row("F50").AllYearBudget);
            // All-year values roll up from children: F20 takes F20100100's 3.
            Assert.Equal(3m, row("F20").AllYearBudget);
            // The 招待费 line carries the computed ZDF rather than an item.
            Assert.Equal(0.5m, row("F70100200").ThisYearBudget);
            // F70 = the 2.0 item + 0.5 ZDF.
            Assert.Equal(2.5m, row("F70").ThisYearBudget);
            var total = hz[hz.Count - 1];
            Assert.Equal("支出合计", total.Name);
            Assert.Equal(14.0m, total.ThisYearBudget); // F10 1.5 + F50 6 + F55 4 + F70 2.5
            // All-year total: 2 + 3 + 8.
            Assert.Equal(13m, total.AllYearBudget);
        }

        // ---- J6 rule checks ----

        static string Shown(Func<bool> call, out bool result)
        { var shown = new List<string>(); result = TestEnv.CloseMessageBoxes(call, shown); return string.Join("|", shown); }

        [Fact]
        public void BudgetCalc_CheckGDJZAndBKYJFMessages()
        {
            var pb = GzsdPb();
            var h = new GZSDHelper();
            bool ok;
            // The this-year GDJZ maximum for the default type is 0.59, so 0.6 fails and the box
            // text names that maximum.
            Assert.Equal("基础地质调查类项目不能超过5%,即预算不能超过0.59万元!", Shown(() => h.CheckGDJZ(pb, 0.6m, true), out ok));
            Assert.False(ok);
            Assert.Equal("", Shown(() => h.CheckGDJZ(pb, 0.59m, true), out ok)); // at the maximum: allowed
            Assert.True(ok);
            pb.TheType = BT.JIALEI_QITA;
            // Under JIALEI_QITA the limit is 8%, giving 0.95.
            Assert.Equal("其他调查评价类项目不能超过8%,即预算不能超过0.95万元!", Shown(() => h.CheckGDJZ(pb, 0.96m, true), out ok));
            Assert.False(ok);
            // With false the all-year maximum 0.93 applies, and the text says 总预算.
            Assert.Equal("不可预见费不能超过工程预算总额的10%编制,即总预算不能超过0.93万元!", Shown(() => h.CheckBKYJF(pb, 0.94m, false), out ok));
            Assert.False(ok);
            Assert.Equal("", Shown(() => h.CheckBKYJF(pb, 0.46m, true), out ok));
            Assert.True(ok);
            // A null project is reported with its own message and a false result.
            Assert.Equal("项目为空!", Shown(() => h.CheckBKYJF(null, 0m, true), out ok));
            Assert.False(ok);
        }

        [Fact]
        public void BudgetCalc_CheckWholeBudget()
        {
            var pb = GzsdPb(); // all four amounts within their maxima (0.46, 0.93, 0.59, 1.18)
            var h = new GZSDHelper();
            bool ok;
            // No box is shown when every amount is within its limit.
            Assert.Equal("", Shown(() => h.Check(pb), out ok));
            Assert.True(ok);
            // 1.2 exceeds the all-year GDJZ maximum of 1.18.
            pb.GDJZ_Dgree_All_Budget = 1.2m;
            Assert.Equal("基础地质调查类项目不能超过5%,即总预算不能超过1.18万元!", Shown(() => h.Check(pb), out ok));
            Assert.False(ok);
            pb.BKYJF_Budget = 0.5m; // checked first
            // Only the BKYJF message appears although GDJZ still fails, so Check stops at the
            // first failing rule.
            Assert.Equal("不可预见费不能超过工程预算总额的10%编制,即预算不能超过0.46万元!", Shown(() => h.Check(pb), out ok));
            Assert.False(ok);
        }

        [Fact]
        public void BudgetCalc_IsNumber()
        {
            var h = new GZSDHelper();
            // The arguments are the maximum integer digits and the maximum decimal places. "1234"
            // has too many digits and "1.234" too many places.
            Assert.True(h.IsNumber("123.45", 3, 2));
            Assert.False(h.IsNumber("1234", 3, 2));
            Assert.False(h.IsNumber("1.234", 3, 2));
            Assert.False(h.IsNumber("12.5", 3, 0));
            // Zero integer digits rejects even "1".
            Assert.False(h.IsNumber("1", 0, 0));
        }

        // ---- J11 multi-project summary tables ----

        static ProManageFile File(ProjectBudget pb) { return new ProManageFile { ProBudgetFile = new ProBudgetFile { CurBudget = pb } }; }

        [Fact]
        public void BudgetCalc_ProjectFYHZTable()
        {
            var p1 = FeePb(false); // 乙类 设计: uses ThisyearBudget and the FYGJHZ this-year values
            p1.ProjectName = "乙项目"; p1.TheType = BT.YILEI; p1.TheStage = BS.Design;
            // Row amounts appear rounded to two places: 20.004 → 20.00, and 1.456 → 1.46 below.
            p1.ThisyearBudget = 20.004m;
            p1.FYGJHZs.GetFYGJHZ("F10").ThisYearBudget = 1.456m;
            // Two user lines under F50; the table column 5.其它 sums them to 1.0.
            p1.FYGJHZs.AddNewBudget_FYGJHZs("用户一", "F50100401");
            p1.FYGJHZs.AddNewBudget_FYGJHZs("用户二", "F50100402");
            p1.FYGJHZs.GetFYGJHZ("F50100401").ThisYearBudget = 0.7m;
            p1.FYGJHZs.GetFYGJHZ("F50100402").ThisYearBudget = 0.3m;
            var p2 = NewPb(); // 甲类 立项: GZSD total, only 委托/设备/出国 columns
            p2.ProjectName = "甲项目"; p2.TheType = BT.JIALEI_QITA; p2.TheStage = BS.Approve;
            p2.GZSDs.InsertItem(Gzsd("G0101", 1000, 1.2m, 50, 100, true));
            p2.GDJZ_Dgree_Budget = 0.3m; p2.BKYJF_Budget = 0.2m;
            p2.SBGZFs.InsertItem(Sbgzf(10000, 1, "F60100100"));
            p2.FYGJHZs.GetFYGJHZ("F10").ThisYearBudget = 9;
            p2.FYGJHZs.GetFYGJHZ("F55100300").ThisYearBudget = 2;
            p2.FYGJHZs.GetFYGJHZ("F60100100").ThisYearBudget = 1;
            // Row 0 is the total row, followed by one row per project numbered from 1.
            var t = LPrjBgtHelp.linetoshowProjectFYHZs(new List<ProManageFile> { File(p1), File(p2) }, new CostDirectoryHelp().GetOriginHZCostDirectory());
            Assert.Equal(3, t.Rows.Count);
            var r1 = t.Rows[1]; var r2 = t.Rows[2]; var tot = t.Rows[0];
            Assert.Equal(new object[] { 1, "乙项目", "乙类", "设计", 20.00m }, r1.ItemArray.Take(5).ToArray());
            Assert.Equal(new object[] { 2, "甲项目", "甲类", "立项", 7.5m }, r2.ItemArray.Take(5).ToArray()); // 6 + 0.3 + 0.2 + 1
            Assert.Equal(1.46m, r1["二、办公费"]);
            Assert.Equal(1.0m, r1["5.其它"]); // user codes F50100401.. summed
            // The 招待费 column shows the computed ZDF, (1.5 + 6 + 2) × 5 / 95.
            Assert.Equal(0.5m, r1["2.招待费"]);
            // For the 甲类 立项 project, 办公费 stays DBNull although its F10 line was given 9.
            Assert.Equal(DBNull.Value, r2["二、办公费"]);
            Assert.Equal(2m, r2["3.施工费"]);
            Assert.Equal(1m, r2["1.专用设备购置"]);
            Assert.Equal("  支出合计", tot[1]);
            // 20.00 + 7.5.
            Assert.Equal(27.5m, tot["支出合计"]);
        }

        [Fact]
        public void BudgetCalc_ProjectGZSDTableSkipsYILEI()
        {
            var p1 = NewPb(); p1.TheType = BT.YILEI;
            p1.GZSDs.InsertItem(Gzsd("G0101", 1000, 1, 10, 10, true));
            var p2 = GzsdPb(); p2.ProjectName = "二";
            p2.SBGZFs.InsertItem(Sbgzf(10000, 1, "F60100100"));
            var p3 = NewPb(); p3.ProjectName = "三"; p3.TheStage = BS.Design;
            p3.GZSDs.InsertItem(Gzsd("G1201", 1000, 1, 5, 5, false));
            // The YILEI project is skipped although it has GZSD items, so p3 is numbered 2. The
            // second argument may be null.
            var t = LPrjBgtHelp.linetoshowProjectGZSDHZs(new List<ProManageFile> { File(p1), File(p2), File(p3) }, null);
            Assert.Equal(3, t.Rows.Count);
            var r2 = t.Rows[1]; var r3 = t.Rows[2]; var tot = t.Rows[0];
            // 1000 × 1 × 5 / 10000 = 0.5 for G1201, which has no GDJZ or BKYJF amounts.
            Assert.Equal(new object[] { 2, "三", "甲类", "设计", 0.5m }, r3.ItemArray.Take(5).ToArray());
            Assert.Equal(15.19m, r2["支出合计"]); // 13.69 + 0.3 + 0.2 + 1
            Assert.Equal(6m, r2["地形测绘"]);
            Assert.Equal(5.69m, r2["钻探"]);     // G070101 4.69 + G070220 1.00
            Assert.Equal(0.2m, r2["其他地质工作"]); // no G12 items + BKYJF
            // Total row: 15.19 + 0.5; below, 0.2 + G1201's 0.5 = 0.7.
            Assert.Equal(15.69m, tot["支出合计"]);
            Assert.Equal(0.7m, tot["其他地质工作"]);
        }

        // ---- J22 automation ----

        [Fact]
        public void BudgetCalc_AutomationSettingsAndDelegate()
        {
            // Default settings: delegation automation on, GZSD automation off.
            Assert.True(AutomationHelper.GetNowIsDelegateAuto());
            Assert.False(AutomationHelper.GetNowIsGZSDAuto());
            // G11 codes map to the CSF delegate code, and G03 codes to the SGF one.
            Assert.Equal(CostDirectoryHelp.DelegateCSFcode, AutomationHelper.GetDelegateClassifyFromGZSDcode("G1101"));
            Assert.Equal(CostDirectoryHelp.DelegateSGFcode, AutomationHelper.GetDelegateClassifyFromGZSDcode("G0301"));
            var g = Gzsd("G0701", 100, 1.2m, 1, 1, true);
            // In the text, "?" is dropped from values, an empty value leaves just its key, and the
            // area factor 1.2 is appended.
            g.Condition = new Dictionary<string, string> { { "岩性", "砂岩?Ⅱ级" }, { "取芯", "" } };
            Assert.Equal("技术条件：岩性：砂岩Ⅱ级,取芯。地区调整系数：1.2。", AutomationHelper.GetDelegateWTYWNRFromGZSD(g));
            var t = Gzsd("G1101", 100, 1, 1, 1, false);
            t.Condition = new Dictionary<string, string> { { "ID试验项目", "x" } };
            // When ConditionDescription is set, it is used in place of the Condition pairs.
            t.ConditionDescription = "硅酸盐全分析";
            Assert.Equal("技术条件：硅酸盐全分析。", AutomationHelper.GetDelegateWTYWNRFromGZSD(t));
            // An item with no Condition gives an empty string.
            Assert.Equal("", AutomationHelper.GetDelegateWTYWNRFromGZSD(Gzsd("G0101", 1, 1, 1, 1, true)));
        }

        [Fact]
        public void BudgetCalc_AutoWorkWayIds()
        {
            // Builds a one-condition item and asks for its work-way ids. A value that matches
            // nothing gives null, not an empty list.
            Func<string, string, string, List<int>> ids = (code, key, value) =>
            {
                var g = Gzsd(code, 1, 1, 1, 1, true);
                g.Condition = new Dictionary<string, string> { { key, value } };
                return AutomationHelper.GetAutoWorkWayID(g);
            };
            Assert.Equal(new List<int> { 96 }, ids("G030101", "网度", "100*40?km2"));
            Assert.Null(ids("G030101", "网度", "1000*500?km2"));
            Assert.Equal(new List<int> { 97 }, ids("G030102", "点距", "20?m"));
            Assert.Null(ids("G030102", "点距", "50?m"));
        }

        // ---- J24 copying expense tables between budgets ----

        const string YG2 = "[预工-2]  按工作手段预算表", BGF = "[预工附-02] 办公费预算明细表", LWF = "[预工附-10] 咨询劳务费预算明细表",
            WTYWF = "[预工附-11] 委托业务费预算明细表", QTF = "[预工附-14] 其他费用预算明细表", CGF = "[预工附-14附表] 出国费预算明细表";

        [Fact]
        public void BudgetCalc_ExpenseExportSelection()
        {
            var pb = FeePb(false);
            pb.GZSDs.InsertItem(Gzsd("G0101", 1000, 1, 10, 10, true));
            var el = new ExpenseCodeDataELHelper();
            // There is one key per table with content, in a fixed order; the GZSD items produce
            // YG2.
            var all = el.GetData(pb);
            Assert.Equal(new[] { YG2, BGF, LWF, WTYWF, QTF }, all.Keys.ToArray());
            // 立项: only GZSD, 委托, 设备 and 出国 tables
            Assert.Equal(new[] { YG2, WTYWF }, el.GetData(pb, true).Keys.ToArray());
            pb.TheType = BT.YILEI;
            // For YILEI with the flag, the GZSD table is dropped and the four fee tables stay.
            Assert.Equal(new[] { BGF, LWF, WTYWF, QTF }, el.GetData(pb, true).Keys.ToArray());

            // Only tables marked true are copied into the new budget.
            var copy = el.GetExportProBgtFile(pb, new Dictionary<string, bool> { { LWF, true }, { QTF, false } });
            Assert.Single(copy.LWFs);
            Assert.Equal(6.0m, copy.LWFs[0].Budget);
            Assert.Empty(copy.QTFs);
            Assert.Single(pb.QTFs); // the original keeps its tables
            // An empty selection gives null.
            Assert.Null(el.GetExportProBgtFile(pb, new Dictionary<string, bool>()));
        }

        [Fact]
        public void BudgetCalc_ExpenseLoadMergesAndRemaps()
        {
            var cdh = new CostDirectoryHelp();
            var now = cdh.GetOriginCostDirectory();
            // The budget already uses F50100401 for 甲, while the loaded catalogue uses it for
            // 专家评审. Because the names differ, the loaded items move to a new code.
            now.Add(new CostDirectory("甲", "F50100401", "", CostDtyState.TwoThisDelEdit));
            var outs = cdh.GetOriginCostDirectory();
            outs.Add(new CostDirectory("专家评审", "F50100401", "", CostDtyState.TwoThisDelEdit));
            var load = NewPb();
            load.LWFs.InsertItem(Lwf(1000, 5, "F50100401", "评审"));
            load.LWFs.InsertItem(Lwf(1000, 2, "F50100401", "复审")); // two items under one new code
            load.GZSDs.InsertItem(Gzsd("G0101", 1000, 1, 10, 10, true));
            // GeoInfo is merged with a separator entry between the two lists.
            load.GeoInfo = new List<string> { "1", "2", "3", "4" };
            load.GDJZ_Dgree_Budget = 0.3m; load.BKYJF_All_Budget = 0.4m;
            var cgf = Budget_CGF.NewBudget_CGF(); cgf.CCLC = "出访"; cgf.CSJJTF = 1.2m; cgf.Classify = Budget_CGF.FYCode;
            load.CGFs.InsertItem(cgf);
            var pb = NewPb();
            pb.LWFs.InsertItem(Lwf(1000, 1, "F50100401", "甲项"));
            pb.GeoInfo = new List<string> { "a", "b", "c", "d" };
            pb.GDJZ_Dgree_Budget = 0.1m;
            var el = new ExpenseCodeDataELHelper();
            var sel = new Dictionary<string, bool> { { YG2, true }, { LWF, true }, { CGF, true } };
            // Not covering: the selected tables are appended to pb's, and the GZSD totals are
            // added.
            Assert.True(el.LoadProBgtFile(load, pb, sel, false, now, outs));
            // The one existing item plus the two loaded ones.
            Assert.Equal(3, pb.LWFs.Count);
            Assert.Equal("F50100402", pb.LWFs[1].Classify); // new user code after 甲
            Assert.Equal("F50100402", pb.LWFs[2].Classify);
            Assert.Equal("F50100401", outs.Last().Code); // the outside catalogue keeps its code
            // The new summary line takes its name from the loaded catalogue.
            Assert.Equal("专家评审", pb.FYGJHZs.GetFYGJHZ("F50100402").Name);
            Assert.Single(pb.GZSDs);
            Assert.Equal(9, pb.GeoInfo.Count); // 4 + separator + 4
            Assert.Equal("0°0'0\",0°0'0\"", pb.GeoInfo[4]);
            // 0.1 + 0.3: merged totals add.
            Assert.Equal(0.4m, pb.GDJZ_Dgree_Budget);
            Assert.Equal(0.4m, pb.BKYJF_All_Budget);
            // 出国费 becomes a QTF line: Price = CGF sum, GZL 10000 -> Budget = Price
            var q = pb.QTFs.Single();
            // GZL 10000 makes Budget equal to Price.
            Assert.Equal(Budget_CGF.FYCode, q.Classify);
            Assert.Equal(1.2m, q.Budget);
            // cover: the table is replaced; without GZSD selected the result is false
            load = NewPb(); // a loaded budget is consumed: its codes are rewritten
            load.LWFs.InsertItem(Lwf(1000, 5, "F50100401", "评审"));
            // Covering replaces the LWF table with the one loaded item. The result is false
            // because YG2 is not selected.
            Assert.False(el.LoadProBgtFile(load, pb, new Dictionary<string, bool> { { LWF, true } }, true, now, outs));
            Assert.Single(pb.LWFs);
            load = NewPb(); // covering the GZSD table replaces its totals too
            load.GDJZ_Dgree_Budget = 0.3m;
            Assert.True(el.LoadProBgtFile(load, pb, new Dictionary<string, bool> { { YG2, true } }, true, now, outs));
            // Covered, GDJZ becomes the loaded 0.3 instead of being added to 0.4.
            Assert.Equal(0.3m, pb.GDJZ_Dgree_Budget);
        }
    }
}
