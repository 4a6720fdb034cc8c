/*
 * Builds Chinese validation messages that embed a decimal amount formatted with "F2", so 12.5
 * appears as 12.50; nothing here checks the value.
 */
namespace BudgetCompile.Library
{
    public static class CGSBgtError
    {
        public static string FYHJBudgetError(decimal allbudget)
        {
            return "错误提示：预算合计当前为" + allbudget.ToString("F2") + "。此值必须大于0！";
        }

        public static string HYF_BudgetStandardError(decimal BudgetStand)
        {
            return "此项会议费预算标准为" + BudgetStand.ToString("F2") + "元/人日,据88号文及中地调函[2013]449号文不得超出会议费综合定额标准450元/人日！";
        }

    }
}//namespace
