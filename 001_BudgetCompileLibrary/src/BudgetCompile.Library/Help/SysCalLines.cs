/*
 * Sums the Budget_All or Budget_ThisYear values of a held collection of Budget_GZSD lines whose
 * Code starts with a prefix, optionally limited to one standard version. The collection is held by
 * reference, so later changes to it show in later totals.
 */
using System;
using System.Collections.Generic;

namespace BudgetCompile.Library.Help
{
    /// <summary>
    /// 标准(GZSD_Line)集合求总和(方案中是BudgetGZSD)
    /// </summary>
    public class SysCalLines
    {
        private ICollection<Budget_GZSD> lines;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Lines"></param>
        public SysCalLines(ICollection<Budget_GZSD> Lines)
        {
            this.lines = Lines;
        }

        /// <summary>
        /// 根据代码过滤后总和(标准res不为空，就过滤相同版本的)
        /// </summary>
        /// <param name="codePrefix"></param>
        /// <returns></returns>
        public decimal GetLineTotal(string codePrefix, string StandardVersion, bool isall)
        {
            decimal allRes = 0;
            if (lines == null)
            {
                return allRes;
            }
            foreach (Budget_GZSD line in lines)
            {
                // A null, empty or whitespace-only version means no version filter. Example: line
                // A1 (all 100, this year 40, version V) and line A12 (all 50, this year 10,
                // version W) with prefix A1 give 100 and 40 for version V, but 150 and 50 with no
                // version.
                if (StandardVersion == null || StandardVersion.Trim() == "")  //标准系统
                {
                    if (line.Code.StartsWith(codePrefix))
                    {
                        allRes = allRes + (isall ? line.Budget_All : line.Budget_ThisYear);
                    }
                }
                else if (line.Code.StartsWith(codePrefix) && line.BudgetStandardVersion == StandardVersion)
                {
                    allRes = allRes + (isall ? line.Budget_All : line.Budget_ThisYear);
                }
            }
            return allRes;
        }

        /// <summary>
        /// 根据代码过滤后总和(out参数为全年预算)
        /// </summary>
        /// <param name="codePrefix"></param>
        /// <returns></returns>
        public decimal GetTotalByCodePrefix(string codePrefix, out decimal allyeartotal, string StandardVersion = null)
        {
            // Walks the lines twice, once for each figure.
            allyeartotal = GetLineTotal(codePrefix, StandardVersion, true);
            return GetLineTotal(codePrefix, StandardVersion, false);
        }
    }
}
