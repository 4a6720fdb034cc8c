/*
 * Collects every remaining row of the reader's current result set as a BudgetLevelConditionInfo,
 * in row order; ProjectType calls it for the third result set of its fetch.
 */
using System;
using Csla;
using Csla.Data;


namespace BudgetCompile.Library.Standard.Land
{
  [Serializable()]
    public class BudgetLevelConditionList : ReadOnlyListBase<BudgetLevelConditionList, BudgetLevelConditionInfo>
  {
    #region Factory Methods 
        internal static BudgetLevelConditionList GetBudgetLevelConditionList(SafeDataReader dr)
        {
            return new BudgetLevelConditionList(dr);
        }
        private BudgetLevelConditionList(SafeDataReader dr)
        {
            // Notification is off and the list is writable only while rows are added.
            RaiseListChangedEvents = false;
            IsReadOnly = false;
            while (dr.Read())
            {
                BudgetLevelConditionInfo bci = new BudgetLevelConditionInfo(dr);
                this.Add(bci);
            }
            IsReadOnly = true;
            RaiseListChangedEvents = true;
        }
    #endregion

  }
}
