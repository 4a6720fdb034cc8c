/*
 * Builds a read-only list of StandardInfo from every remaining row of the reader's current result
 * set; ProjectType calls it for the second result set.
 */
using System;
using Csla;
using Csla.Data;


namespace BudgetCompile.Library.Standard.Land
{
  [Serializable()]
    public class StandardList : ReadOnlyListBase<StandardList, StandardInfo>
  {
    #region Factory Methods 
        internal static StandardList GetStandardList(SafeDataReader dr)
        {
            return new StandardList(dr);
        }
        private StandardList(SafeDataReader dr)
        {
            // The list is unlocked and silent only while filling.
            RaiseListChangedEvents = false;
            IsReadOnly = false;
            while (dr.Read())
            {
                StandardInfo si = new StandardInfo(dr);
                this.Add(si);
            }
            IsReadOnly = true;
            RaiseListChangedEvents = true;
        }
    #endregion

  }
}
