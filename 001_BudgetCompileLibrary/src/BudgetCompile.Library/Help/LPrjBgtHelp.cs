/*
 * Turns a project budget's stored cost lines into ordered display lists and summary tables, and
 * computes the derived amounts those lists show. Most linetoshow methods walk a Frame dictionary
 * of category code to label in its enumeration order. They pull the matching lines out of one
 * collection on ProjectBudget, insert header or subtotal rows flagged IsClassify, and end with a
 * "合  计" total row, which gives the output the Frame's order. The GZSD path asks IsLeaf whether a
 * code gets its own lines or a prefix subtotal, and adds rows for G1208, G13, G14 and a G99 grand
 * total, using the BKYJF and GDJZ helpers for amounts, ratios and remarks. The two multi-project
 * methods fill typed DataTables and keep the first row for column totals, which are written only
 * after every project row has been added. All members are static and share no state.
 */
using System;
using System.Collections.Generic;
using Csla;
using BudgetCompile.Library.Help;
namespace BudgetCompile.Library.Help
{
    /// <summary>
    /// Static helpers only; nothing here keeps instance or static fields, so the methods can be
    /// called in any order and each result depends only on its arguments.
    /// </summary>
    public class LPrjBgtHelp
    {
        /// <summary>
        /// 判断是否为叶子节点
        /// </summary>
        static bool IsLeaf(string code, Dictionary<string, string> Frame, Budget_GZSDs lines, string StandardVersion)
        {
            //不可预见费为叶子节点，存在class
            if (code.Equals("G1208"))
                return false;
            // A code is a leaf unless one of the rules below says otherwise. Codes longer than
            // three characters that have no deeper Frame key stay leaves, so their stored lines
            // are listed one by one.
            bool isLeaf = true;
            // Any Frame key that extends this code makes it a group. For example, with keys "G01"
            // and "G0101", IsLeaf("G01") is false and linetoshow shows a prefix subtotal for G01
            // instead of its lines.
            foreach (KeyValuePair<string, string> item in Frame)
            {
                //如果是隔代下级  一定不是叶子结点
                if (item.Key.StartsWith(code) && item.Key.Length > code.Length)
                {
                    // One descendant is enough, so the scan stops at the first match.
                    isLeaf = false;
                    return isLeaf;
                }
            }
            //没有下级 判断是否为3级科目
            //3级科目 存在于预算科目中则不能进去判断  否则进入判断 有则从其合计，没有从下级合计
            //下级目无值则不显示
            if (code.Length == 3)
            {
                // A three-character code with no Frame children is a leaf only if a stored line
                // carries exactly that code. Otherwise it is treated as a group and linetoshow
                // sums every line under the prefix.
                if (lines != null)
                {
                    // With no StandardVersion every line counts. With a version, only lines whose
                    // BudgetStandardVersion matches it can make the code a leaf.
                    foreach (Budget_GZSD dataline in lines)
                    {
                        if (string.IsNullOrEmpty(StandardVersion))
                        {
                            if (dataline.Code == code)
                            {
                                isLeaf = true;
                                return isLeaf;
                            }
                        }
                        else
                        {
                            //多版本
                            if (IfHaveStandardVersion(dataline, StandardVersion))
                            {
                                //是这个版本
                                if (dataline.Code == code)
                                {
                                    isLeaf = true;
                                    return isLeaf;
                                }
                            }
                        }
                    }
                    // No line has this exact code, so the caller builds a subtotal row for it
                    // rather than listing lines.
                    return false;
                }
                else
                {
                    // Without any lines a three-character code cannot be a leaf.
                    return false;
                }
            }
            else
                return isLeaf;
        }
        /// <summary>
        /// Matches a line against a requested standard version. A value containing '|' is compared
        /// only on its part before the first '|': "A|B" matches "A" but not "B". A value without
        /// '|' must equal the version exactly.
        /// </summary>
        private static bool IfHaveStandardVersion(Budget_GZSD line, string version)
        {
            string bsv = line.BudgetStandardVersion;
            if (bsv.Contains("|"))
            {
                // Split keeps the text before the first '|' in element 0, and only that element is
                // compared.
                string[] bsvs = bsv.Split('|');
                if (version == bsvs[0])
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (version == bsv)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Builds the GZSD display list. Each Frame entry becomes either copies of its stored lines
        /// (leaf codes) or a single computed row (G1208, G13, G14 or a prefix subtotal), and a G99
        /// total row closes the list. The result is empty when GZSDs is null, or when it has no
        /// lines and the equipment purchase total is below 0.01. With isreport set, the lines added
        /// are clones whose Remark and ConditionDescription are rewritten for printing.
        /// </summary>
        public static Budget_GZSDs linetoshow(ProjectBudget probdg, Dictionary<string, string> Frame, string StandardVersion = null, bool isreport = false)
        {
            //获取项目的所有数据
            Budget_GZSDs lines = probdg.GZSDs;
            // The output is a fresh list. Rows are appended in Frame enumeration order, so the
            // Frame must already be ordered the way the table should read.
            Budget_GZSDs newlines = Budget_GZSDs.NewCreateBudget_GZSDs();
            // Wraps the project's lines so that group rows can later ask for this-year and
            // all-year totals by code prefix, filtered by StandardVersion.
            SysCalLines calls = new SysCalLines(lines);
            // The equipment purchase sum is computed up front. It is used both to decide whether
            // to build the list at all and as the this-year value of the G14 row.
            decimal sbgzf = GetSumSBGZF(probdg.SBGZFs);
            if (lines != null)
            {
                // A project with equipment purchases but no GZSD lines still gets a table. The
                // 0.01 threshold treats sums of less than one cent as empty.
                if (lines.Count > 0 || sbgzf >= 0.01m)
                {
                    //grade1  从预算科目中获取  存在于科目表中
                    foreach (KeyValuePair<string, string> keycode in Frame)
                    {
                        //此处判断业务费
                        if (IsLeaf(keycode.Key, Frame, lines, StandardVersion))
                        {
                            // Every line whose Code equals the key is added, so duplicates of a
                            // code all appear, in the order they are stored.
                            foreach (Budget_GZSD dataline in lines)
                            {
                                if (string.IsNullOrEmpty(StandardVersion))
                                {
                                    if (dataline.Code == keycode.Key)
                                    {
                                        if (isreport)
                                        {
                                            // Report output works on the copy returned by Clone,
                                            // so the remark and condition text rewritten below are
                                            // set on the row that is added, not on the project's
                                            // line.
                                            Budget_GZSD data = dataline.Clone();
                                            string iscooperation = data.IsCooperation ? "委托业务" : "";
                                            string areacoestr = "";
                                            // The coefficient note is left out when the text is
                                            // blank after trimming or equals "无".
                                            if (!string.IsNullOrEmpty(data.ArearCoefficientString.Trim()) && data.ArearCoefficientString != "无")
                                            {
                                                areacoestr = "系数:" + data.ArearCoefficientString;
                                            }
                                            if (string.IsNullOrEmpty(data.Remark))
                                            {
                                                // With no existing remark, the remark becomes the
                                                // coefficient note and the cooperation tag, joined
                                                // by CRLF. For example, coefficient "1.2" with
                                                // IsCooperation true gives "系数:1.2\r\n委托业务". With
                                                // neither present the remark is empty.
                                                data.Remark = areacoestr + (string.IsNullOrEmpty(areacoestr) ? "" : "\r\n") + iscooperation;
                                            }
                                            else
                                            {
                                                // An existing remark is kept at the end. Each
                                                // non-empty prefix part is followed by CRLF, so a
                                                // line with no coefficient and no cooperation keeps
                                                // its remark unchanged.
                                                data.Remark = areacoestr + (string.IsNullOrEmpty(areacoestr) ? "" : "\r\n") + iscooperation + (string.IsNullOrEmpty(iscooperation) ? "" : "\r\n") + data.Remark;
                                            }
                                            // For G12 lines not marked IsOther, the printed
                                            // condition is replaced by the entry stored under "项目"
                                            // in Condition.
                                            if (data.Code.StartsWith("G12") && !data.IsOther)
                                            {
                                                string gzzc = "";
                                                data.Condition.TryGetValue("项目", out gzzc);
                                                data.ConditionDescription = gzzc;
                                            }
                                            if (!string.IsNullOrEmpty(data.ConditionDescription))
                                            {
                                                string cdprin = data.ConditionDescription;//根据特征
                                                int clength = cdprin.Length;
                                                // Descriptions shorter than four characters are
                                                // always wrapped in CRLF on both sides. For example,
                                                // "ab" becomes "\r\nab\r\n".
                                                if (clength < 4)
                                                {
                                                    //常规在不可预见费前

                                                    data.ConditionDescription = "\r\n" + data.ConditionDescription + "\r\n";
                                                }
                                                else
                                                {
                                                    // Longer descriptions get CRLF only where it is
                                                    // missing. Both checks test the original text
                                                    // cdprin, so the append does not affect the start
                                                    // check: "abcd\r\n" becomes "\r\nabcd\r\n".
                                                    if (!cdprin.EndsWith("\r\n", StringComparison.Ordinal))
                                                    {
                                                        data.ConditionDescription = data.ConditionDescription + "\r\n";
                                                    }
                                                    if (!cdprin.StartsWith("\r\n", StringComparison.Ordinal))
                                                    {
                                                        data.ConditionDescription = "\r\n" + data.ConditionDescription;
                                                    }
                                                }
                                            }
                                            newlines.Add(data);
                                        }
                                        else
                                        {
                                            // Outside report mode the project's own line object is
                                            // added without changes.
                                            newlines.Add(dataline);
                                        }
                                    }
                                }
                                else
                                {
                                    //多版本
                                    if (IfHaveStandardVersion(dataline, StandardVersion))
                                    {
                                        //是这个版本
                                        if (dataline.Code == keycode.Key)
                                        {
                                            {
                                                // Same report rewriting as the unversioned branch,
                                                // applied only to lines whose BudgetStandardVersion
                                                // matches StandardVersion.
                                                if (isreport)
                                                {
                                                    Budget_GZSD data = dataline.Clone();
                                                    string iscooperation = data.IsCooperation ? "委托业务" : "";
                                                    string areacoestr = "";
                                                    if (!string.IsNullOrEmpty(data.ArearCoefficientString.Trim()) && data.ArearCoefficientString != "无")
                                                    {
                                                        areacoestr = "系数:" + data.ArearCoefficientString;
                                                    }
                                                    if (string.IsNullOrEmpty(data.Remark))
                                                    {
                                                        data.Remark = areacoestr + (string.IsNullOrEmpty(areacoestr) ? "" : "\r\n") + iscooperation;
                                                    }
                                                    else
                                                    {
                                                        data.Remark = areacoestr + (string.IsNullOrEmpty(areacoestr) ? "" : "\r\n") + iscooperation + (string.IsNullOrEmpty(iscooperation) ? "" : "\r\n") + data.Remark;
                                                    }
                                                    if (data.Code.StartsWith("G12") && !data.IsOther)
                                                    {
                                                        string gzzc = "";
                                                        data.Condition.TryGetValue("项目", out gzzc);
                                                        data.ConditionDescription = gzzc;
                                                    }
                                                    if (!string.IsNullOrEmpty(data.ConditionDescription))
                                                    {
                                                        string cdprin = data.ConditionDescription;//根据特征
                                                        int clength = cdprin.Length;
                                                        if (clength < 4)
                                                        {
                                                            //常规在不可预见费前

                                                            data.ConditionDescription = "\r\n" + data.ConditionDescription + "\r\n";
                                                        }
                                                        else
                                                        {
                                                            if (!cdprin.EndsWith("\r\n", StringComparison.Ordinal))
                                                            {
                                                                data.ConditionDescription = data.ConditionDescription + "\r\n";
                                                            }
                                                            if (!cdprin.StartsWith("\r\n", StringComparison.Ordinal))
                                                            {
                                                                data.ConditionDescription = "\r\n" + data.ConditionDescription;
                                                            }
                                                        }
                                                    }
                                                    newlines.Add(data);
                                                }
                                                else
                                                {
                                                    newlines.Add(dataline);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            //判断不可预见费是否显示
                            //不可预见费
                            if (keycode.Key == "G1208" && (probdg.BKYJF_Budget > 0 || probdg.BKYJF_All_Budget > 0))
                            {
                                // The G1208 row is built only when either year's unforeseen fee
                                // budget is positive. Its all-year amount goes to
                                // SysBudgetStandard and its this-year amount to BudgetStandard,
                                // the same column pair every computed row here uses.
                                Budget_GZSD bkyjf = Budget_GZSD.NewBudget_GZSD();
                                bkyjf.Code = keycode.Key;
                                bkyjf.IsClassify = true;
                                bkyjf.Name = "不可预见费";
                                bkyjf.SysBudgetStandard = GetBudgetAllYear_BKYJF(probdg);
                                bkyjf.BudgetStandard = GetBudgetThisYear_BKYJF(probdg);
                                // Ratios are the stored fee as a percentage of the base lines,
                                // rounded to two places. Each is 0 when its base is 0.
                                decimal bkyjf_total_bl_thisyear = GetBudgetThisYear_BKYJF_BL(probdg);
                                decimal bkyjf_total_bl_allyear = GetBudgetAllYear_BKYJF_BL(probdg);
                                // A remark is written only when some year has a positive fee.
                                // GetBudgetThisYear_BKYJF returns BKYJF_Budget, so the first half
                                // of the test reduces to BKYJF_Budget > 0.
                                if ((probdg.BKYJF_Budget > 0 && bkyjf.BudgetStandard > 0) || (probdg.BKYJF_All_Budget > 0 && bkyjf.SysBudgetStandard > 0))
                                {
                                    // Remark choice: equal ratios give a single percentage. A zero
                                    // this-year ratio or amount gives only the total-year ratio,
                                    // and a zero all-year ratio or amount gives only the this-year
                                    // ratio. Otherwise both are shown, for example this-year 5 and
                                    // all-year 6 give "...本年度比例为5%,总年度为6%" once StringHelper
                                    // formats the numbers.
                                    if (bkyjf_total_bl_thisyear == bkyjf_total_bl_allyear)
                                    {
                                        bkyjf.Remark = "不可预见费比例为" + StringHelper.GetStringOfNumber_trimZero(bkyjf_total_bl_thisyear) + "%";
                                    }
                                    else if (bkyjf_total_bl_thisyear == 0 || bkyjf.BudgetStandard == 0)
                                    {
                                        bkyjf.Remark = "不可预见费总年度比例为" + StringHelper.GetStringOfNumber_trimZero(bkyjf_total_bl_allyear) + "%";
                                    }
                                    else if (bkyjf_total_bl_allyear == 0 || bkyjf.SysBudgetStandard == 0)
                                    {
                                        bkyjf.Remark = "不可预见费本年度比例为" + StringHelper.GetStringOfNumber_trimZero(bkyjf_total_bl_thisyear) + "%";
                                    }
                                    else
                                    {
                                        bkyjf.Remark = "不可预见费本年度比例为" + StringHelper.GetStringOfNumber_trimZero(bkyjf_total_bl_thisyear) + "%,总年度为"
                                            + StringHelper.GetStringOfNumber_trimZero(bkyjf_total_bl_allyear) + "%";
                                    }
                                }
                                // The row is added only when neither amount is negative and their
                                // sum is positive.
                                if (bkyjf.SysBudgetStandard >= 0 && bkyjf.BudgetStandard >= 0 && (bkyjf.SysBudgetStandard + bkyjf.BudgetStandard > 0))
                                    newlines.Add(bkyjf);
                            }
                            else if (keycode.Key == "G13")//工地计列分析表
                            {
                                // The G13 row uses the stored GDJZ amounts and is added even when
                                // both amounts are zero. Only its remark depends on the amounts.
                                Budget_GZSD gdjz = Budget_GZSD.NewBudget_GZSD();
                                gdjz.Code = keycode.Key;
                                gdjz.IsClassify = true;
                                gdjz.Name = keycode.Value;
                                gdjz.SysBudgetStandard = GetBudgetAllYear_GDJZ(probdg);
                                gdjz.BudgetStandard = GetBudgetThisYear_GDJZ(probdg);
                                // The GDJZ ratios divide by a base that includes the unforeseen
                                // fee (see GetBudgetAllYear_GDJZ_Base and
                                // GetBudgetThisYear_GDJZ_Base). They are 0 when that base is 0.
                                decimal gdjz_total_bl_thisyear = GetBudgetThisYear_GDJZ_BL(probdg);
                                decimal gdjz_total_bl_allyear = GetBudgetAllYear_GDJZ_BL(probdg);
                                if ((probdg.GDJZ_Dgree_Budget > 0 && gdjz.BudgetStandard > 0) || (probdg.GDJZ_Dgree_All_Budget > 0 && gdjz.SysBudgetStandard > 0))
                                {
                                    // Same four-way remark choice as the G1208 row, worded for the
                                    // GDJZ percentages.
                                    if (gdjz_total_bl_thisyear == gdjz_total_bl_allyear)
                                    {
                                        gdjz.Remark = "工地建筑比例为" + StringHelper.GetStringOfNumber_trimZero(gdjz_total_bl_thisyear) + "%";
                                    }
                                    else if (gdjz_total_bl_thisyear == 0 || gdjz.BudgetStandard == 0)
                                    {
                                        gdjz.Remark = "工地建筑总年度比例为" + StringHelper.GetStringOfNumber_trimZero(gdjz_total_bl_allyear) + "%";
                                    }
                                    else if (gdjz_total_bl_allyear == 0 || gdjz.SysBudgetStandard == 0)
                                    {
                                        gdjz.Remark = "工地建筑本年度比例为" + StringHelper.GetStringOfNumber_trimZero(gdjz_total_bl_thisyear) + "%";
                                    }
                                    else
                                    {
                                        gdjz.Remark = "工地建筑本年度比例为" + StringHelper.GetStringOfNumber_trimZero(gdjz_total_bl_thisyear) + "%,总年度为"
                                            + StringHelper.GetStringOfNumber_trimZero(gdjz_total_bl_allyear) + "%";
                                    }

                                }
                                newlines.Add(gdjz);

                            }
                            else if (keycode.Key == "G14")
                            {
                                //设备购置费全是手输的
                                Budget_GZSD sbgzf_cs = Budget_GZSD.NewBudget_GZSD();
                                // The G14 row takes its all-year amount from SBGZF_ALL and its
                                // this-year amount from the sum of the SBGZFs items. It is always
                                // added.
                                sbgzf_cs.Code = keycode.Key;
                                sbgzf_cs.IsClassify = true;
                                sbgzf_cs.Name = keycode.Value;
                                sbgzf_cs.SysBudgetStandard = probdg.SBGZF_ALL;
                                sbgzf_cs.BudgetStandard = sbgzf;
                                newlines.Add(sbgzf_cs);
                            }
                            else
                            {
                                // Any other group code becomes one subtotal row.
                                // GetTotalByCodePrefix returns the this-year total and writes the
                                // all-year total to the out parameter.
                                string oneclass = keycode.Key;
                                decimal sysbudgetstandard = 0;
                                decimal budgetstandard = calls.GetTotalByCodePrefix(oneclass, out sysbudgetstandard, StandardVersion);
                                // The G12 subtotal also takes in the unforeseen fee amounts, so it
                                // matches the G1208 row shown beneath it.
                                if (keycode.Key == "G12")
                                {
                                    sysbudgetstandard += GetBudgetAllYear_BKYJF(probdg);
                                    budgetstandard += GetBudgetThisYear_BKYJF(probdg);
                                }
                                // Subtotal rows with both totals zero are dropped, except for
                                // three-character codes, which always appear. For example, "G0105"
                                // at 0/0 is omitted, while "G05" at 0/0 is still shown.
                                if (budgetstandard > 0 || sysbudgetstandard > 0 || oneclass.Length == 3)
                                {
                                    Budget_GZSD sum = Budget_GZSD.NewBudget_GZSD();
                                    sum.Code = oneclass;
                                    sum.IsClassify = true;
                                    sum.Name = keycode.Value;
                                    sum.BudgetStandard = budgetstandard;
                                    sum.SysBudgetStandard = sysbudgetstandard;
                                    newlines.Add(sum);
                                }
                            }
                        }
                    }
                    // The G99 row gets its totals from GetGZSDAllYearBudget and
                    // GetGZSDThisYearBudget. Those add the GDJZ, unforeseen fee and equipment
                    // amounts to the line totals, so this row is not a sum of the rows above it.
                    Budget_GZSD sumall = Budget_GZSD.NewBudget_GZSD();
                    sumall.Code = "G99";
                    sumall.IsClassify = true;
                    sumall.Name = "合  计";
                    sumall.SysBudgetStandard = GetGZSDAllYearBudget(probdg);
                    sumall.BudgetStandard = GetGZSDThisYearBudget(probdg);
                    newlines.Add(sumall);
                }
            }
            return newlines;
        }
        /// <summary>
        /// Lists HYF lines grouped under one header per Frame key. The header's Other holds the
        /// group subtotal, and a final row holds the total across all groups.
        /// </summary>
        public static Budget_HYFs linetoshowHYFs(ProjectBudget probdg, Dictionary<string, string> Frame)
        {
            if (null == probdg)
                throw new ArgumentNullException("项目预算为空！");
            //获取项目的所有数据
            Budget_HYFs lines = probdg.HYFs;
            Budget_HYFs newlines = Budget_HYFs.NewBudget_HYFs();
            // An empty or null collection gives an empty list, with no header or total rows.
            if (lines != null && lines.Count > 0)
            {
                //合计
                decimal totle = 0;
                foreach (KeyValuePair<string, string> keycode in Frame)
                {
                    // Each Frame value must contain a '.'. The text before it goes to Remark and
                    // the text after it to HYMC, for example "A.B" gives Remark "A" and HYMC "B".
                    // A value with no '.' makes hys[1] throw.
                    Budget_HYF bhf = Budget_HYF.NewBudget_HYF();
                    bhf.IsClassify = true;
                    string[] hys = keycode.Value.Split('.');
                    bhf.Remark = hys[0];
                    bhf.HYMC = hys[1];
                    decimal subtotle = 0;
                    // The first pass only sums, so the header already carries its subtotal when it
                    // is added ahead of its lines. Lines whose Classify matches no Frame key are
                    // left out of both the list and the total.
                    foreach (Budget_HYF one in lines)
                    {
                        if (one.Classify == keycode.Key)
                        {
                            subtotle += one.Budget;
                            totle += one.Budget;
                        }
                    }
                    bhf.Other = subtotle;
                    newlines.Add(bhf);
                    // The second pass appends the group's lines after the header, in stored order.
                    foreach (Budget_HYF one in lines)
                    {
                        if (one.Classify == keycode.Key)
                        {
                            newlines.Add(one);
                        }
                    }
                }
                // The closing row carries the total of every line that matched a Frame key.
                Budget_HYF bhfone = Budget_HYF.NewBudget_HYF();
                bhfone.IsClassify = true;
                bhfone.HYMC = "合  计";
                bhfone.Other = totle;
                newlines.Add(bhfone);
            }
            return newlines;
        }
        /// <summary>
        /// Lists CHLF lines in Frame key order with no group headers, then adds a total row. Lines
        /// whose Classify matches no key are dropped and not counted.
        /// </summary>
        public static Budget_CHLFs linetoshowCHLFs(ProjectBudget probdg, Dictionary<string, string> Frame)
        {
            if (null == probdg)
                throw new ArgumentNullException("项目预算为空！");
            //获取项目的所有数据
            Budget_CHLFs lines = probdg.CHLFs;
            Budget_CHLFs newlines = Budget_CHLFs.NewBudget_CHLFs();
            if (lines != null && lines.Count > 0)
            {
                //合计
                decimal totle = 0;
                foreach (KeyValuePair<string, string> keycode in Frame)
                {
                    foreach (Budget_CHLF one in lines)
                    {
                        if (one.Classify == keycode.Key)
                        {
                            totle += one.Budget;
                            newlines.Add(one);
                        }
                    }
                }
                // The total row gets Sequence 999999, so a sort on Sequence places it after every
                // row with a smaller number.
                Budget_CHLF bfone = Budget_CHLF.NewBudget_CHLF();
                bfone.IsClassify = true;
                bfone.CCLC = "合  计";
                bfone.Other = totle;
                bfone.Sequence = 999999;
                newlines.Add(bfone);

            }
            return newlines;
        }
        /// <summary>
        /// Same flat listing as for CHLF, applied to CGF lines. The total row's label also goes
        /// into CCLC.
        /// </summary>
        public static Budget_CGFs linetoshowCGFs(ProjectBudget probdg, Dictionary<string, string> Frame)
        {
            if (null == probdg)
                throw new ArgumentNullException("项目预算为空！");
            //获取项目的所有数据
            Budget_CGFs lines = probdg.CGFs;
            Budget_CGFs newlines = Budget_CGFs.NewBudget_CGFs();
            if (lines != null && lines.Count > 0)
            {
                //合计
                decimal totle = 0;
                foreach (KeyValuePair<string, string> keycode in Frame)
                {
                    foreach (Budget_CGF one in lines)
                    {
                        if (one.Classify == keycode.Key)
                        {
                            totle += one.Budget;
                            newlines.Add(one);
                        }
                    }
                }
                Budget_CGF bfone = Budget_CGF.NewBudget_CGF();
                bfone.IsClassify = true;
                bfone.CCLC = "合  计";
                bfone.Other = totle;
                bfone.Sequence = 999999;
                newlines.Add(bfone);
            }
            return newlines;
        }
        /// <summary>
        /// Builds the cost summary: five income rows with Sequence 1 to 5, then the expense rows,
        /// then a "支出合计" row with Sequence 6. The income rows are always added. The expense part is
        /// built only when FYGJHZs has rows.
        /// </summary>
        public static Budget_FYGJHZs linetoshowFYGJHZs(ProjectBudget probdg, List<CostDirectory> listcdt)
        {
            if (null == probdg)
                throw new ArgumentNullException("项目预算为空！");
            // Each expense row's this-year amount is recalculated from the detail collections. Its
            // all-year amount is recalculated only for directory states that sum their children.
            Budget_FYGJHZs lines = probdg.FYGJHZs;
            Budget_FYGJHZs newlines = Budget_FYGJHZs.NewNullBudget_FYGJHZs();
            Budget_FYGJHZ fygjhz_srhj = Budget_FYGJHZ.NewBudget_FYGJHZ();
            fygjhz_srhj.IsClassify = true;
            fygjhz_srhj.Name = "收入合计";
            fygjhz_srhj.AllYearBudget = probdg.SR_SRHJ_AllyearBudget;
            fygjhz_srhj.ThisYearBudget = probdg.SR_SRHJ_ThisyearBudget;
            fygjhz_srhj.Sequence = 1;
            newlines.Add(fygjhz_srhj);
            Budget_FYGJHZ fygjhz_czbk = Budget_FYGJHZ.NewBudget_FYGJHZ();
            fygjhz_czbk.IsClassify = false;
            fygjhz_czbk.Name = "一、财政拨款";
            fygjhz_czbk.AllYearBudget = probdg.SR_CZBK_AllyearBudget;
            fygjhz_czbk.ThisYearBudget = probdg.SR_CZBK_ThisyearBudget;
            fygjhz_czbk.Remark = probdg.SR_CZBK_Remark;
            fygjhz_czbk.Sequence = 2;
            newlines.Add(fygjhz_czbk);
            Budget_FYGJHZ fygjhz_dfzf = Budget_FYGJHZ.NewBudget_FYGJHZ();
            fygjhz_dfzf.IsClassify = false;
            fygjhz_dfzf.Name = "二、地方政府拨款";
            fygjhz_dfzf.AllYearBudget = probdg.SR_DFZFBK_AllyearBudget;
            fygjhz_dfzf.ThisYearBudget = probdg.SR_DFZFBK_ThisyearBudget;
            fygjhz_dfzf.Remark = probdg.SR_DFZFBK_Remark;
            fygjhz_dfzf.Sequence = 3;
            newlines.Add(fygjhz_dfzf);
            Budget_FYGJHZ fygjhz_dwzc = Budget_FYGJHZ.NewBudget_FYGJHZ();
            fygjhz_dwzc.IsClassify = false;
            fygjhz_dwzc.Name = "三、单位自筹";
            fygjhz_dwzc.AllYearBudget = probdg.SR_DWZC_AllyearBudget;
            fygjhz_dwzc.ThisYearBudget = probdg.SR_DWZC_ThisyearBudget;
            fygjhz_dwzc.Remark = probdg.SR_DWZC_Remark;
            fygjhz_dwzc.Sequence = 4;
            newlines.Add(fygjhz_dwzc);
            Budget_FYGJHZ fygjhz_qtzj = Budget_FYGJHZ.NewBudget_FYGJHZ();
            fygjhz_qtzj.IsClassify = false;
            fygjhz_qtzj.Name = "四、其他资金";
            fygjhz_qtzj.AllYearBudget = probdg.SR_QTZJ_AllyearBudget;
            fygjhz_qtzj.ThisYearBudget = probdg.SR_QTZJ_ThisyearBudget;
            fygjhz_qtzj.Remark = probdg.SR_QTZJ_Remark;
            fygjhz_qtzj.Sequence = 5;
            newlines.Add(fygjhz_qtzj);
            //排序   反序
            SortedBindingList<Budget_FYGJHZ> lines_sort = new SortedBindingList<Budget_FYGJHZ>(lines);
            // The expense rows are walked through a view sorted by Sequence in descending order,
            // which sets the order in which they are appended.
            lines_sort.ApplySort("Sequence", System.ComponentModel.ListSortDirection.Descending);
            if (lines != null && lines.Count > 0)
            {
                decimal total_all = 0;
                decimal total_this = 0;
                // Each row taken from the sorted view is the project's own FYGJHZ item. Its
                // ThisYearBudget and, in some states, AllYearBudget and IsClassify are set on that
                // object, which is then added to newlines.
                foreach (Budget_FYGJHZ one in lines_sort)
                {
                    decimal value_this = 0;
                    string curlinecode = one.Code;
                    // The detail collection is picked by the first FYCode prefix the row's code
                    // starts with, in the order listed. The this-year value is the sum of Budget
                    // over entries whose Classify starts with the row's code, so a parent row sums
                    // all its descendants.
                    if (curlinecode.StartsWith(Budget_CHLF.FYCode))
                    {
                        foreach (Budget_CHLF chlf in probdg.CHLFs)
                        {
                            if (chlf.Classify.StartsWith(curlinecode))
                            {
                                value_this += chlf.Budget;
                            }
                        }
                    }
                    else if (curlinecode.StartsWith(Budget_HYF.FYCode))
                    {
                        foreach (Budget_HYF hyf in probdg.HYFs)
                        {
                            if (hyf.Classify.StartsWith(curlinecode))
                            {
                                value_this += hyf.Budget;
                            }
                        }
                    }
                    else if (curlinecode.StartsWith(Budget_RYF.FYCode))
                    {
                        foreach (Budget_RYF ryf in probdg.RYFs)
                        {
                            if (ryf.Classify.StartsWith(curlinecode))
                            {
                                value_this += ryf.Budget;
                            }
                        }
                    }
                    else if (curlinecode.StartsWith(Budget_BGF.FYCode))
                    {
                        foreach (Budget_BGF bgf in probdg.BGFs)
                        {
                            if (bgf.Classify.StartsWith(curlinecode))
                            {
                                value_this += bgf.Budget;
                            }
                        }
                    }
                    else if (curlinecode.StartsWith(Budget_YSF.FYCode))
                    {
                        foreach (Budget_YSF ysf in probdg.YSFs)
                        {
                            if (ysf.Classify.StartsWith(curlinecode))
                            {
                                value_this += ysf.Budget;
                            }
                        }
                    }
                    else if (curlinecode.StartsWith(Budget_SDF.FYCode))
                    {
                        foreach (Budget_SDF sdf in probdg.SDFs)
                        {
                            if (sdf.Classify.StartsWith(curlinecode))
                            {
                                value_this += sdf.Budget;
                            }
                        }
                    }
                    else if (curlinecode.StartsWith(Budget_YDF.FYCode))
                    {
                        foreach (Budget_YDF ydf in probdg.YDFs)
                        {
                            if (ydf.Classify.StartsWith(curlinecode))
                            {
                                value_this += ydf.Budget;
                            }
                        }
                    }
                    else if (curlinecode.StartsWith(Budget_JTF.FYCode))
                    {
                        foreach (Budget_JTF jtf in probdg.JTFs)
                        {
                            if (jtf.Classify.StartsWith(curlinecode))
                            {
                                value_this += jtf.Budget;
                            }
                        }
                    }
                    else if (curlinecode.StartsWith(Budget_CLF.FYCode))
                    {
                        foreach (Budget_CLF clf in probdg.CLFs)
                        {
                            if (clf.Classify.StartsWith(curlinecode))
                            {
                                value_this += clf.Budget;
                            }
                        }
                    }
                    else if (curlinecode.StartsWith(Budget_LWF.FYCode))
                    {
                        foreach (Budget_LWF lwf in probdg.LWFs)
                        {
                            if (lwf.Classify.StartsWith(curlinecode))
                            {
                                value_this += lwf.Budget;
                            }
                        }
                    }
                    else if (curlinecode.StartsWith(Budget_WTYWF.FYCode))
                    {
                        foreach (Budget_WTYWF wtywf in probdg.WTYWFs)
                        {
                            if (wtywf.Classify.StartsWith(curlinecode))
                            {
                                value_this += wtywf.Budget;
                            }
                        }
                    }
                    else if (curlinecode.StartsWith(Budget_SBGZF.FYCode))
                    {
                        foreach (Budget_SBGZF sbgzf in probdg.SBGZFs)
                        {
                            if (sbgzf.Classify.StartsWith(curlinecode))
                            {
                                value_this += sbgzf.Budget;
                            }
                        }
                    }
                    else if (curlinecode.StartsWith(Budget_WXF.FYCode))
                    {
                        foreach (Budget_WXF wxf in probdg.WXFs)
                        {
                            if (wxf.Classify.StartsWith(curlinecode))
                            {
                                value_this += wxf.Budget;
                            }
                        }
                    }
                    else if (curlinecode.StartsWith(Budget_QTF.FYCode))
                    {
                        // Rows under the ZDF code take their value from LPBgtSumHelp.GetZDF and
                        // not from stored QTF lines.
                        if (curlinecode.StartsWith(CostDirectoryHelp.ZDFcode))
                        {
                            //招待费
                            decimal zdf = LPBgtSumHelp.GetZDF(probdg);
                            value_this += zdf;
                        }
                        else
                        {
                            foreach (Budget_QTF oneqtf in probdg.QTFs)
                            {
                                if (oneqtf.Classify.StartsWith(curlinecode))
                                {
                                    value_this += oneqtf.Budget;
                                }
                            }
                            // A QTF row whose code is an ancestor of the ZDF code also gets the
                            // ZDF amount added, so parent rows include it alongside their stored
                            // QTF lines.
                            if (CostDirectoryHelp.ZDFcode.StartsWith(curlinecode))
                            {
                                decimal zdf = LPBgtSumHelp.GetZDF(probdg);
                                value_this += zdf;
                            }
                        }
                    }
                    one.ThisYearBudget = value_this;
                    decimal value_all = 0;
                    //获取一级目录及其子目录等于0
                    CostDirectory cdt_temp = listcdt.Find(delegate(CostDirectory cdt) { return cdt.Code.Equals(curlinecode); });
                    // listcdt must contain a directory entry for every row code, because the State
                    // read below uses the Find result. OneNextAddOR rows and the SDN row get an
                    // all-year amount equal to the sum of their nine-character child rows, and are
                    // marked as classify rows.
                    if (cdt_temp.State == CostDtyState.OneNextAddOR || cdt_temp.Code.Equals(CostDirectoryHelp.SDNcode))
                    {
                        foreach (Budget_FYGJHZ fygjhz in lines)
                        {
                            if (fygjhz.Code.StartsWith(curlinecode) && fygjhz.Code.Length == 9)
                            {
                                value_all += fygjhz.AllYearBudget;
                            }
                        }
                        one.AllYearBudget = value_all;
                        one.IsClassify = true;
                    }
                    // TwoNextAddOR rows sum their fifteen-character descendants instead. Rows in
                    // other states keep the AllYearBudget already stored on them.
                    if (cdt_temp.State == CostDtyState.TwoNextAddOR)
                    {
                        foreach (Budget_FYGJHZ fygjhz in lines)
                        {
                            if (fygjhz.Code.StartsWith(curlinecode) && fygjhz.Code.Length == 15)
                            {
                                value_all += fygjhz.AllYearBudget;
                            }
                        }
                        one.AllYearBudget = value_all;
                        one.IsClassify = true;
                    }

                    // Only three-character top-level rows feed the expense total. Their values
                    // already include their children, so adding children too would count them
                    // twice.
                    if (one.Code.Length == 3)
                    {
                        total_all += one.AllYearBudget;
                        total_this += one.ThisYearBudget;
                    }
                    newlines.Add(one);
                }
                Budget_FYGJHZ fygjhz_total = Budget_FYGJHZ.NewBudget_FYGJHZ();
                fygjhz_total.IsClassify = true;
                fygjhz_total.Name = "支出合计";
                fygjhz_total.AllYearBudget = total_all;
                fygjhz_total.ThisYearBudget = total_this;
                fygjhz_total.Sequence = 6;
                newlines.Add(fygjhz_total);
            }
            return newlines;
        }
        /// <summary>
        /// Lists RYF lines in Frame key order, then adds a total row whose ZCBZ holds the budget
        /// sum and whose WorkTime holds the summed work time of the matched lines.
        /// </summary>
        public static Budget_RYFs linetoshowRYFs(ProjectBudget probdg, Dictionary<string, string> Frame)
        {
            if (null == probdg)
                throw new ArgumentNullException("项目预算为空！");
            //获取项目的所有数据
            Budget_RYFs lines = probdg.RYFs;
            Budget_RYFs newlines = Budget_RYFs.NewBudget_RYFs();
            decimal totletime = 0;
            if (lines != null && lines.Count > 0)
            {
                //合计
                decimal totle = 0;
                foreach (KeyValuePair<string, string> keycode in Frame)
                {
                    foreach (Budget_RYF one in lines)
                    {
                        if (one.Classify == keycode.Key)
                        {
                            totle += one.Budget;
                            totletime += one.WorkTime;
                            newlines.Add(one);
                        }
                    }
                }
                Budget_RYF ryf = Budget_RYF.NewBudget_RYF();
                ryf.IsClassify = true;
                ryf.Name = "合  计";
                ryf.WorkTime = totletime;
                ryf.ZCBZ = totle;
                ryf.Sequnce = 999999;
                newlines.Add(ryf);
            }
            return newlines;
        }
        /// <summary>
        /// Generic grouped listing for any CSLA list whose items implement ICGSBGTBase. The caller
        /// supplies the empty output list and a template row. In detail mode each Frame key gets a
        /// header row with its descendants' total, followed by its own lines.
        /// </summary>
        public static T linetoshowFYMZ<T, C>(T lines, Dictionary<string, string> Frame, T newnulllines, C newnullline, bool ishavedetails = false) where T : BusinessListBase<T, C> where C : BusinessBase<C>, ICGSBGTBase
        {
            //获取项目的所有数据
            T newlines = newnulllines;
            if (lines != null && lines.Count > 0)
            {
                //合计
                decimal total = 0;
                foreach (KeyValuePair<string, string> keycode in Frame)
                {
                    //如果需要详细项目名称则
                    if (ishavedetails)
                    {
                        // Each header is a Clone of the template, so every header is a separate
                        // object.
                        C temp_otherc = newnullline.Clone();
                        temp_otherc.IsClassify = true;
                        // For keys under the TDQMBCF code that are longer than nine characters,
                        // the label is read as "(X)Name". The text between index 1 and the first
                        // ')' becomes Remark "(X)" and the rest becomes Name, so "(3)abc" gives
                        // "(3)" and "abc". There must be a ')' at index 2 or later, or Substring
                        // throws.
                        if (keycode.Key.StartsWith(CostDirectoryHelp.TDQMBCFcode) && keycode.Key.Length > 9)
                        {
                            int i = keycode.Value.IndexOf(')');
                            int strlength = keycode.Value.Length;
                            temp_otherc.Remark = "(" + keycode.Value.Substring(1, i - 1) + ")";
                            temp_otherc.Name = keycode.Value.Substring(i + 1, strlength - i - 1);
                        }
                        else
                        {
                            string[] hys = keycode.Value.Split('.');
                            temp_otherc.Remark = hys[0];
                            temp_otherc.Name = hys[1];
                        }
                        // The header price covers every line whose Classify starts with the key,
                        // descendants included. The grand total adds only exact matches, so a line
                        // counts once as long as its Classify equals some Frame key.
                        decimal temp_otherc_all = 0;
                        foreach (C one in lines)
                        {
                            if (one.Classify.StartsWith(keycode.Key))
                            {
                                temp_otherc_all += one.Budget;
                                if (one.Classify == keycode.Key)
                                    total += one.Budget;
                            }
                        }
                        temp_otherc.Price = temp_otherc_all;
                        newlines.Add(temp_otherc);
                        //判断是否同名
                        foreach (C one in lines)
                        {
                            // Detail lines are listed only on an exact Classify match. Lines
                            // classed exactly as the CGF FYCode or the ZDF code are counted in the
                            // header and total but not listed.
                            if (one.Classify == keycode.Key && !one.Classify.Equals(Budget_CGF.FYCode) && !one.Classify.Equals(CostDirectoryHelp.ZDFcode))
                            {
                                newlines.Add(one);
                            }
                        }
                    }
                    else
                    {
                        // Without details the result is a flat, Frame-ordered list of exactly
                        // matching lines, and the total covers those lines only.
                        foreach (C one in lines)
                        {
                            if (one.Classify == keycode.Key)
                            {
                                total += one.Budget;
                                newlines.Add(one);
                            }
                        }
                    }
                }
                // The total row is the template object itself, not a clone. The caller's template
                // is modified and added to the list.
                C lineone = newnullline;
                lineone.IsClassify = true;
                lineone.Name = "合  计";
                lineone.Price = total;
                lineone.Sequence = 999999;
                newlines.Add(lineone);
            }
            return newlines;
        }
        /// <summary>
        /// QTF version of the grouped listing. It also shows the ZDF amount, which is computed by
        /// LPBgtSumHelp.GetZDF rather than stored as QTF lines. The list is built when there are
        /// lines or the ZDF amount reaches 0.01, and it stays empty if QTFs is null.
        /// </summary>
        public static Budget_QTFs linetoshowQTFYMZ(ProjectBudget probgt, Dictionary<string, string> Frame, bool ishavedetails = false)
        {
            //获取项目的所有数据
            Budget_QTFs lines = probgt.QTFs;
            Budget_QTFs newlines = Budget_QTFs.NewBudget_QTFs();
            decimal zdf = LPBgtSumHelp.GetZDF(probgt);
            if (lines != null)
            {
                //合计
                if (lines.Count > 0 || zdf >= 0.01m)
                {
                    decimal total = 0;
                    foreach (KeyValuePair<string, string> keycode in Frame)
                    {
                        //如果需要详细项目名称则
                        if (ishavedetails)
                        {
                            // Header rows are new QTF objects and take their labels the same way
                            // as in linetoshowFYMZ.
                            Budget_QTF temp_otherc = Budget_QTF.NewBudget_QTF();
                            temp_otherc.IsClassify = true;
                            if (keycode.Key.StartsWith(CostDirectoryHelp.TDQMBCFcode) && keycode.Key.Length > 9)
                            {
                                int i = keycode.Value.IndexOf(')');
                                int strlength = keycode.Value.Length;
                                temp_otherc.Remark = "(" + keycode.Value.Substring(1, i - 1) + ")";
                                temp_otherc.Name = keycode.Value.Substring(i + 1, strlength - i - 1);
                            }
                            else
                            {
                                string[] hys = keycode.Value.Split('.');
                                temp_otherc.Remark = hys[0];
                                temp_otherc.Name = hys[1];
                            }
                            decimal temp_otherc_all = 0;
                            // A key under the ZDF code gets a header priced at the ZDF amount, and
                            // that amount is added to the grand total. The header is classed as
                            // the ZDF code itself. The explanatory text citing ThisYearZDFBL is
                            // set only when the amount is at least 0.01.
                            if (keycode.Key.StartsWith(CostDirectoryHelp.ZDFcode))
                            {
                                if (zdf >= 0.01m)
                                {
                                    temp_otherc.ZYNRJCSYJ = "招待费按扣除委托业务费后项目年度预算的" + probgt.ThisYearZDFBL.ToString() + "%计算";
                                }
                                temp_otherc_all = zdf;
                                total += temp_otherc_all;
                                temp_otherc.Classify = CostDirectoryHelp.ZDFcode;
                            }
                            else
                            {
                                // Other keys total their QTF descendants for the header, but only
                                // exact matches go into the grand total.
                                foreach (Budget_QTF one in lines)
                                {
                                    if (one.Classify.StartsWith(keycode.Key))
                                    {
                                        temp_otherc_all += one.Budget;
                                        if (one.Classify == keycode.Key)
                                            total += one.Budget;
                                    }
                                }
                            }
                            temp_otherc.Price = temp_otherc_all;
                            newlines.Add(temp_otherc);
                            //判断是否同名
                            foreach (Budget_QTF one in lines)
                            {
                                // Lines classed exactly as the CGF FYCode or the ZDF code are not
                                // listed under their header.
                                if (one.Classify == keycode.Key && !one.Classify.Equals(Budget_CGF.FYCode) && !one.Classify.Equals(CostDirectoryHelp.ZDFcode))
                                {
                                    newlines.Add(one);
                                }
                            }
                        }
                        else
                        {
                            // Without details only exactly matching QTF lines are listed and
                            // totalled, and the ZDF amount is not included.
                            foreach (Budget_QTF one in lines)
                            {
                                if (one.Classify == keycode.Key)
                                {
                                    total += one.Budget;
                                    newlines.Add(one);
                                }
                            }
                        }
                    }
                    //添加合计
                    Budget_QTF lineone = Budget_QTF.NewBudget_QTF();
                    // The total row is added even when ZDF alone caused the list to be built.
                    lineone.IsClassify = true;
                    lineone.Name = "合  计";
                    lineone.Price = total;
                    lineone.Sequence = 999999;
                    newlines.Add(lineone);
                }
            }
            return newlines;
        }
        /// <summary>
        /// Lists every ZFCG line in stored order with no Frame filtering, then adds a total row
        /// holding the sum of their Budget values.
        /// </summary>
        public static Budget_ZFCGs linetoshowZFCGs(ProjectBudget probdg)
        {
            if (null == probdg)
                throw new ArgumentNullException("项目预算为空！");
            //获取项目的所有数据
            Budget_ZFCGs lines = probdg.ZFCGs;
            Budget_ZFCGs newlines = Budget_ZFCGs.NewBudget_ZFCGs();
            if (lines != null && lines.Count > 0)
            {
                //合计
                decimal total = 0;
                foreach (Budget_ZFCG one in lines)
                {
                    total += one.Budget;
                    newlines.Add(one);
                }
                Budget_ZFCG lineone = Budget_ZFCG.NewBudget_ZFCG();
                lineone.IsClassify = true;
                lineone.Name = "合  计";
                lineone.Price = total;
                lineone.Sequence = 999999;
                newlines.Add(lineone);
            }
            return newlines;
        }
        /// <summary>
        /// Variant of the cost summary that makes one new row per directory entry in listcdt order,
        /// using the directory's name and code. Only this-year amounts are filled, with the same
        /// per-collection prefix sums. Nothing is produced unless FYGJHZs has rows.
        /// </summary>
        static Budget_FYGJHZs linetoshowProjectFYHZ(ProjectBudget probdg, List<CostDirectory> listcdt)
        {
            if (null == probdg)
                throw new ArgumentNullException("项目预算为空！");
            Budget_FYGJHZs lines = probdg.FYGJHZs;
            Budget_FYGJHZs newlines = Budget_FYGJHZs.NewNullBudget_FYGJHZs();
            //排序   反序
            SortedBindingList<Budget_FYGJHZ> lines_sort = new SortedBindingList<Budget_FYGJHZ>(lines);
            lines_sort.ApplySort("Sequence", System.ComponentModel.ListSortDirection.Descending);
            if (lines != null && lines.Count > 0)
            {
                decimal total_this = 0;
                foreach (CostDirectory one in listcdt)
                {
                    decimal value_this = 0;
                    string curlinecode = one.Code;
                    Budget_FYGJHZ onelist = Budget_FYGJHZ.NewBudget_FYGJHZ();
                    onelist.Name = one.Name;
                    onelist.Code = one.Code;
                    if (curlinecode.StartsWith(Budget_CHLF.FYCode))
                    {
                        foreach (Budget_CHLF chlf in probdg.CHLFs)
                        {
                            if (chlf.Classify.StartsWith(curlinecode))
                            {
                                value_this += chlf.Budget;
                            }
                        }
                    }
                    else if (curlinecode.StartsWith(Budget_HYF.FYCode))
                    {
                        foreach (Budget_HYF hyf in probdg.HYFs)
                        {
                            if (hyf.Classify.StartsWith(curlinecode))
                            {
                                value_this += hyf.Budget;
                            }
                        }
                    }
                    else if (curlinecode.StartsWith(Budget_RYF.FYCode))
                    {
                        foreach (Budget_RYF ryf in probdg.RYFs)
                        {
                            if (ryf.Classify.StartsWith(curlinecode))
                            {
                                value_this += ryf.Budget;
                            }
                        }
                    }
                    else if (curlinecode.StartsWith(Budget_BGF.FYCode))
                    {
                        foreach (Budget_BGF bgf in probdg.BGFs)
                        {
                            if (bgf.Classify.StartsWith(curlinecode))
                            {
                                value_this += bgf.Budget;
                            }
                        }
                    }
                    else if (curlinecode.StartsWith(Budget_YSF.FYCode))
                    {
                        foreach (Budget_YSF ysf in probdg.YSFs)
                        {
                            if (ysf.Classify.StartsWith(curlinecode))
                            {
                                value_this += ysf.Budget;
                            }
                        }
                    }
                    else if (curlinecode.StartsWith(Budget_SDF.FYCode))
                    {
                        foreach (Budget_SDF sdf in probdg.SDFs)
                        {
                            if (sdf.Classify.StartsWith(curlinecode))
                            {
                                value_this += sdf.Budget;
                            }
                        }
                    }
                    else if (curlinecode.StartsWith(Budget_YDF.FYCode))
                    {
                        foreach (Budget_YDF ydf in probdg.YDFs)
                        {
                            if (ydf.Classify.StartsWith(curlinecode))
                            {
                                value_this += ydf.Budget;
                            }
                        }
                    }
                    else if (curlinecode.StartsWith(Budget_JTF.FYCode))
                    {
                        foreach (Budget_JTF jtf in probdg.JTFs)
                        {
                            if (jtf.Classify.StartsWith(curlinecode))
                            {
                                value_this += jtf.Budget;
                            }
                        }
                    }
                    else if (curlinecode.StartsWith(Budget_CLF.FYCode))
                    {
                        foreach (Budget_CLF clf in probdg.CLFs)
                        {
                            if (clf.Classify.StartsWith(curlinecode))
                            {
                                value_this += clf.Budget;
                            }
                        }
                    }
                    else if (curlinecode.StartsWith(Budget_LWF.FYCode))
                    {
                        foreach (Budget_LWF lwf in probdg.LWFs)
                        {
                            if (lwf.Classify.StartsWith(curlinecode))
                            {
                                value_this += lwf.Budget;
                            }
                        }
                    }
                    else if (curlinecode.StartsWith(Budget_WTYWF.FYCode))
                    {
                        foreach (Budget_WTYWF wtywf in probdg.WTYWFs)
                        {
                            if (wtywf.Classify.StartsWith(curlinecode))
                            {
                                value_this += wtywf.Budget;
                            }
                        }
                    }
                    else if (curlinecode.StartsWith(Budget_SBGZF.FYCode))
                    {
                        foreach (Budget_SBGZF sbgzf in probdg.SBGZFs)
                        {
                            if (sbgzf.Classify.StartsWith(curlinecode))
                            {
                                value_this += sbgzf.Budget;
                            }
                        }
                    }
                    else if (curlinecode.StartsWith(Budget_WXF.FYCode))
                    {
                        foreach (Budget_WXF wxf in probdg.WXFs)
                        {
                            if (wxf.Classify.StartsWith(curlinecode))
                            {
                                value_this += wxf.Budget;
                            }
                        }
                    }
                    else if (curlinecode.StartsWith(Budget_QTF.FYCode))
                    {
                        if (curlinecode.StartsWith(CostDirectoryHelp.ZDFcode))
                        {
                            //招待费
                            decimal zdf = LPBgtSumHelp.GetZDF(probdg);
                            value_this += zdf;
                        }
                        else
                        {
                            foreach (Budget_QTF oneqtf in probdg.QTFs)
                            {
                                if (oneqtf.Classify.StartsWith(curlinecode))
                                {
                                    value_this += oneqtf.Budget;
                                }
                            }
                            if (CostDirectoryHelp.ZDFcode.StartsWith(curlinecode))
                            {
                                decimal zdf = LPBgtSumHelp.GetZDF(probdg);
                                value_this += zdf;
                            }
                        }
                    }
                    onelist.ThisYearBudget = value_this;
                    // As in linetoshowFYGJHZs, only three-character entries feed the total, since
                    // they already include their children.
                    if (onelist.Code.Length == 3)
                    {
                        total_this += onelist.ThisYearBudget;
                    }
                    newlines.Add(onelist);
                }
                Budget_FYGJHZ fygjhz_total = Budget_FYGJHZ.NewBudget_FYGJHZ();
                fygjhz_total.IsClassify = true;
                fygjhz_total.Name = "支出合计";
                fygjhz_total.ThisYearBudget = total_this;
                fygjhz_total.Sequence = 6;
                newlines.Add(fygjhz_total);
            }
            return newlines;
        }

        /// <summary>
        /// Rounds to two decimals by formatting with "F2" and parsing the text back. Decimal
        /// formatting rounds half away from zero, so 1.005 becomes 1.01.
        /// </summary>
        static decimal GetDecimalTwo(decimal value)
        {
            return decimal.Parse(value.ToString("F2"));
        }
        /// <summary>
        /// Builds one DataTable row per project. Columns 0 to 3 hold the running number, name, type
        /// and stage, column 4 the this-year total, and then one column per listcdt entry. Row 0 is
        /// added first and filled with column totals at the end.
        /// </summary>
        public static DataSetFYHZ.DataTableFYHZDataTable linetoshowProjectFYHZs(List<ProManageFile> promanagefiles, List<CostDirectory> listcdt)
        {
            DataSetFYHZ.DataTableFYHZDataTable newtd = new DataSetFYHZ.DataTableFYHZDataTable();
            int i = 1;
            DataSetFYHZ.DataTableFYHZRow approwt = newtd.NewDataTableFYHZRow();
            approwt[1] = "  支出合计";
            newtd.AddDataTableFYHZRow(approwt);
            // Holds totals for columns 4 to 66, indexed as column minus 4. The table must have at
            // least 67 columns for the final copy into row 0.
            decimal[] totaldatas = new decimal[63];
            foreach (ProManageFile pro in promanagefiles)
            {
                ProjectBudget pjb = pro.ProBudgetFile.CurBudget;
                int j = 0;
                DataSetFYHZ.DataTableFYHZRow allcontentrow = newtd.NewDataTableFYHZRow();
                allcontentrow[j++] = i;
                allcontentrow[j++] = pjb.ProjectName;
                allcontentrow[j++] = GetProjectType(pjb);
                allcontentrow[j++] = GetProjectStage(pjb);
                bool isjialeiliuxiang = IsJiaLeiLiXiang(pjb);
                decimal sumValue = 0;
                // For Jia-lei projects at the approval stage, the total column uses the GZSD
                // this-year total instead of ThisyearBudget.
                if (isjialeiliuxiang)
                {
                    //甲类立项 总概算为空 用工造甲类 总预算
                    sumValue = GetDecimalTwo(GetGZSDThisYearBudget(pjb));
                }
                else
                {
                    sumValue = GetDecimalTwo(pjb.ThisyearBudget);
                }
                // The rounded value goes into both the cell and the column total, so row 0 adds up
                // the figures as displayed.
                allcontentrow[j] = sumValue;
                totaldatas[j - 4] += sumValue;
                ++j;
                foreach (CostDirectory cdt in listcdt)
                {
                    //甲类立项流向 不添加预备费工程监理费 业务宣传费 招待费 
                    if (isjialeiliuxiang && !CostDirectoryHelp.IsJiaLeiLiXiangFeiYong(cdt.Code))
                    {
                        // For Jia-lei approval projects, a directory that IsJiaLeiLiXiangFeiYong
                        // rejects keeps its column but leaves it blank.
                        ++j;
                        continue;
                    }
                    // For other projects the ZDF column is filled from GetZDF, unrounded, and
                    // never from the stored summary rows.
                    if (!isjialeiliuxiang && cdt.Code.Equals(CostDirectoryHelp.ZDFcode))
                    {
                        decimal zdftemp = LPBgtSumHelp.GetZDF(pjb);
                        allcontentrow[j] = zdftemp;
                        totaldatas[j - 4] += zdftemp;
                        ++j;
                        continue;
                    }
                    // Directories in TwoThisDelEdit or ThreeThisDelEdit state sum summary rows
                    // under their first-level (3-character) or second-level (9-character) class
                    // code. Only rows whose sequence key is at or above the directory's own key
                    // are included.
                    if (cdt.State == CostDtyState.TwoThisDelEdit || cdt.State == CostDtyState.ThreeThisDelEdit)
                    {
                        bool ishave = false;
                        string classscode = cdt.State == CostDtyState.TwoThisDelEdit ? cdt.Code.Substring(0, 3) : cdt.Code.Substring(0, 9);
                        decimal totalvalue = 0;
                        foreach (Budget_FYGJHZ onerow in pjb.FYGJHZs)
                        {
                            //如果预算工程决算汇总表中的序号大于当前允许添加的序号 则是手动添加的
                            decimal ocskey = GetSequenceFromCode(onerow.Code);
                            // Sequence keys from GetSequenceFromCode put a child just above its
                            // parent and below the parent's next sibling, so the comparison
                            // includes this code, the codes after it and their descendants.
                            decimal cdtkey = GetSequenceFromCode(cdt.Code);
                            if (onerow.Code.StartsWith(classscode) && ocskey >= cdtkey)
                            {
                                ishave = true;
                                totalvalue += onerow.ThisYearBudget;
                            }
                        }
                        // If no row qualifies the column stays blank and is skipped.
                        if (!ishave)
                        {
                            ++j;
                            continue;
                        }
                        decimal roundedvalue = GetDecimalTwo(totalvalue);
                        allcontentrow[j] = roundedvalue;
                        totaldatas[j - 4] += roundedvalue;
                        j++;
                        continue;
                    }
                    else
                    {
                        // Any other directory takes the rounded ThisYearBudget of the summary row
                        // with exactly its code, and stops at the first match.
                        bool ishave = false;
                        foreach (Budget_FYGJHZ onerow in pjb.FYGJHZs)
                        {
                            if (cdt.Code.Equals(onerow.Code))
                            {
                                decimal roundedvalue = GetDecimalTwo(onerow.ThisYearBudget);
                                allcontentrow[j] = roundedvalue;
                                totaldatas[j - 4] += roundedvalue;
                                j++;
                                ishave = true;
                                break;
                            }
                        }
                        if (!ishave)
                        {
                            if (cdt.Code.Equals(CostDirectoryHelp.ZYSBZLFcode))
                            {
                                j++;
                            }
                        }
                    }
                }
                //补上
                newtd.AddDataTableFYHZRow(allcontentrow);
                i++;
            }
            // After all projects are added, the accumulated totals are written into row 0 starting
            // at column 4.
            for (int t = 0; t < totaldatas.Length; t++)
            {
                newtd.Rows[0][t + 4] = totaldatas[t];
            }
            return newtd;
        }
        /// <summary>
        /// Sums Budget_ThisYear over GZSD lines whose code starts with the given prefix. A null
        /// project, null collection or empty collection gives 0.
        /// </summary>
        static decimal GetGZSDBudgetByCode(ProjectBudget pb, string code)
        {
            decimal gzsd_total = 0;
            //工造占用面积
            if (pb == null || pb.GZSDs == null || pb.GZSDs.Count == 0)
            {
                return gzsd_total;
            }
            foreach (Budget_GZSD gzsd in pb.GZSDs)
            {
                if (gzsd.Code.StartsWith(code))
                {
                    gzsd_total += gzsd.Budget_ThisYear;
                }
            }
            return gzsd_total;
        }

        /// <summary>
        /// Writes one prefix total into column columncount of the row and adds it to the matching
        /// total slot. G12 also takes the project's this-year unforeseen fee, in line with the G12
        /// subtotal in linetoshow.
        /// </summary>
        static void GetCodeDec(ProjectBudget pjb, DataSetFYHZ.DataTableGZSDHZRow dr, decimal[] totaldata, int columncount, string code)
        {
            decimal gdjz = GetGZSDBudgetByCode(pjb, code);
            if (code.StartsWith("G12"))
            {
                gdjz += pjb.BKYJF_Budget;
            }
            dr[columncount] = gdjz;
            totaldata[columncount - 4] += gdjz;
        }
        /// <summary>
        /// Builds the GZSD cost table across projects. Columns 0 to 3 hold the number, name, type
        /// and stage, column 4 the GZSD this-year total, columns 5 to 15 the prefixes G01 to G05
        /// and G07 to G12, column 16 the GDJZ budget and column 17 the equipment purchase sum. The
        /// 14 total slots map to columns 4 to 17.
        /// </summary>
        public static DataSetFYHZ.DataTableGZSDHZDataTable linetoshowProjectGZSDHZs(List<ProManageFile> promanagefiles, List<CostDirectory> listcdt)
        {
            DataSetFYHZ.DataTableGZSDHZDataTable newtd = new DataSetFYHZ.DataTableGZSDHZDataTable();
            int i = 1;
            DataSetFYHZ.DataTableGZSDHZRow approwt = newtd.NewDataTableGZSDHZRow();
            approwt[1] = "  支出合计";
            newtd.AddDataTableGZSDHZRow(approwt);
            decimal[] totaldatas = new decimal[14];
            foreach (ProManageFile pro in promanagefiles)
            {
                ProjectBudget pjb = pro.ProBudgetFile.CurBudget;
                //工造不统计乙类工期
                if (pjb.TheType == ProjectBudget.BudgetType.YILEI)
                {
                    // YILEI projects are skipped entirely. The running number i is incremented
                    // only for projects that are added, so numbering stays continuous.
                    continue;
                }
                int j = 0;
                DataSetFYHZ.DataTableGZSDHZRow allcontentrow = newtd.NewDataTableGZSDHZRow();
                allcontentrow[j++] = i;
                allcontentrow[j++] = pjb.ProjectName;
                allcontentrow[j++] = GetProjectType(pjb);
                allcontentrow[j++] = GetProjectStage(pjb);
                decimal sumValue = 0;
                //甲类立项 总概算为空 用工造甲类 总预算
                sumValue = GetDecimalTwo(GetGZSDThisYearBudget(pjb));
                allcontentrow[j] = sumValue;
                totaldatas[j - 4] += sumValue;
                ++j;
                // Each call writes the column at index j and the caller then advances j. The order
                // of these calls fixes the column layout, and G06 is not among the prefixes.
                GetCodeDec(pjb, allcontentrow, totaldatas, j, "G01");
                ++j;
                GetCodeDec(pjb, allcontentrow, totaldatas, j, "G02");
                ++j;
                GetCodeDec(pjb, allcontentrow, totaldatas, j, "G03");
                ++j;
                GetCodeDec(pjb, allcontentrow, totaldatas, j, "G04");
                ++j;
                GetCodeDec(pjb, allcontentrow, totaldatas, j, "G05");
                ++j;
                GetCodeDec(pjb, allcontentrow, totaldatas, j, "G07");
                ++j;
                GetCodeDec(pjb, allcontentrow, totaldatas, j, "G08");
                ++j;
                GetCodeDec(pjb, allcontentrow, totaldatas, j, "G09");
                ++j;
                GetCodeDec(pjb, allcontentrow, totaldatas, j, "G10");
                ++j;
                GetCodeDec(pjb, allcontentrow, totaldatas, j, "G11");
                ++j;
                GetCodeDec(pjb, allcontentrow, totaldatas, j, "G12");
                ++j;
                // The GDJZ and equipment columns are written unrounded. Their totals add the raw
                // values.
                allcontentrow[j] = pjb.GDJZ_Dgree_Budget;
                totaldatas[j - 4] += pjb.GDJZ_Dgree_Budget;
                ++j;
                decimal onlybuysbbudget = GetSumSBGZF(pjb.SBGZFs);
                allcontentrow[j] = onlybuysbbudget;
                totaldatas[j - 4] += onlybuysbbudget;
                ++j;
                //补上
                newtd.AddDataTableGZSDHZRow(allcontentrow);
                i++;
            }
            for (int t = 0; t < totaldatas.Length; t++)
            {
                newtd.Rows[0][t + 4] = totaldatas[t];
            }
            return newtd;
        }

        /// <summary>
        /// Sums Budget over all equipment purchase items. A null or empty collection gives 0.
        /// </summary>
        public static decimal GetSumSBGZF(Budget_SBGZFs items)
        {
            if (items == null || items.Count == 0)
            {
                return 0;
            }
            decimal totle = 0;
            foreach (Budget_SBGZF sbgz in items)
            {
                totle += sbgz.Budget;
            }
            return totle;
        }
        static decimal GetSumOnlySBGZF(Budget_SBGZFs items)
        {
            // Like GetSumSBGZF but counts only items whose Classify is exactly "F60100100". A null
            // or empty collection gives 0.
            if (items == null || items.Count == 0)
            {
                return 0;
            }
            decimal totle = 0;
            foreach (Budget_SBGZF sbgz in items)
            {
                //只计算了基础设施设备购置费
                if (sbgz.Classify.Equals("F60100100"))
                {
                    totle += sbgz.Budget;
                }
            }
            return totle;
        }
        /// <summary>
        /// This-year GZSD total: the sum of every line's Budget_ThisYear plus the stored GDJZ and
        /// unforeseen fee budgets and the equipment purchase item sum.
        /// </summary>
        public static decimal GetGZSDThisYearBudget(ProjectBudget prjbgt)
        {
            decimal gzsdtotle = 0;
            decimal gzsdgctotle = 0;
            decimal gzsdbkbktotle = 0;
            foreach (Budget_GZSD one in prjbgt.GZSDs)
            {
                gzsdtotle += one.Budget_ThisYear;
            }
            //工程建设其他费
            gzsdgctotle = GetBudgetThisYear_GDJZ(prjbgt);
            //不可预见费
            gzsdbkbktotle = GetBudgetThisYear_BKYJF(prjbgt);
            decimal gzsdjsbztotle = GetSumSBGZF(prjbgt.SBGZFs);
            return gzsdtotle + gzsdgctotle + gzsdbkbktotle + gzsdjsbztotle;
        }

        /// <summary>
        /// Tells whether a GZSD code belongs to the unforeseen fee base. Included are codes under
        /// G0701, G0704, G08 and G0790, and codes under G0702 or G0703 other than exactly G070220
        /// and G070320. For example, "G070220" is excluded while "G07022001" is included, and
        /// "G0705" is excluded.
        /// </summary>
        internal static bool IsBKYJFBase(string code)
        {
            if (code.StartsWith("G0701"))
            {
                return true;
            }
            else if (code.StartsWith("G0702"))
            {
                if (!code.Equals("G070220"))
                {
                    return true;
                }
            }
            else if (code.StartsWith("G0703"))
            {
                if (!code.Equals("G070320"))
                {
                    return true;
                }
            }
            else if (code.StartsWith("G0704"))
            {
                return true;
            }
            else if (code.StartsWith("G08"))
            {
                return true;
            }
            else if (code.StartsWith("G0790"))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// All-year counterpart of GetGZSDThisYearBudget. The equipment part comes from the stored
        /// SBGZF_ALL instead of summing the items.
        /// </summary>
        public static decimal GetGZSDAllYearBudget(ProjectBudget prjbgt)
        {
            decimal gzsdtotle = 0;
            //基础建设
            decimal gzsdgctotle = 0;
            //不可预见费
            decimal gzsdbkbktotle = 0;
            foreach (Budget_GZSD one in prjbgt.GZSDs)
            {
                gzsdtotle += one.Budget_All;
            }
            gzsdgctotle = GetBudgetAllYear_GDJZ(prjbgt);
            gzsdbkbktotle = GetBudgetAllYear_BKYJF(prjbgt);
            return gzsdtotle + gzsdgctotle + gzsdbkbktotle + prjbgt.SBGZF_ALL;
        }

        /// <summary>
        /// Cuts a value to two decimals. It rounds through "F2" when isround is set and otherwise
        /// truncates toward zero: 1.239 gives 1.23, and -1.239 gives -1.23.
        /// </summary>
        static decimal DecimalToF2(decimal num, bool isround = false)
        {
            if (isround)
                return decimal.Parse(num.ToString("F2"));
            else
                return Math.Truncate(num * 100) / 100;
        }
        /// <summary>
        /// The all-year unforeseen fee is the stored amount. The Old_ variant derives it from a
        /// rate instead.
        /// </summary>
        internal static decimal GetBudgetAllYear_BKYJF(ProjectBudget prjbgt)
        {
            return prjbgt.BKYJF_All_Budget;
        }

        /// <summary>
        /// Derives the all-year fee from a rate: the sum of Budget_All over base lines (GDJZ_Base
        /// set and IsBKYJFBase true), times BKYJF percent, rounded to two places. For example, a
        /// base of 12345.67 at 3 gives 370.3701, which becomes 370.37. A zero rate returns 0
        /// without scanning.
        /// </summary>
        public static decimal Old_GetBudgetAllYear_BKYJF(ProjectBudget prjbgt)
        {
            decimal bkyjf = 0;
            if (prjbgt.BKYJF == 0)
            {
                return bkyjf;
            }
            foreach (Budget_GZSD one in prjbgt.GZSDs)
            {
                if (one.GDJZ_Base && IsBKYJFBase(one.Code))
                {
                    bkyjf += one.Budget_All;
                }
            }
            bkyjf = bkyjf * prjbgt.BKYJF / 100;
            bkyjf = decimal.Parse(bkyjf.ToString("F2"));
            return bkyjf;
        }

        /// <summary>
        /// Upper limit for the all-year fee: 10 percent of the base, truncated. A base of 1234.567
        /// gives 123.4567, which becomes 123.45.
        /// </summary>
        public static decimal GetBudgetAllYear_BKYJF_Max(ProjectBudget prjbgt)
        {
            decimal bkyjf = GetBudgetAllYear_BKYJF_Base(prjbgt);
            bkyjf = bkyjf * 10 / 100;
            bkyjf = DecimalToF2(bkyjf);
            return bkyjf;
        }

        /// <summary>
        /// The fee base is the Budget_All of lines that have GDJZ_Base set and pass IsBKYJFBase.
        /// </summary>
        static decimal GetBudgetAllYear_BKYJF_Base(ProjectBudget prjbgt)
        {
            decimal bkyjf = 0;
            foreach (Budget_GZSD one in prjbgt.GZSDs)
            {
                if (one.GDJZ_Base && IsBKYJFBase(one.Code))
                {
                    bkyjf += one.Budget_All;
                }
            }
            return bkyjf;
        }
        /// <summary>
        /// Stored all-year fee as a percentage of its base, rounded to two places. A zero base
        /// returns 0, which avoids dividing by zero. For example, 370.37 over 12345.67 gives 3.00.
        /// </summary>
        static decimal GetBudgetAllYear_BKYJF_BL(ProjectBudget prjbgt)
        {
            decimal bkyjf = GetBudgetAllYear_BKYJF_Base(prjbgt);
            if (bkyjf == 0)
            {
                return bkyjf;
            }
            bkyjf = prjbgt.BKYJF_All_Budget * 100 / bkyjf;
            bkyjf = DecimalToF2(bkyjf, true);
            return bkyjf;
        }
        internal static decimal GetBudgetThisYear_BKYJF(ProjectBudget prjbgt)
        {
            return prjbgt.BKYJF_Budget;
        }
        /// <summary>
        /// This-year counterpart of Old_GetBudgetAllYear_BKYJF, summing Budget_ThisYear of the base
        /// lines.
        /// </summary>
        public static decimal Old_GetBudgetThisYear_BKYJF(ProjectBudget prjbgt)
        {
            decimal bkyjf = 0;
            if (prjbgt.BKYJF == 0)
            {
                return bkyjf;
            }
            foreach (Budget_GZSD one in prjbgt.GZSDs)
            {
                if (one.GDJZ_Base && IsBKYJFBase(one.Code))
                {
                    bkyjf += one.Budget_ThisYear;
                }
            }
            bkyjf = bkyjf * prjbgt.BKYJF / 100;
            bkyjf = decimal.Parse(bkyjf.ToString("F2"));

            return bkyjf;
        }
        /// <summary>
        /// This-year limit: 10 percent of the this-year base, truncated to two places.
        /// </summary>
        public static decimal GetBudgetThisYear_BKYJF_Max(ProjectBudget prjbgt)
        {
            decimal bkyjf = GetBudgetThisYear_BKYJF_Base(prjbgt);
            bkyjf = bkyjf * 10 / 100;
            bkyjf = DecimalToF2(bkyjf);
            return bkyjf;
        }
        static decimal GetBudgetThisYear_BKYJF_Base(ProjectBudget prjbgt)
        {
            decimal bkyjf = 0;
            foreach (Budget_GZSD one in prjbgt.GZSDs)
            {
                if (one.GDJZ_Base && IsBKYJFBase(one.Code))
                {
                    bkyjf += one.Budget_ThisYear;
                }
            }
            return bkyjf;
        }
        /// <summary>
        /// This divides before multiplying by 100, while the all-year ratio multiplies first, so
        /// the two can differ in the last digits before rounding. A zero base returns 0.
        /// </summary>
        static decimal GetBudgetThisYear_BKYJF_BL(ProjectBudget prjbgt)
        {
            decimal bkyjf = GetBudgetThisYear_BKYJF_Base(prjbgt);
            if (bkyjf == 0)
            {
                return bkyjf;
            }
            bkyjf = prjbgt.BKYJF_Budget / bkyjf * 100;
            bkyjf = DecimalToF2(bkyjf, true);
            return bkyjf;
        }
        internal static decimal GetBudgetAllYear_GDJZ(ProjectBudget prjbgt)
        {
            return prjbgt.GDJZ_Dgree_All_Budget;
        }
        /// <summary>
        /// Derives the all-year GDJZ amount from a rate. The base is the Budget_All of every
        /// GDJZ_Base line plus the stored all-year unforeseen fee, taken times GDJZ_Dgree_All
        /// percent and rounded to two places.
        /// </summary>
        public static decimal Old_GetBudgetAllYear_GDJZ(ProjectBudget prjbgt)
        {
            decimal gdjz_dgree_all = 0;
            foreach (Budget_GZSD one in prjbgt.GZSDs)
            {
                if (one.GDJZ_Base)
                {
                    gdjz_dgree_all += one.Budget_All;
                }
            }
            gdjz_dgree_all = gdjz_dgree_all + GetBudgetAllYear_BKYJF(prjbgt);
            gdjz_dgree_all = gdjz_dgree_all * prjbgt.GDJZ_Dgree_All / 100;
            gdjz_dgree_all = decimal.Parse(gdjz_dgree_all.ToString("F2"));
            return gdjz_dgree_all;
        }
        /// <summary>
        /// Upper limit for the all-year GDJZ amount: 5 percent of its base for JIALEI_JISHIZHUBAN
        /// projects and 8 percent for every other type, truncated. A base of 10000 gives 500 or
        /// 800.
        /// </summary>
        public static decimal GetBudgetAllYear_GDJZ_Max(ProjectBudget prjbgt)
        {
            decimal gdjz_dgree_all = 0;

            gdjz_dgree_all = GetBudgetAllYear_GDJZ_Base(prjbgt);
            decimal Dgree = 5;
            if (prjbgt.TheType == ProjectBudget.BudgetType.JIALEI_JISHIZHUBAN)
            {
                Dgree = 5;
            }
            else
            {
                Dgree = 8;
            }
            gdjz_dgree_all = gdjz_dgree_all * Dgree / 100;
            gdjz_dgree_all = DecimalToF2(gdjz_dgree_all);
            return gdjz_dgree_all;
        }
        /// <summary>
        /// The GDJZ base counts every GDJZ_Base line whatever its code, plus the all-year
        /// unforeseen fee. It is therefore broader than the unforeseen fee base.
        /// </summary>
        static decimal GetBudgetAllYear_GDJZ_Base(ProjectBudget prjbgt)
        {
            decimal gdjz_dgree_all = 0;
            foreach (Budget_GZSD one in prjbgt.GZSDs)
            {
                if (one.GDJZ_Base)
                {
                    gdjz_dgree_all += one.Budget_All;
                }
            }
            gdjz_dgree_all = gdjz_dgree_all + GetBudgetAllYear_BKYJF(prjbgt);
            return gdjz_dgree_all;
        }
        /// <summary>
        /// Stored all-year GDJZ amount as a percentage of its base, rounded to two places. A zero
        /// base returns 0.
        /// </summary>
        static decimal GetBudgetAllYear_GDJZ_BL(ProjectBudget prjbgt)
        {
            decimal gdjz_dgree_all = GetBudgetAllYear_GDJZ_Base(prjbgt);
            if (gdjz_dgree_all == 0)
            {
                return gdjz_dgree_all;
            }
            gdjz_dgree_all = prjbgt.GDJZ_Dgree_All_Budget * 100 / gdjz_dgree_all;
            gdjz_dgree_all = DecimalToF2(gdjz_dgree_all, true);
            return gdjz_dgree_all;
        }
        internal static decimal GetBudgetThisYear_GDJZ(ProjectBudget prjbgt)
        {
            return prjbgt.GDJZ_Dgree_Budget;
        }
        /// <summary>
        /// This-year version of the rate-based GDJZ amount, using Budget_ThisYear, the this-year
        /// fee and GDJZ_Dgree.
        /// </summary>
        public static decimal Old_GetBudgetThisYear_GDJZ(ProjectBudget prjbgt)
        {
            decimal gdjz_dgree = 0;
            foreach (Budget_GZSD one in prjbgt.GZSDs)
            {
                if (one.GDJZ_Base)
                {
                    gdjz_dgree += one.Budget_ThisYear;
                }
            }
            gdjz_dgree = gdjz_dgree + GetBudgetThisYear_BKYJF(prjbgt);
            gdjz_dgree = gdjz_dgree * prjbgt.GDJZ_Dgree / 100;
            gdjz_dgree = decimal.Parse(gdjz_dgree.ToString("F2"));
            return gdjz_dgree;
        }
        /// <summary>
        /// This-year GDJZ limit, with the same 5 or 8 percent choice by project type, truncated.
        /// </summary>
        public static decimal GetBudgetThisYear_GDJZ_Max(ProjectBudget prjbgt)
        {
            decimal gdjz_dgree_this = 0;

            gdjz_dgree_this = GetBudgetThisYear_GDJZ_Base(prjbgt);
            decimal Dgree = 5;
            if (prjbgt.TheType == ProjectBudget.BudgetType.JIALEI_JISHIZHUBAN)
            {
                Dgree = 5;
            }
            else
            {
                Dgree = 8;
            }
            gdjz_dgree_this = gdjz_dgree_this * Dgree / 100;
            gdjz_dgree_this = DecimalToF2(gdjz_dgree_this);
            return gdjz_dgree_this;
        }
        static decimal GetBudgetThisYear_GDJZ_Base(ProjectBudget prjbgt)
        {
            decimal gdjz_dgree = 0;
            foreach (Budget_GZSD one in prjbgt.GZSDs)
            {
                if (one.GDJZ_Base)
                {
                    gdjz_dgree += one.Budget_ThisYear;
                }
            }
            gdjz_dgree = gdjz_dgree + GetBudgetThisYear_BKYJF(prjbgt);
            return gdjz_dgree;
        }
        /// <summary>
        /// Stored this-year GDJZ amount over its this-year base as a percentage, rounded to two
        /// places. A zero base returns 0.
        /// </summary>
        static decimal GetBudgetThisYear_GDJZ_BL(ProjectBudget prjbgt)
        {
            decimal gdjz_dgree_this = GetBudgetThisYear_GDJZ_Base(prjbgt);
            if (gdjz_dgree_this == 0)
            {
                return gdjz_dgree_this;
            }
            gdjz_dgree_this = prjbgt.GDJZ_Dgree_Budget * 100 / gdjz_dgree_this;
            gdjz_dgree_this = DecimalToF2(gdjz_dgree_this, true);
            return gdjz_dgree_this;
        }
        /// <summary>
        /// Builds the indent and number label for a summary row. Nine-character codes are indented
        /// two spaces and fifteen-character codes four, then "n." is added for TwoThisDelEdit
        /// entries and "(n)" for ThreeThisDelEdit entries. For example, a nine-character
        /// TwoThisDelEdit row with num 3 gives "  3.".
        /// </summary>
        public static string GetZDYNum(Budget_FYGJHZ fygjhz, int num, List<CostDirectory> CurCostDirectorys)
        {
            string fygjhz_num = "";
            string curcode = fygjhz.Code;
            if (curcode.Length == 9)
            {
                fygjhz_num = "  ";
            }
            if (curcode.Length == 15)
            {
                fygjhz_num = "    ";
            }
            if (!string.IsNullOrEmpty(curcode))
            {
                // CurCostDirectorys must contain the row's code, because the State reads below use
                // the Find result.
                var cdt = CurCostDirectorys.Find(delegate(CostDirectory cdt) { return cdt.Code.Equals(curcode); });
                if (cdt.State == CostDtyState.TwoThisDelEdit)
                {
                    // Nine-character QTF rows in TwoThisDelEdit state show num plus one. The
                    // increment changes only the local copy, so the caller's counter is
                    // unaffected.
                    if (curcode.Length == 9 && curcode.Contains(Budget_QTF.FYCode))
                    {
                        num++;
                    }
                    fygjhz_num = fygjhz_num + num.ToString() + ".";
                }
                if (cdt.State == CostDtyState.ThreeThisDelEdit)
                {
                    fygjhz_num = fygjhz_num + "(" + num.ToString() + ")";
                }
            }
            else
            {
                // A row with an empty code is labelled only when its name contains "合计", which
                // gives a six-space indent. Otherwise the label is empty.
                if (fygjhz.Name.Contains("合计"))
                {
                    fygjhz_num = "      ";
                }
            }
            return fygjhz_num;
        }
        /// <summary>
        /// Every stage other than Approve reports "设计".
        /// </summary>
        public static string GetProjectStage(ProjectBudget pro)
        {
            if (pro.TheStage != ProjectBudget.BudgetStage.Approve)
            {
                return "设计";
            }
            return "立项";
        }
        /// <summary>
        /// Both JIALEI types map to "甲类", YILEI to "乙类", and any other type to "其他".
        /// </summary>
        public static string GetProjectType(ProjectBudget pro)
        {
            if (pro.TheType == ProjectBudget.BudgetType.YILEI)
            {
                return "乙类";
            }
            else if (pro.TheType == ProjectBudget.BudgetType.JIALEI_JISHIZHUBAN
                || pro.TheType == ProjectBudget.BudgetType.JIALEI_QITA)
            {
                return "甲类";
            }
            return "其他";
        }
        //见甲类立项
        public static bool IsJiaLeiLiXiang(ProjectBudget pro)
        {
            return ((pro.TheType == ProjectBudget.BudgetType.JIALEI_JISHIZHUBAN
                || pro.TheType == ProjectBudget.BudgetType.JIALEI_QITA)) && pro.TheStage == ProjectBudget.BudgetStage.Approve;
        }
        /// <summary>
        /// Turns a code into a sort key so that children order right after their parent. For three
        /// characters, characters 1 to 2 are taken times 1000000. For nine characters, characters 1
        /// to 8 are taken as they are. For fifteen characters, characters 1 to 14 are divided by
        /// 1000000. For example, "X01" gives 1000000, "X01002003" gives 1002003 and
        /// "X01002003004005" gives 1002003.004005. Other lengths give 0, and non-digit characters
        /// make Convert.ToDecimal throw.
        /// </summary>
        public static decimal GetSequenceFromCode(string code)
        {
            decimal keySetBack = 0;
            if (code.Length == 3)
            {
                keySetBack = Convert.ToDecimal(code.Substring(1, 2)) * 1000000;
            }
            if (code.Length == 9)
            {
                keySetBack = Convert.ToDecimal(code.Substring(1, 8));
            }
            if (code.Length == 15)
            {
                keySetBack = Convert.ToDecimal(code.Substring(1, 14)) / 1000000;
            }
            return keySetBack;
        }
        #region 内部类型
        delegate object MyFuncGetAllS();
        delegate object MyFuncGetSingle();
        #endregion
    }
}
