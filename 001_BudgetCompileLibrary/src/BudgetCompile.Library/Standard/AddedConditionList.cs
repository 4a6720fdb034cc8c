/*
 * Turns every remaining row of the reader's current result set into an AddedCondition, in row
 * order, and returns them as a read-only list.
 */
using System;
using Csla;
using Csla.Data;


namespace BudgetCompile.Library.Standard
{
  [Serializable()]
  public class AddedConditionList : ReadOnlyListBase<AddedConditionList, AddedCondition>
  {
    #region 构造函数

    internal static AddedConditionList GetAddedConditionList(SafeDataReader dr)
    {
      return new AddedConditionList(dr);
    }

    private AddedConditionList(SafeDataReader dr)
    {
      // Change events are off and the list is unlocked only while filling.
      RaiseListChangedEvents = false;
      IsReadOnly = false;
      while (dr.Read())
      {
        this.Add(new AddedCondition(dr));
      }
      IsReadOnly = true;
      RaiseListChangedEvents = true;
    }
    #endregion

  }
}
