/*
 * Matches a name against search text, either as a plain substring or as a substring of the name's
 * first-letter spelling from HZToFirstSpell.
 */
using System;
using BudgetCenter.HelpTools;

namespace BudgetCompile.Library.Help
{
    /// <summary>
    /// 自定义数据(人员、材料)辅助类
    /// </summary>
    public class CustomDataHelper
    {
        /// <summary>
        /// 名称是否符合查询条件：条件为空，名称包含条件，或名称的拼音首字母包含条件
        /// </summary>
        public static bool IsSearchResult(string name, string filter)
        {
            if (string.IsNullOrEmpty(filter))
                return true;
            if (string.IsNullOrEmpty(name))
                return false;
            return name.Contains(filter)
                || new HZToFirstSpell().getSpells(name).Contains(filter.ToUpper());
        }
    }
}
