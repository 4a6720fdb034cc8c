using System;

namespace BudgetCompile.Library
{
    /// <summary>
    /// 项目管理文件(多项目汇总时的一个项目)
    /// </summary>
    [Serializable]
    public class ProManageFile
    {
        /// <summary>
        /// 项目预算文件
        /// </summary>
        public ProBudgetFile ProBudgetFile { get; set; }
    }

    /// <summary>
    /// 项目预算文件
    /// </summary>
    [Serializable]
    public class ProBudgetFile
    {
        /// <summary>
        /// 当前项目预算
        /// </summary>
        public ProjectBudget CurBudget { get; set; }
    }
}
