/*
 * Builds a read-only list of BaseCondition objects from every remaining row of the reader's
 * current result set.
 */
using System;
using Csla;
using Csla.Data;

namespace BudgetCompile.Library.Standard
{
  [Serializable()]
    public class BaseConditionList : ReadOnlyListBase<BaseConditionList, BaseCondition>
  {
    #region 构造函数

        internal static BaseConditionList GetBaseConditionList(SafeDataReader dr)
        {
            return new BaseConditionList(dr);
        }

        private BaseConditionList(SafeDataReader dr)
        {
            // The list is unlocked for filling only, then locked again with change notification
            // restored.
            RaiseListChangedEvents = false;
            IsReadOnly = false;
            while (dr.Read())
            {
                BaseCondition bc = new BaseCondition(dr);
                Add(bc);
            }
            IsReadOnly = true;
            RaiseListChangedEvents = true;
        }
    #endregion
  }

}
