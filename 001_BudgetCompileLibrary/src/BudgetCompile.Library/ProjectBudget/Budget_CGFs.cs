/*
 * Keeps the overseas-travel cost items of one project budget as a CSLA child list that loads one
 * item per reader row and saves its items for the owning ProjectBudget. InsertItem prepares each
 * new item before adding it, giving it the next free local id and a Sequence after the current
 * largest. Update first removes deleted items from the database and then inserts or updates the
 * rest.
 */
using System;
using System.ComponentModel;
using System.Security;
using Csla;
using Csla.Data;
using Csla.Validation;
using System.Data.SqlClient;

namespace BudgetCompile.Library
{
    [Serializable()]
    public class Budget_CGFs : BusinessListBase<Budget_CGFs, Budget_CGF>
    {
        #region 有效性属性
        /// <summary>
        /// The list is valid only when every item is valid; an empty list counts as valid.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                foreach (Budget_CGF item in this)
                {
                    if (!item.IsValid)
                        return false;
                }
                return true;
            }
        }
   
   
        #endregion

        #region 基础方法
        /// <summary>
        /// Linear search by local id; returns null when no item matches.
        /// </summary>
        public Budget_CGF GetItem(int Id)
        {
            foreach (Budget_CGF item in this)
            {
                if (item.Id == Id)
                    return item;
            }
            return null;
        }
        public void Assign(Budget_CGF cgf)
        {
            if (!Contains(cgf))
                Add(cgf);
            else
                throw new InvalidOperationException("已经存在该出国费！");

        }
        public void InsertItem(Budget_CGF itemin)
        {
            if (itemin == null)
                throw new InvalidOperationException("信息为空！");

            itemin.CheckRules();
            // The sorted view is built before the add, so it holds only the existing items,
            // ordered by Sequence.
            SortedBindingList<Budget_CGF> _sortitems = new SortedBindingList<Budget_CGF>(this);
            _sortitems.ApplySort("Sequence", System.ComponentModel.ListSortDirection.Ascending);
            // The timestamp comes from ClassHelper.GetTimestamp; Insert later replaces it with the
            // value the procedure returns.
            itemin.Timestamp = ClassHelper.GetTimestamp();

            int newid = 0;

            // The new id is one above the largest existing id, or 0 for an empty list; for
            // example, ids 0, 3 and 1 give 4.
            foreach (Budget_CGF item in this)
            {
                if (newid <= item.Id)
                    newid = item.Id + 1;
            }
            itemin.SetID(newid);

            // The first item gets 10; each later one gets the largest Sequence plus 0.1, so 10.2
            // becomes 10.3.
            itemin.Sequence = _sortitems.Count == 0 ? 10 : _sortitems[_sortitems.Count - 1].Sequence + 0.1M;

            this.Add(itemin);
        }
        public bool Contains(Budget_CGF cgf)
        {
            return false;
        }
        /// <summary>
        /// Matches deleted items by their CCLC text, not by id.
        /// </summary>
        public bool ContainsDeleted(Budget_CGF cgf)
        {
            foreach (Budget_CGF item in DeletedList)
            {
                if (item.CCLC == cgf.CCLC)
                    return true;
            }
            return false;
        }
        #endregion
        #region 私有构造
        private Budget_CGFs()
        {
            // require use of factory method/  
            MarkAsChild();
        }
        private Budget_CGFs(SafeDataReader dr)
        {
            MarkAsChild();
            Fetch(dr);
        }
        private void Fetch(SafeDataReader dr)
        {
            // Events are turned off during the bulk load, so bound controls are not notified once
            // per row.
            this.RaiseListChangedEvents = false;
            while (dr.Read())
                this.Add(Budget_CGF.GetBudget_CGF(dr));
            this.RaiseListChangedEvents = true;
        }

        internal void Update(ProjectBudget pbudget)
        {
            RaiseListChangedEvents = false;

            // Deletes run before inserts and updates, and DeletedList is cleared afterwards so
            // they are not repeated on the next save.
            foreach (Budget_CGF item in DeletedList)
                item.DeleteSelf(pbudget);
            DeletedList.Clear();
            foreach (Budget_CGF item in this)
            {
                // Each item opens its own connection and skips the save when it has no changes.
                if (item.IsNew)
                    item.Insert(pbudget);
                else
                    item.Update(pbudget);
            }
            RaiseListChangedEvents = true;
        }

        #endregion

        #region 工厂方法

        internal static Budget_CGFs NewBudget_CGFs()
        {
            return new Budget_CGFs();
        }

        internal static Budget_CGFs GetBudget_CGFs(SafeDataReader dr)
        {
            return new Budget_CGFs(dr);

        }
        #endregion

    }

}
