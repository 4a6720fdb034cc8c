/*
 * Adds up the cost lines of a ProjectBudget in several ways, each as a static method that reads
 * collections and returns a decimal. Most methods sum the Budget of one detail collection and
 * return 0 for a null or empty one. GetThisyearBudget and GetZDFBaseSum call a set of those sums
 * and add the results. GetZDF derives an extra amount from GetZDFBaseSum and the ratio
 * ThisYearZDFBL, and GetSumQTF adds that amount back when asked to, so these three depend on one
 * another. GetSumAllYearBudget is different: it rewrites AllYearBudget and IsClassify on the
 * budget's summary rows before it sums the level-one rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csla;

namespace BudgetCompile.Library.Help
{
    /// <summary>
    /// 概算工程费用汇总(项目编制文件整体汇总)
    /// </summary>
    public class LPBgtSumHelp
    {
        /// <summary>
        /// 全年总估算【工程或费用】[清空了合计]
        /// </summary>
        /// <param name="probdg"></param>
        /// <param name="listcdt"></param>
        /// <returns></returns>
        public static decimal GetSumAllYearBudget(ProjectBudget probdg, List<CostDirectory> listcdt)
        {
            // Only rows with a 3-character Code add into this total, and each is read after its
            // own AllYearBudget may have been replaced by the roll-up below.
            decimal sumonlygczf = 0;//工程总额(三级相加，之和)

            // This is the budget's own collection, so rows changed in the loop stay changed in
            // probdg after the method returns.
            Budget_FYGJHZs listfygjhzitems = probdg.FYGJHZs;

            #region 排序: 从3级到1级，序号大的在前
            // The sorted list is a view over the same row objects, so a value written through it
            // is what the inner loops later read from listfygjhzitems. Descending Sequence
            // therefore decides which rows are rewritten before others read them: a row summed
            // later sees any value an earlier pass already stored in its children.
            SortedBindingList<Budget_FYGJHZ> allitemsort = new SortedBindingList<Budget_FYGJHZ>(listfygjhzitems);
            allitemsort.ApplySort("Sequence", System.ComponentModel.ListSortDirection.Descending);
            #endregion

            #region --将所有有下一级的数据清除为0(主要是主材，最外层循环改用上面的排序过的集合类)
            decimal sumcur = 0;//下级之和
            string curlinecode;
            CostDirectory selcdt;
            
            foreach (Budget_FYGJHZ item in allitemsort)
            {
                // Reset for each row so a parent gets only the sum of its own children.
                sumcur = 0;//下级之和
                curlinecode = item.Code;
                // Every row Code must have an entry in listcdt. List.Find returns null when
                // nothing matches, and the State check below then throws NullReferenceException.
                selcdt = listcdt.Find(cdt => cdt.Code.Equals(curlinecode));

                // Rows whose directory entry is OneNextAddOR, or whose code equals
                // CostDirectoryHelp.SDNcode, take the sum of their 9-character descendants.
                // Example: a row "A01" with rows "A01001001" of 50 and "A01001002" of 70 gets
                // AllYearBudget 120, and whatever value it had before is discarded.
                if (selcdt.State == CostDtyState.OneNextAddOR || selcdt.Code.Equals(CostDirectoryHelp.SDNcode))//子代相关
                {
                    //提前循环子代计算子代总额
                    foreach (Budget_FYGJHZ detailvar in listfygjhzitems)
                    {
                        // The prefix test plus a fixed length of 9 picks descendants at that one
                        // depth only, and other lengths under the same prefix are ignored. The row
                        // itself is matched only if its own code is 9 characters long.
                        if ((detailvar.Code.StartsWith(curlinecode)) && (detailvar.Code.Length == 9))
                        {
                            sumcur += detailvar.AllYearBudget;
                        }
                    }

                    // The earlier AllYearBudget of the row is overwritten, not added to, and the
                    // row keeps the new value after the method returns.
                    item.AllYearBudget = sumcur;
                    //子代加总后，系统将该代码过滤，防止该第四级
                    item.IsClassify = true;
                }
                // This is checked apart from the branch above and sumcur is not reset between
                // them, so a row that matches both would get the 9-character and 15-character sums
                // together.
                if (selcdt.State == CostDtyState.TwoNextAddOR)//孙代相关
                {
                    //提前循环孙代计算孙代总额
                    foreach (Budget_FYGJHZ detailvar in listfygjhzitems)
                    {
                        // Same prefix test as above, but for 15-character codes, which sit deeper
                        // than the 9-character children.
                        if ((detailvar.Code.StartsWith(curlinecode)) && (detailvar.Code.Length == 15))
                        {
                            sumcur += detailvar.AllYearBudget;
                        }
                    }
                    item.AllYearBudget = sumcur;
                    //孙代加总后，系统将该代码过滤，防止该第五级
                    item.IsClassify = true;
                }
                #region 工程费总额(1级)
                // Level-one rows are recognised purely by a 3-character Code.
                if (item.Code.Length == 3)
                {
                    sumonlygczf += item.AllYearBudget;
                }
                #endregion
            }
            #endregion

            // Rows with longer codes reach the result only through values rolled up into the
            // 3-character rows.
            return sumonlygczf;
        }

        /// <summary>
        /// 返回总的设备购置费(前期工作费明细集合)
        /// 参数isover30：设备购置费的单项设备购置费是否超30万元
        /// </summary>
        /// <param name="items"></param>
        /// <param name="isover30"></param>
        /// <returns></returns>
        public static decimal GetSumOnlySBGZF(Budget_SBGZFs items, out bool isover30)
        {
            // As an out parameter, isover30 must be assigned before any return, so a null or empty
            // collection yields 0 and false.
            isover30 = false;
            if ((items == null) || (items.Count == 0))
            {
                return 0;
            }
            decimal sum = 0;
            foreach (Budget_SBGZF var in items)
            {
                // Only items whose Classify is exactly "F60100100" count, both for the sum and for
                // the price check.
                if (var.Classify.Equals("F60100100"))
                {
                    // Price is compared with 300000 (30 × 10000). For example, 300001 sets the
                    // flag and 300000 does not. Any single counted item above that value sets the
                    // flag, and the flag does not change the sum.
                    if (var.Price > 30 * 10000)
                    {
                        isover30 = true;
                    }
                    sum += var.Budget;
                }
            }
            return sum;
        }
        /// <summary>
        /// 返回总的设备购置费(费用汇总表单行结构)
        /// 参数isonlysbgz：设备购置费是否包括设备购置费内的明细
        /// </summary>
        /// <param name="items"></param>
        /// <param name="isonlysbgz"></param>
        /// <returns></returns>
        public static decimal GetSumOnlySBGZFFromFYHZ(Budget_FYGJHZs items, bool isonlysbgz = false)
        {
            if ((items == null) || (items.Count == 0))
            {
                return 0;
            }
            decimal sum = 0;
            foreach (Budget_FYGJHZ var in items)
            {
                // With isonlysbgz true, the method takes the AllYearBudget of the first row whose
                // Code is exactly "F60100100", assigning rather than adding, and stops. Without
                // such a row it returns 0.
                if (isonlysbgz)
                {
                    if (var.Code.Equals("F60100100"))
                    {
                        sum = var.AllYearBudget;
                        break;
                    }
                }
                else
                {
                    // Otherwise each row whose Code starts with Budget_SBGZF.FYCode and is longer
                    // than 3 characters adds its AllYearBudget, so a matching code of 3 characters
                    // or fewer is skipped.
                    if (var.Code.StartsWith(Budget_SBGZF.FYCode) && (var.Code.Length > 3))
                    {
                        sum += var.AllYearBudget;
                    }
                }
            }
            return sum;
        }

        /// <summary>
        /// 返回子项目总价预算金额
        /// </summary>
        /// <param name="curbudget"></param>
        /// <returns></returns>
        private static decimal GetZDFBaseSum(ProjectBudget curbudget)
        {
            if (curbudget == null)
            {
                return 0;
            }
            // Thirteen detail collections are summed here. WTYWFs is not among them, although
            // GetThisyearBudget includes it.
            decimal sumRYF = GetSumRYF(curbudget.RYFs);
            decimal sumBGF = GetSumBGF(curbudget.BGFs);
            decimal sumYSF = GetSumYSF(curbudget.YSFs);
            decimal sumSDF = GetSumSDF(curbudget.SDFs);
            decimal sumYDF = GetSumYDF(curbudget.YDFs);
            decimal sumJTF = GetSumJTF(curbudget.JTFs);
            decimal sumCHLF = GetSumCHLF(curbudget.CHLFs);
            decimal sumHYF = GetSumHYF(curbudget.HYFs);
            decimal sumPXF = GetSumPXF(curbudget.PXFs);
            decimal sumCLF = GetSumCLF(curbudget.CLFs);
            decimal sumLWF = GetSumLWF(curbudget.LWFs);
            decimal sumSBGZF = GetSumSBGZF(curbudget.SBGZFs);
            decimal sumWXF = GetSumWXF(curbudget.WXFs);
            // Passing false leaves out the other-cost rows whose Classify starts with
            // CostDirectoryHelp.ZDFcode and skips adding GetZDF, so GetZDF does not reach itself
            // through GetSumQTF.
            decimal sumOtherQTF = GetSumQTF(curbudget, false);
            //总和
            return sumRYF + sumBGF + sumYSF + sumSDF + sumYDF + sumJTF + sumCHLF + sumHYF + sumPXF + sumCLF + sumLWF + sumSBGZF + sumWXF + sumOtherQTF;
        }

        /// <summary>
        /// 返回今年预算的子项目总价金额
        /// </summary>
        /// <param name="curbudget"></param>
        /// <returns></returns>
        public static decimal GetZDF(ProjectBudget curbudget)
        {
            decimal _zdf = 0;
            // A ratio of 0 returns 0 at once, without summing any collection.
            if ((curbudget == null) || curbudget.ThisYearZDFBL == 0)
            {
                return _zdf;
            }
            // The amount is sized to be ThisYearZDFBL percent of the base plus itself. Example: a
            // base of 9000 and a ratio of 10 give 9000 × 10 / 90 = 1000, which is 10% of 10000. A
            // ratio of 100 makes the divisor 0, and the division throws DivideByZeroException.
            _zdf = GetZDFBaseSum(curbudget) * curbudget.ThisYearZDFBL / (100 - curbudget.ThisYearZDFBL);
            // Formatting with "F2" and parsing back rounds to 2 decimal places, so 1234.5678
            // becomes 1234.57. Both steps use the current culture, so the round trip matches.
            return decimal.Parse(_zdf.ToString("F2"));
        }

        /// <summary>
        /// 返回其它费用明细中的安全使用费之和()
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static decimal GetSumAQSYF(Budget_QTFs items)
        {
            if ((items == null) || (items.Count == 0))
            {
                return 0;
            }
            decimal sum = 0;
            foreach (Budget_QTF var in items)
            {
                // Rows are picked by a substring match on Name, so any name that contains the
                // phrase anywhere counts.
                if (var.Name.Contains("安全使用费"))
                {
                    sum += var.Budget;
                }
            }
            return sum;
        }

        /// <summary>
        /// 返回其它费用明细中的安全生产费之和()
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static decimal GetSumAQSCF(Budget_QTFs items)
        {
            if ((items == null) || (items.Count == 0))
            {
                return 0;
            }
            decimal sum = 0;
            foreach (Budget_QTF var in items)
            {
                // Same match as GetSumAQSYF with a different phrase, so a name containing both
                // phrases is counted by both methods.
                if (var.Name.Contains("安全生产费"))
                {
                    sum += var.Budget;
                }
            }
            return sum;
        }

        /// <summary>
        /// 返回人员安置费之和
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static decimal GetSumRYF(Budget_RYFs items)
        {
            // This and the per-collection sums below share one pattern: null or empty gives 0, and
            // otherwise every item's Budget is added with no filter.
            if ((items == null) || (items.Count == 0))
            {
                return 0;
            }
            decimal sum = 0;
            foreach (Budget_RYF var in items)
            {
                sum += var.Budget;
            }
            return sum;
        }

        /// <summary>
        /// 返回办公费之和
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static decimal GetSumBGF(Budget_BGFs items)
        {
            if ((items == null) || (items.Count == 0))
            {
                return 0;
            }
            decimal sum = 0;
            foreach (Budget_BGF var in items)
            {
                sum += var.Budget;
            }
            return sum;
        }

        /// <summary>
        /// 返回业务招待费之和
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static decimal GetSumYSF(Budget_YSFs items)
        {
            if ((items == null) || (items.Count == 0))
            {
                return 0;
            }
            decimal sum = 0;
            foreach (Budget_YSF var in items)
            {
                sum += var.Budget;
            }
            return sum;
        }

        /// <summary>
        /// 返回施工队伍转移费之和
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static decimal GetSumSDF(Budget_SDFs items)
        {
            if ((items == null) || (items.Count == 0))
            {
                return 0;
            }
            decimal sum = 0;
            foreach (Budget_SDF var in items)
            {
                sum += var.Budget;
            }
            return sum;
        }

        /// <summary>
        /// 返回远地施工增加费之和
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static decimal GetSumYDF(Budget_YDFs items)
        {
            if ((items == null) || (items.Count == 0))
            {
                return 0;
            }
            decimal sum = 0;
            foreach (Budget_YDF var in items)
            {
                sum += var.Budget;
            }
            return sum;
        }

        /// <summary>
        /// 返回交通费之和
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static decimal GetSumJTF(Budget_JTFs items)
        {
            if ((items == null) || (items.Count == 0))
            {
                return 0;
            }
            decimal sum = 0;
            foreach (Budget_JTF var in items)
            {
                sum += var.Budget;
            }
            return sum;
        }

        /// <summary>
        /// 返回差旅费之和
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static decimal GetSumCHLF(Budget_CHLFs items)
        {
            if ((items == null) || (items.Count == 0))
            {
                return 0;
            }
            decimal sum = 0;
            foreach (Budget_CHLF var in items)
            {
                sum += var.Budget;
            }
            return sum;
        }

        /// <summary>
        /// 返回会议费之和
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static decimal GetSumHYF(Budget_HYFs items)
        {
            if ((items == null) || (items.Count == 0))
            {
                return 0;
            }
            decimal sum = 0;
            foreach (Budget_HYF var in items)
            {
                sum += var.Budget;
            }
            return sum;
        }

        /// <summary>
        /// 返回培训费之和
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static decimal GetSumPXF(Budget_PXFs items)
        {
            if ((items == null) || (items.Count == 0))
            {
                return 0;
            }
            decimal sum = 0;
            foreach (Budget_PXF var in items)
            {
                sum += var.Budget;
            }
            return sum;
        }

        /// <summary>
        /// 返回采风费之和
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static decimal GetSumCLF(Budget_CLFs items)
        {
            if ((items == null) || (items.Count == 0))
            {
                return 0;
            }
            decimal sum = 0;
            foreach (Budget_CLF var in items)
            {
                sum += var.Budget;
            }
            return sum;
        }

        /// <summary>
        /// 返回劳保费之和
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static decimal GetSumLWF(Budget_LWFs items)
        {
            if ((items == null) || (items.Count == 0))
            {
                return 0;
            }
            decimal sum = 0;
            foreach (Budget_LWF var in items)
            {
                sum += var.Budget;
            }
            return sum;
        }

        /// <summary>
        /// 返回委托业务费之和
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static decimal GetSumWTYWF(Budget_WTYWFs items)
        {
            // Included by GetThisyearBudget but not by GetZDFBaseSum.
            if ((items == null) || (items.Count == 0))
            {
                return 0;
            }
            decimal sum = 0;
            foreach (Budget_WTYWF var in items)
            {
                sum += var.Budget;
            }
            return sum;
        }

        /// <summary>
        /// 返回设备购置费之和
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static decimal GetSumSBGZF(Budget_SBGZFs items)
        {
            if ((items == null) || (items.Count == 0))
            {
                return 0;
            }
            decimal sum = 0;
            // Unlike GetSumOnlySBGZF, every item counts here whatever its Classify.
            foreach (Budget_SBGZF var in items)
            {
                sum += var.Budget;
            }
            return sum;
        }

        /// <summary>
        /// 返回物料消耗费之和
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static decimal GetSumWXF(Budget_WXFs items)
        {
            if ((items == null) || (items.Count == 0))
            {
                return 0;
            }
            decimal sum = 0;
            foreach (Budget_WXF var in items)
            {
                sum += var.Budget;
            }
            return sum;
        }

        /// <summary>
        /// 返回其它费之和
        /// </summary>
        /// <param name="probgt"></param>
        /// <param name="iscontainzdf"></param>
        /// <returns></returns>
        public static decimal GetSumQTF(ProjectBudget probgt, bool iscontainzdf = true)
        {
            // Only a null budget or null QTFs returns early. An empty collection falls through the
            // loop and still adds GetZDF when the ratio is positive.
            if ((probgt == null) || (probgt.QTFs == null))
            {
                return 0;
            }
            Budget_QTFs items = probgt.QTFs;
            decimal sum = 0;
            foreach (Budget_QTF var in items)
            {
                if (iscontainzdf)
                {
                    sum += var.Budget;
                }
                else
                {
                    // In this mode, rows classified under CostDirectoryHelp.ZDFcode are left out,
                    // and GetZDFBaseSum relies on this mode.
                    if (!(var.Classify.StartsWith(CostDirectoryHelp.ZDFcode)))
                    {
                        sum += var.Budget;
                    }
                }
            }
            // In the including mode, the computed GetZDF amount is added on top of any stored ZDF
            // rows. With a ThisYearZDFBL of 0 or less, nothing is added.
            if (iscontainzdf && (probgt.ThisYearZDFBL > 0))//总价预算在其它费内，之前独立显示计算
            {
                sum += GetZDF(probgt);
            }
            return sum;
        }

        /// <summary>
        /// 返回施工仪器仪表购置费之和(概算无须施工购置费项)
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static decimal GetSumCGF(Budget_CGFs items)
        {
            if ((items == null) || (items.Count == 0))
            {
                return 0;
            }
            decimal sum = 0;
            foreach (Budget_CGF var in items)
            {
                sum += var.Budget;
            }
            return sum;
        }

        /// <summary>
        /// 返回施工仪器仪表租用费的总预算金额(概算无须施工租用费项)
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static decimal GetSumZFCG(Budget_ZFCGs items)
        {
            if ((items == null) || (items.Count == 0))
            {
                return 0;
            }
            decimal sum = 0;
            foreach (Budget_ZFCG var in items)
            {
                sum += var.Budget;
            }
            return sum;
        }

        /// <summary>
        /// 返回今年预算金额
        /// </summary>
        /// <param name="curbudget"></param>
        /// <returns></returns>
        public static decimal GetThisyearBudget(ProjectBudget curbudget)
        {
            if (curbudget == null)
            {
                return 0;
            }
            // Sums fifteen amounts: the thirteen collections used by GetZDFBaseSum, plus WTYWF and
            // the other costs with the computed ZDF amount included.
            decimal sumRYF = GetSumRYF(curbudget.RYFs);
            decimal sumBGF = GetSumBGF(curbudget.BGFs);
            decimal sumYSF = GetSumYSF(curbudget.YSFs);
            decimal sumSDF = GetSumSDF(curbudget.SDFs);
            decimal sumYDF = GetSumYDF(curbudget.YDFs);
            decimal sumJTF = GetSumJTF(curbudget.JTFs);
            decimal sumCHLF = GetSumCHLF(curbudget.CHLFs);
            decimal sumHYF = GetSumHYF(curbudget.HYFs);
            decimal sumPXF = GetSumPXF(curbudget.PXFs);
            decimal sumCLF = GetSumCLF(curbudget.CLFs);
            decimal sumLWF = GetSumLWF(curbudget.LWFs);
            decimal sumWTYWF = GetSumWTYWF(curbudget.WTYWFs);
            decimal sumSBGZF = GetSumSBGZF(curbudget.SBGZFs);
            decimal sumWXF = GetSumWXF(curbudget.WXFs);
            decimal sumQTF = GetSumQTF(curbudget, true);
            //总和
            return sumRYF + sumBGF + sumYSF + sumSDF + sumYDF + sumJTF + sumCHLF + sumHYF + sumPXF + sumCLF + sumLWF + sumWTYWF + sumSBGZF + sumWXF + sumQTF;
        }

        /// <summary>
        /// 返回总的预算金额
        /// </summary>
        /// <param name="curbudget"></param>
        /// <returns></returns>
        public static decimal GetAllyearBudget(ProjectBudget curbudget)
        {
            if (curbudget == null)
            {
                return 0;
            }
            // Adds the fifteen stored _ALL totals directly instead of walking the detail
            // collections, so the result follows those properties whether or not they agree with
            // the detail rows.
            return curbudget.RYF_ALL + curbudget.BGF_ALL + curbudget.YSF_ALL + curbudget.SDF_ALL + curbudget.YDF_ALL + curbudget.JTF_ALL + curbudget.CHLF_ALL + curbudget.HYF_ALL + curbudget.PXF_ALL + curbudget.CLF_ALL + curbudget.LWF_ALL + curbudget.WTYWF_ALL + curbudget.SBGZF_ALL + curbudget.WXF_ALL + curbudget.QTF_ALL;
        }

        /// <summary>
        /// 统计明细的总工时
        /// </summary>
        /// <param name="ryfs"></param>
        /// <returns></returns>
        public static decimal GetPersonMonthNum(Budget_RYFs ryfs)
        {
            decimal allnum = 0;
            // Sums WorkTime rather than Budget over the person rows, and null or empty gives 0.
            if ((ryfs == null)||(ryfs.Count==0))
            {
                return allnum;
            }
            foreach (Budget_RYF var in ryfs)
            {
                allnum += var.WorkTime;
            }
            return allnum;
        }
    }
}
