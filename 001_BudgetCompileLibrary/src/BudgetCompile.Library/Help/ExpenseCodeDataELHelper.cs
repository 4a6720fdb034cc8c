/*
 * Works out which expense sheets of a ProjectBudget have rows, and moves those sheets between
 * budgets. Each sheet is identified by one of the title strings below, and the title also serves
 * as the key of the Dictionary<string,bool> that callers pass around. GetData builds such a
 * dictionary from a budget. GetExportProBgtFile takes a selection dictionary, clones a budget and
 * empties the sheets that are not selected. LoadProBgtFile merges the selected sheets of a loaded
 * budget into the current one, either appending or replacing. The export and load loops both walk
 * the titles in the fixed order given by GetYGS.
 */
using System;
using System.Collections.Generic;
using Csla;

namespace BudgetCompile.Library.Help
{
    /// <summary>
    /// Holds no budget data of its own; the only state is the title strings and the cached ordered
    /// list of them.
    /// </summary>
    public class ExpenseCodeDataELHelper
    {
        #region 费用代码

        /// <summary>
        /// Each title is compared with Equals against dictionary keys in the export and load
        /// methods. Changing a title's text therefore changes which selection entry it matches, so
        /// callers must build their keys from these same fields.
        /// </summary>
        private string YG2 = "[预工-2]  按工作手段预算表";
        private string YGF1 = "[预工附-01] 人员费预算明细表";
        private string YGF2 = "[预工附-02] 办公费预算明细表";
        private string YGF3 = "[预工附-03] 印刷费预算明细表";
        private string YGF4 = "[预工附-04] 水电暖费预算明细表";
        private string YGF5 = "[预工附-05] 邮电费预算明细表";
        private string YGF6 = "[预工附-06] 交通费预算明细表";
        private string YGF7 = "[预工附-07] 差旅费预算明细表";
        private string YGF8 = "[预工附-08] 会议费预算明细表";
        private string YGF9 = "[预工附-09] 专用材料和燃料费预算明细表";
        private string YGF10 = "[预工附-10] 咨询劳务费预算明细表";
        private string YGF11 = "[预工附-11] 委托业务费预算明细表";
        private string YGF12 = "[预工附-12] 设备使用和购置费预算明细表";
        private string YGF13 = "[预工附-13] 维修费预算明细表";
        private string YGF14 = "[预工附-14] 其他费用预算明细表";
        private string YGF14F = "[预工附-14附表] 出国费预算明细表";
        private string YGF15 = "[预工附-15] 政府采购预算明细表";

        #endregion

        #region

        /// <summary>
        /// Built on the first GetYGS call and reused afterwards; holds the 17 titles in a fixed
        /// order.
        /// </summary>
        private List<string> YGS;

        /// <summary>
        /// The order matters for LoadProBgtFile. YGF14 (the QTFs sheet) is handled before YGF14F
        /// (the CGFs sheet), so QTF rows merged in the same call already exist when the summary row
        /// for CGFs is looked up.
        /// </summary>
        private List<string> GetYGS()
        {
            if (YGS == null)
            {
                YGS = new List<string>();
                YGS.Add(YG2);
                YGS.Add(YGF1);
                YGS.Add(YGF2);
                YGS.Add(YGF3);
                YGS.Add(YGF4);
                YGS.Add(YGF5);
                YGS.Add(YGF6);
                YGS.Add(YGF7);
                YGS.Add(YGF8);
                YGS.Add(YGF9);
                YGS.Add(YGF10);
                YGS.Add(YGF11);
                YGS.Add(YGF12);
                YGS.Add(YGF13);
                YGS.Add(YGF14);
                YGS.Add(YGF14F);
                YGS.Add(YGF15);
            }
            return YGS;
        }

        #endregion

        /// <summary>
        /// Returns null for a null budget. Otherwise it returns a dictionary holding only true
        /// entries, one for each sheet whose collection is non-null and has at least one row;
        /// sheets without rows are absent, not false.
        /// </summary>
        public Dictionary<string, bool> GetData(ProjectBudget pb, bool islixiang=false)
        {
            if (pb == null)
            {
                return null;
            }

            Dictionary<string,bool> department=new Dictionary<string, bool>();

            // When islixiang is true, isyilei decides whether the rows guarded by the three flag
            // checks below are reported.
            bool isyilei = pb.TheType==ProjectBudget.BudgetType.YILEI; 

  
            // The YG2 sheet is never reported for a YILEI budget, whatever islixiang is.
            if (pb.TheType != ProjectBudget.BudgetType.YILEI && pb.GZSDs != null && pb.GZSDs.Count > 0)
            {
                department.Add(YG2, true);
            }

            // The block runs unless islixiang is true and the type is not YILEI. Example:
            // islixiang=true with a YILEI budget runs it; islixiang=true with any other type skips
            // it. In that second case only YG2, YGF11, YGF12 and YGF14F can appear.
            if (!islixiang||isyilei)//下浮直接覆盖
            {
                if (pb.RYFs != null && pb.RYFs.Count > 0)
                {
                    department.Add(YGF1, true);
                }
                if (pb.BGFs != null && pb.BGFs.Count > 0)
                {
                    department.Add(YGF2, true);
                }
                if (pb.YSFs != null && pb.YSFs.Count > 0)
                {
                    department.Add(YGF3, true);
                }
                if (pb.SDFs != null && pb.SDFs.Count > 0)
                {
                    department.Add(YGF4, true);
                }
                if (pb.YDFs != null && pb.YDFs.Count > 0)
                {
                    department.Add(YGF5, true);
                }
                if (pb.JTFs != null && pb.JTFs.Count > 0)
                {
                    department.Add(YGF6, true);
                }
                if (pb.CHLFs != null && pb.CHLFs.Count > 0)
                {
                    department.Add(YGF7, true);
                }
                if (pb.HYFs != null && pb.HYFs.Count > 0)
                {
                    department.Add(YGF8, true);
                }
                if (pb.CLFs != null && pb.CLFs.Count > 0)
                {
                    department.Add(YGF9, true);
                }
                if (pb.LWFs != null && pb.LWFs.Count > 0)
                {
                    department.Add(YGF10, true);
                }
            }           

            // YGF11, YGF12 and YGF14F are checked whatever the two flags are.
            if (pb.WTYWFs != null && pb.WTYWFs.Count > 0)
            {
                department.Add(YGF11, true);
            }

            if (pb.SBGZFs != null && pb.SBGZFs.Count > 0)
            {
                department.Add(YGF12, true);
            }

            if (!islixiang || isyilei)//下浮直接覆盖
            {
                if (pb.WXFs != null && pb.WXFs.Count > 0)
                {
                    department.Add(YGF13, true);
                }
                if (pb.QTFs != null && pb.QTFs.Count > 0)
                {
                    department.Add(YGF14, true);
                }
            }

            if (pb.CGFs != null && pb.CGFs.Count > 0)
            {
                department.Add(YGF14F, true);
            }

            if (!islixiang || isyilei)//下浮直接覆盖
            {
                if (pb.ZFCGs != null && pb.ZFCGs.Count > 0)
                {
                    department.Add(YGF15, true);
                }
            }

            // Each title is added at most once per call, so Add never meets a duplicate key here.
            return department;
        }

        /// <summary>
        /// Returns null for a null budget or for a null or empty selection. Otherwise it works on
        /// the object returned by Clone and clears every collection whose title is absent from the
        /// selection or mapped to false. Selected sheets keep their rows.
        /// </summary>
        public ProjectBudget GetExportProBgtFile(ProjectBudget oldpb, Dictionary<string, bool> FYIsSelcet)
        {
            if (oldpb == null)
            {
                return null;
            }
            if (FYIsSelcet == null || FYIsSelcet.Count == 0)
            {
                return null;
            }

            ProjectBudget newpb = oldpb.Clone();

            bool isSelect = false;
            
            foreach(string s in GetYGS())
            {
                // A title missing from the dictionary is handled like false. Example: a selection
                // of {YGF1: true} keeps RYFs and clears all 16 other sheets that have rows.
                if(FYIsSelcet.ContainsKey(s))
                {
                    isSelect=false;
                    FYIsSelcet.TryGetValue(s, out isSelect);
                    if(isSelect)
                    {
                        continue;
                    }
                }
                // Only the branch whose title equals s can match. The extra non-null and non-empty
                // test means a null or already empty collection is simply left as it is.
                if (s.Equals(YG2) && newpb.GZSDs != null && newpb.GZSDs.Count > 0)
                {
                    newpb.GZSDs.Clear();
                }
                else if (s.Equals(YGF1) && newpb.RYFs != null && newpb.RYFs.Count > 0)
                {
                    newpb.RYFs.Clear();
                }
                else if (s.Equals(YGF2) && newpb.BGFs != null && newpb.BGFs.Count > 0)
                {
                    newpb.BGFs.Clear();
                }
                else if (s.Equals(YGF3) && newpb.YSFs != null && newpb.YSFs.Count > 0)
                {
                    newpb.YSFs.Clear();
                }
                else if (s.Equals(YGF4) && newpb.SDFs != null && newpb.SDFs.Count > 0)
                {
                    newpb.SDFs.Clear();
                }
                else if (s.Equals(YGF5) && newpb.YDFs != null && newpb.YDFs.Count > 0)
                {
                    newpb.YDFs.Clear();
                }
                else if (s.Equals(YGF6) && newpb.JTFs != null && newpb.JTFs.Count > 0)
                {
                    newpb.JTFs.Clear();
                }
                else if (s.Equals(YGF7) && newpb.CHLFs != null && newpb.CHLFs.Count > 0)
                {
                    newpb.CHLFs.Clear();
                }
                else if (s.Equals(YGF8) && newpb.HYFs != null && newpb.HYFs.Count > 0)
                {
                    newpb.HYFs.Clear();
                }
                else if (s.Equals(YGF9) && newpb.CLFs != null && newpb.CLFs.Count > 0)
                {
                    newpb.CLFs.Clear();
                }
                else if (s.Equals(YGF10) && newpb.LWFs != null && newpb.LWFs.Count > 0)
                {
                    newpb.LWFs.Clear();
                }
                else if (s.Equals(YGF11) && newpb.WTYWFs != null && newpb.WTYWFs.Count > 0)
                {
                    newpb.WTYWFs.Clear();
                }
                else if (s.Equals(YGF12) && newpb.SBGZFs != null && newpb.SBGZFs.Count > 0)
                {
                    newpb.SBGZFs.Clear();
                }
                else if (s.Equals(YGF13) && newpb.WXFs != null && newpb.WXFs.Count > 0)
                {
                    newpb.WXFs.Clear();
                }
                else if (s.Equals(YGF14) && newpb.QTFs != null && newpb.QTFs.Count > 0)
                {
                    newpb.QTFs.Clear();
                }
                else if (s.Equals(YGF14F) && newpb.CGFs != null && newpb.CGFs.Count > 0)
                {
                    newpb.CGFs.Clear();
                }
                else if (s.Equals(YGF15) && newpb.ZFCGs != null && newpb.ZFCGs.Count > 0)
                {
                    newpb.ZFCGs.Clear();
                }
            }



            // The returned clone may have every sheet emptied, for example when all entries are
            // false.
            return newpb;
        }


        // 费用代码转换 与次算保持一致
        private void Getcode(string outcode, out string newcode, List<CostDirectory> Nowcostdirectorys, List<CostDirectory> Outcostdirectorys, ProjectBudget pb)
        {
            // Passes its arguments unchanged to CostDirectoryHelp.GetFYCode, which sets newcode
            // from the two cost directory lists and the budget. LoadProBgtFile calls GetFYCode
            // directly rather than through this method.
            CostDirectoryHelp.GetFYCode(outcode, out  newcode, Nowcostdirectorys, Outcostdirectorys, pb);
        }


        //导入
        public bool LoadProBgtFile(ProjectBudget loadpb, ProjectBudget nowpb, Dictionary<string, bool> FYIsSelcet, bool iscover, List<CostDirectory> Nowcostdirectorys, List<CostDirectory> Outcostdirectorys)
        {
            // Returns false for a null budget or for a null or empty selection. Otherwise it
            // changes nowpb in place, sheet by sheet, for each title mapped to true.
            if (loadpb == null || nowpb == null)
            {
                return false;
            }
            if (FYIsSelcet == null || FYIsSelcet.Count == 0)
            {
                return false;
            }

            // newpb is the same object as nowpb, not a copy, so every change below lands directly
            // in the caller's budget.
            ProjectBudget newpb = nowpb;

            // Only the YG2 branch sets this, so the method returns true only when the GZSD sheet
            // was selected and merged. Merging the other sheets leaves the result false.
            bool isupdate = false;

            // A selected sheet is merged only when the target collection on nowpb is non-null. The
            // matching collection on loadpb is enumerated without a null check, so it is expected
            // to be non-null.
            foreach (string s in GetYGS())
            {
                if (FYIsSelcet.ContainsKey(s))
                {
                    bool isSelect = false;
                    FYIsSelcet.TryGetValue(s, out isSelect);
                    if (isSelect)
                    {
                        if (s.Equals(YG2) && newpb.GZSDs != null)
                        {
                            // When covering, the existing rows, the geo info and the five totals
                            // are reset to empty or zero. The additions below then leave exactly
                            // the loaded values. Without covering, the loaded values are added on
                            // top of the existing ones.
                            if (iscover)
                            {
                                if (newpb.GZSDs != null)
                                {
                                    newpb.GZSDs.Clear();
                                }
                                if (newpb.GeoInfo != null)
                                {
                                    newpb.GeoInfo.Clear();
                                }
                                newpb.GDJZ_Dgree_Budget = 0;
                                newpb.GDJZ_Dgree_All_Budget = 0;
                                newpb.BKYJF_Budget = 0;
                                newpb.BKYJF_All_Budget = 0;
                                newpb.SBGZF_ALL = 0;
                            }
                            foreach (Budget_GZSD gzsd in loadpb.GZSDs)
                            {
                                newpb.GZSDs.InsertItem(gzsd);
                            }
                            if (loadpb.GeoInfo != null && loadpb.GeoInfo.Count > 0)
                            {
                                // When both lists already have points, a zero-coordinate entry is
                                // put between the old and the loaded points. Example: existing [a,
                                // b] plus loaded [c] gives [a, b, 0°0'0",0°0'0", c]. This entry
                                // has the same "lat,long" DMS form that GeoTransf parses.
                                if (newpb.GeoInfo != null && newpb.GeoInfo.Count != 0)
                                {
                                    newpb.GeoInfo.Add("0°0'0\",0°0'0\"");
                                }
                                newpb.GeoInfo.AddRange(loadpb.GeoInfo);
                            }
                            // Example: existing BKYJF_Budget 100 plus loaded 50 gives 150 when
                            // appending, or 50 after covering reset it to 0.
                            newpb.GDJZ_Dgree_Budget += loadpb.GDJZ_Dgree_Budget;
                            newpb.GDJZ_Dgree_All_Budget += loadpb.GDJZ_Dgree_All_Budget;
                            newpb.BKYJF_Budget += loadpb.BKYJF_Budget;
                            newpb.BKYJF_All_Budget += loadpb.BKYJF_All_Budget;
                            newpb.SBGZF_ALL += loadpb.SBGZF_ALL;

                            isupdate = true;
                        }
                        else if (s.Equals(YGF1) && newpb.RYFs != null)
                        {
                            // Sheets handled by this pattern (clear if covering, then insert every
                            // loaded row) do not convert their Classify codes.
                            if (iscover)
                            {
                                newpb.RYFs.Clear();
                            }
                            foreach (Budget_RYF ryf in loadpb.RYFs)
                            {
                                newpb.RYFs.InsertItem(ryf);
                            }
                        }
                        else if (s.Equals(YGF2) && newpb.BGFs != null)
                        {
                            if (iscover)
                            {
                                newpb.BGFs.Clear();
                            }
                            foreach (Budget_BGF bgf in loadpb.BGFs)
                            {
                                newpb.BGFs.InsertItem(bgf);
                            }
                        }
                        else if (s.Equals(YGF3) && newpb.YSFs != null)
                        {
                            if (iscover)
                            {
                                newpb.YSFs.Clear();
                            }
                            foreach (Budget_YSF ysf in loadpb.YSFs)
                            {
                                string newcode = "";
                                // The loaded row's Classify is mapped to a code from the current
                                // cost directory. An empty result keeps the old code. The loaded
                                // row object itself is changed before it is inserted.
                                CostDirectoryHelp.GetFYCode(ysf.Classify, out  newcode, Nowcostdirectorys, Outcostdirectorys, nowpb);

                                if (!string.IsNullOrEmpty(newcode))
                                {
                                    ysf.Classify = newcode;
                                }
                                newpb.YSFs.InsertItem(ysf);
                            }
                        }
                        else if (s.Equals(YGF4) && newpb.SDFs != null)
                        {
                            if (iscover)
                            {
                                newpb.SDFs.Clear();
                            }
                            foreach (Budget_SDF sdf in loadpb.SDFs)
                            {
                                newpb.SDFs.InsertItem(sdf);
                            }
                        }
                        else if (s.Equals(YGF5) && newpb.YDFs != null)
                        {
                            if (iscover)
                            {
                                newpb.YDFs.Clear();
                            }
                            foreach (Budget_YDF ydf in loadpb.YDFs)
                            {
                                newpb.YDFs.InsertItem(ydf);
                            }
                        }
                        else if (s.Equals(YGF6) && newpb.JTFs != null)
                        {
                            if (iscover)
                            {
                                newpb.JTFs.Clear();
                            }
                            foreach (Budget_JTF jtf in loadpb.JTFs)
                            {
                                string newcode = "";
                                CostDirectoryHelp.GetFYCode(jtf.Classify, out  newcode, Nowcostdirectorys, Outcostdirectorys, nowpb);

                                if (!string.IsNullOrEmpty(newcode))
                                {
                                    jtf.Classify = newcode;
                                }
                                newpb.JTFs.InsertItem(jtf);
                            }
                        }
                        else if (s.Equals(YGF7) && newpb.CHLFs != null)
                        {
                            if (iscover)
                            {
                                newpb.CHLFs.Clear();
                            }
                            foreach (Budget_CHLF chlf in loadpb.CHLFs)
                            {
                                newpb.CHLFs.InsertItem(chlf);
                            }
                        }
                        else if (s.Equals(YGF8) && newpb.HYFs != null)
                        {
                            if (iscover)
                            {
                                newpb.HYFs.Clear();
                            }
                            foreach (Budget_HYF hyf in loadpb.HYFs)
                            {
                                string newcode = "";
                                CostDirectoryHelp.GetFYCode(hyf.Classify, out  newcode, Nowcostdirectorys, Outcostdirectorys, nowpb);

                                if (!string.IsNullOrEmpty(newcode))
                                {
                                    hyf.Classify = newcode;
                                }
                                newpb.HYFs.InsertItem(hyf);
                            }
                        }
                        else if (s.Equals(YGF9) && newpb.CLFs != null)
                        {
                            if (iscover)
                            {
                                newpb.CLFs.Clear();
                            }
                            foreach (Budget_CLF clf in loadpb.CLFs)
                            {
                                string newcode = "";
                                CostDirectoryHelp.GetFYCode(clf.Classify, out  newcode, Nowcostdirectorys, Outcostdirectorys, nowpb);

                                if (!string.IsNullOrEmpty(newcode))
                                {
                                    clf.Classify = newcode;
                                }
                                newpb.CLFs.InsertItem(clf);
                            }
                        }
                        else if (s.Equals(YGF10) && newpb.LWFs != null)
                        {
                            if (iscover)
                            {
                                newpb.LWFs.Clear();
                            }
                            foreach (Budget_LWF lwf in loadpb.LWFs)
                            {
                                string newcode = "";
                                CostDirectoryHelp.GetFYCode(lwf.Classify, out  newcode, Nowcostdirectorys, Outcostdirectorys, nowpb);

                                if (!string.IsNullOrEmpty(newcode))
                                {
                                    lwf.Classify = newcode;
                                }
                                newpb.LWFs.InsertItem(lwf);
                            }
                        }
                        else if (s.Equals(YGF11) && newpb.WTYWFs != null)
                        {
                            if (iscover)
                            {
                                newpb.WTYWFs.Clear();
                            }
                            foreach (Budget_WTYWF wtywf in loadpb.WTYWFs)
                            {
                                string newcode = "";
                                CostDirectoryHelp.GetFYCode(wtywf.Classify, out  newcode, Nowcostdirectorys, Outcostdirectorys, nowpb);

                                if (!string.IsNullOrEmpty(newcode))
                                {
                                    wtywf.Classify = newcode;
                                }
                                newpb.WTYWFs.InsertItem(wtywf);
                            }
                        }
                        else if (s.Equals(YGF12) && newpb.SBGZFs != null)
                        {
                            if (iscover)
                            {
                                newpb.SBGZFs.Clear();
                            }
                            foreach (Budget_SBGZF sbgzf in loadpb.SBGZFs)
                            {
                                string newcode = "";
                                CostDirectoryHelp.GetFYCode(sbgzf.Classify, out  newcode, Nowcostdirectorys, Outcostdirectorys, nowpb);

                                if (!string.IsNullOrEmpty(newcode))
                                {
                                    sbgzf.Classify = newcode;
                                }
                                newpb.SBGZFs.InsertItem(sbgzf);
                            }
                        }
                        else if (s.Equals(YGF13) && newpb.WXFs != null)
                        {
                            if (iscover)
                            {
                                newpb.WXFs.Clear();
                            }
                            foreach (Budget_WXF wxf in loadpb.WXFs)
                            {
                                newpb.WXFs.InsertItem(wxf);
                            }
                        }
                        else if (s.Equals(YGF14) && newpb.QTFs != null)
                        {
                            if (iscover)
                            {
                                newpb.QTFs.Clear();
                            }
                            foreach (Budget_QTF qtf in loadpb.QTFs)
                            {
                                // When appending, loaded rows whose Classify equals
                                // CostDirectoryHelp.CGFcode are dropped. When covering, the list
                                // was just cleared, so they are kept and converted like the rest.
                                // Classify must be non-null here because Equals is called on it.
                                if (qtf.Classify.Equals(CostDirectoryHelp.CGFcode) && !iscover)
                                {
                                    continue;
                                }
                                string newcode = "";
                                CostDirectoryHelp.GetFYCode(qtf.Classify, out  newcode, Nowcostdirectorys, Outcostdirectorys, nowpb);

                                if (!string.IsNullOrEmpty(newcode))
                                {
                                    qtf.Classify = newcode;
                                }

                                newpb.QTFs.InsertItem(qtf);
                            }
                        }
                        else if (s.Equals(YGF14F) && newpb.CGFs != null)
                        {
                            if (iscover)
                            {
                                newpb.CGFs.Clear();
                            }
                            foreach (Budget_CGF cgf in loadpb.CGFs)
                            {
                                newpb.CGFs.InsertItem(cgf);
                            }

                            // After the CGF rows are merged, a QTF summary row for them is looked
                            // up. If one exists, GetCGFQTF has already set its Price to the new
                            // CGF total. If none exists, a new row is built below.
                            Budget_QTF qtfcgf = GetCGFQTF(newpb);
                            if (qtfcgf == null)
                            {
                                qtfcgf = Budget_QTF.NewBudget_QTF();
                                qtfcgf.Name = Budget_CGF.FYName;
                                qtfcgf.ZCBYXSM = Budget_CGF.FYName;
                                qtfcgf.ZYNRJCSYJ = Budget_CGF.FYName;
                                qtfcgf.MeasurementUnits = "次";
                                qtfcgf.IsClassify = false;
                                qtfcgf.Classify = Budget_CGF.FYCode;
                                // Price is the sum of all CGF rows now in the current budget, as
                                // computed by LPBgtSumHelp.GetSumCGF.
                                qtfcgf.Price = LPBgtSumHelp.GetSumCGF(newpb.CGFs);
                                qtfcgf.GZL = 10000;
                                qtfcgf.Timestamp = MyTimestamp.getTimestamp();
                                // The new Id is one more than the largest existing Id, or 0 when
                                // QTFs is empty. Example: Ids 3, 7, 5 make id 4, then 8, and 5
                                // leaves it at 8.
                                int id = 0;
                                foreach (Budget_QTF qxm in newpb.QTFs)
                                {
                                    if (id <= qxm.Id)
                                    {
                                        id = qxm.Id + 1;
                                    }
                                }
                                qtfcgf.SetID(id);
                                SortedBindingList<Budget_QTF> lstqtf = new SortedBindingList<Budget_QTF>(newpb.QTFs);
                                // new decimal(101, 0, 0, false, 1) is 10.1. The new row gets
                                // Sequence 10 in an empty list, otherwise the last element's
                                // Sequence in the SortedBindingList view plus 10.1. Example: a
                                // last Sequence of 20 gives 30.1.
                                qtfcgf.Sequence = lstqtf.Count == 0 ? 10 : lstqtf[lstqtf.Count - 1].Sequence + new decimal(101, 0, 0, false, 1);
                                newpb.QTFs.Add(qtfcgf);
                            }
                        }
                        else if (s.Equals(YGF15) && newpb.ZFCGs != null)
                        {
                            if (iscover)
                            {
                                newpb.ZFCGs.Clear();
                            }
                            foreach (Budget_ZFCG zfcg in loadpb.ZFCGs)
                            {
                                newpb.ZFCGs.InsertItem(zfcg);
                            }
                        }
                    }
                }
            }          

            // Changes to sheets other than YG2 are already applied to nowpb even when this returns
            // false.
            return isupdate;
        }

        /// <summary>
        /// Returns the first QTF row whose Classify equals Budget_CGF.FYCode, or null if there is
        /// none. As a side effect, the row found gets its Price reset to the current CGF total.
        /// </summary>
        private Budget_QTF GetCGFQTF(ProjectBudget pb)
        {
            Budget_QTF budget_qtf = null;
            foreach (Budget_QTF qxm in pb.QTFs)
            {
                if (qxm.Classify == Budget_CGF.FYCode)
                {
                    budget_qtf = qxm;
                    budget_qtf.Price = LPBgtSumHelp.GetSumCGF(pb.CGFs);
                    break;
                }
            }
            return budget_qtf;
        }


    }
}
