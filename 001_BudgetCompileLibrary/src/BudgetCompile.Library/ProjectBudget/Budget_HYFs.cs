/*
 * Holds the child list of Budget_HYF items belonging to a ProjectBudget, filled row by row from a
 * SafeDataReader. IsValid passes only if every item is valid. InsertItem gives each added item a
 * local id, timestamp and sequence. Update deletes the removed items first, then inserts new items
 * and updates the rest, each item using its own connection.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using Csla;
using Csla.Data;
using System.Security.Principal;

namespace BudgetCompile.Library
{
    [Serializable]
    public class Budget_HYFs : BusinessListBase<Budget_HYFs, Budget_HYF>
    {
        /// <summary>
        /// An empty list counts as valid.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                foreach (Budget_HYF hyf in this)
                {
                    if (!hyf.IsValid) return false;
                }
                return true;
            }
        }

        /// <summary>
        /// This is a linear search that returns the first item with a matching Id, or null if none
        /// matches.
        /// </summary>
        public Budget_HYF GetItem(int Id)
        {
            foreach (Budget_HYF hyf in this)
            {
                if (hyf.Id == Id)
                {
                    return hyf;
                }
            }
            return null;
        }

        /// <summary>
        /// Assign adds the item unless Contains reports it present, in which case it throws.
        /// </summary>
        public void Assign(Budget_HYF hyf)
        {
            if (!Contains(hyf))
            {
                Add(hyf);
            }
            else
            {
                throw new InvalidOperationException("已经存在该会议费！");
            }
        }

        public void InsertItem(Budget_HYF itemin)
        {
            if (itemin == null)
            {
                throw new InvalidOperationException("信息为空！");
            }
            // The rules are re-checked before the item is added, so its IsValid reflects its
            // current values.
            itemin.CheckRules();
            SortedBindingList<Budget_HYF> allitems = new SortedBindingList<Budget_HYF>(this);
            allitems.ApplySort("Sequence", ListSortDirection.Ascending);
            itemin.Timestamp = ClassHelper.GetTimestamp();
            // The new id is one more than the largest Id in the list, or 0 for an empty list; ids
            // 0 and 3 give 4.
            int maxid = 0;
            foreach (Budget_HYF hyf in this)
            {
                if (maxid <= hyf.Id)
                {
                    maxid = hyf.Id + 1;
                }
            }
            itemin.SetID(maxid);
            // The sorted view's last entry has the highest Sequence, so after 10 the next value is
            // 20.1.
            itemin.Sequence = allitems.Count == 0 ? 10 : allitems[allitems.Count - 1].Sequence + 10.1m;
            Add(itemin);
        }

        public bool Contains(Budget_HYF hyf)
        {
            return false; 
        }

        /// <summary>
        /// Deleted items are matched by HYMC, not by Id.
        /// </summary>
        public bool ContainsDeleted(Budget_HYF hyf)
        {
            foreach (Budget_HYF hy in this.DeletedList)
            {
                if (hy.HYMC == hyf.HYMC)
                {
                    return true;
                }
            }
            return false;
        }

        #region Factory Methods

        internal static Budget_HYFs NewBudget_HYFs()
        {
            return new Budget_HYFs();
        }

        internal static Budget_HYFs GetBudget_HYFs(SafeDataReader dr)
        {
            return new Budget_HYFs(dr);
        }

        private Budget_HYFs()
        {
            MarkAsChild();
        }

        private Budget_HYFs(SafeDataReader dr)
        {
            MarkAsChild();
            Fetch(dr);
        }

        private void Fetch(SafeDataReader dr)
        {
            // ListChanged events are turned off while the rows are added, then turned back on.
            RaiseListChangedEvents = false;
            while (dr.Read())
            {
                Add(Budget_HYF.GetBudget_HYF(dr));
            }
            RaiseListChangedEvents = true;
        }

        internal void Update(ProjectBudget pbudget)
        {
            RaiseListChangedEvents = false;

            // Deletions run first, and clearing DeletedList keeps them from running again on the
            // next Update.
            foreach (Budget_HYF deletedItem in DeletedList)
            {
                deletedItem.DeleteSelf(pbudget);
            }
            DeletedList.Clear();

            foreach (Budget_HYF hyf in this)
            {
                if (hyf.IsNew)
                {
                    hyf.Insert(pbudget);
                }
                else
                {
                    hyf.Update(pbudget);
                }
            }
            RaiseListChangedEvents = true;
        }
        #endregion
    }
}
