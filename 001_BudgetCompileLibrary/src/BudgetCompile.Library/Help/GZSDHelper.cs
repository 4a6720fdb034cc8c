/*
 * Validates a project's budget amounts against upper limits computed by LPrjBgtHelp, and checks
 * numeric strings against digit counts. Each budget check shows an information message box and
 * returns false on a null project or on the first amount that exceeds its cap; otherwise it
 * returns true. CheckGDJZ and CheckBKYJF test one caller-supplied amount against either the
 * this-year cap or the all-year cap. Check tests the four amounts stored on the project in a fixed
 * order. IsNumber builds a regular expression from the requested digit counts.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.Sql;
using System.Data.SqlTypes;

namespace BudgetCompile.Library.Help
{
    public class GZSDHelper
    {
        /// <summary>
        /// Compares a caller-supplied amount rather than a value stored on pb, so an entry can be
        /// validated before it is assigned; isthisyear selects the this-year or all-year cap.
        /// </summary>
        public bool CheckGDJZ(ProjectBudget pb, decimal standard, bool isthisyear)
        {
            if (pb == null)
            {
                MessageBox.Show("项目为空!", "提示",  MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }            
            decimal dd=isthisyear?LPrjBgtHelp.GetBudgetThisYear_GDJZ_Max(pb):LPrjBgtHelp.GetBudgetAllYear_GDJZ_Max(pb);
            // The comparison is strictly greater, so an amount equal to the cap passes.
            if (standard > dd)
            {
                // Only the message text depends on the project type; the limit itself is whatever
                // the helper returned in dd.
                if (pb.TheType == ProjectBudget.BudgetType.JDDZ)
                {
                    MessageBox.Show("基础地质调查类项目不能超过5%,即"+(isthisyear?"":"总")+"预算不能超过" + dd + "万元!", "提示",  MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("其他调查评价类项目不能超过8%,即" + (isthisyear ? "" : "总") + "预算不能超过" + dd + "万元!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Works like CheckGDJZ but uses the BKYJF caps, and its message does not vary by project
        /// type.
        /// </summary>
        public bool CheckBKYJF(ProjectBudget pb, decimal standard, bool isthisyear)
        {
            if (pb == null)
            {
                MessageBox.Show("项目为空!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            decimal dd = isthisyear ? LPrjBgtHelp.GetBudgetThisYear_BKYJF_Max(pb) : LPrjBgtHelp.GetBudgetAllYear_BKYJF_Max(pb);
            if (standard >dd)
            {
                MessageBox.Show("不可预见费不能超过工程预算总额的10%编制,即" + (isthisyear ? "" : "总") + "预算不能超过" + dd + "万元!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Order is this-year BKYJF, all-year BKYJF, this-year GDJZ, then all-year GDJZ; the method
        /// returns at the first failure, so at most one message appears.
        /// </summary>
        public bool Check(ProjectBudget pb)
        {
            if (pb == null)
            {
                MessageBox.Show("项目为空!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            decimal dd = LPrjBgtHelp.GetBudgetThisYear_BKYJF_Max(pb);
            if (pb.BKYJF_Budget > dd)
            {
                MessageBox.Show("不可预见费不能超过工程预算总额的10%编制,即预算不能超过" + dd + "万元!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            dd = LPrjBgtHelp.GetBudgetAllYear_BKYJF_Max(pb);
            if (pb.BKYJF_All_Budget > dd)
            {
                MessageBox.Show("不可预见费不能超过工程预算总额的10%编制,即总预算不能超过" + dd + "万元!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            dd = LPrjBgtHelp.GetBudgetThisYear_GDJZ_Max(pb);
            if (pb.GDJZ_Dgree_Budget > dd)
            {
                if (pb.TheType == ProjectBudget.BudgetType.JDDZ)
                {
                    MessageBox.Show("基础地质调查类项目不能超过5%,即预算不能超过" + dd + "万元!", "提示",  MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("其他调查评价类项目不能超过8%,即预算不能超过" + dd + "万元!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                return false;
            }

            dd = LPrjBgtHelp.GetBudgetAllYear_GDJZ_Max(pb);
            if (pb.GDJZ_Dgree_All_Budget > dd)
            {
                if (pb.TheType == ProjectBudget.BudgetType.JDDZ)
                {
                    MessageBox.Show("基础地质调查类项目不能超过5%,即总预算不能超过" + dd + "万元!", "提示",  MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("其他调查评价类项目不能超过8%,即总预算不能超过" + dd + "万元!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                return false;
            }

            return true; 
        }

        /// <summary>
        /// 测试字符串是否为指定位数的数字
        /// </summary>
        /// <param name="s">字符串</param>
        /// <param name="precision">整数位数</param>
        /// <param name="scale">小数位数</param>
        /// <returns></returns>
        public bool IsNumber(string s, int precision, int scale)
        {
            // With no integer or decimal digits allowed, no string can qualify.
            if (precision == 0 && scale == 0)
            {
                return false;
            }
            // For precision 3 and scale 2 the final pattern is (^\d{1,3}\.\d{0,2}$)|(^\d{1,3}$),
            // so "12.5" and "12." match while "1234" does not.
            String reg = "(^\\d{1," + precision + "}";
            if (scale > 0)
            {
                reg += "\\.\\d{0," + scale + "}$)|" + reg;
            }
            // Closes the integer-only alternative; no sign or leading dot is accepted, so "-1" and
            // ".5" fail.
            reg += "$)";
            return Regex.IsMatch(s, reg);
        }
    }
}
