/*
 * Keeps the child list of Budget_ZFCG procurement lines under a ProjectBudget, filling it from a
 * data reader and saving it through each item's Insert, Update and DeleteSelf. Both factories are
 * internal and mark the list as a child, so code in this library creates it and the parent saves
 * it by calling Update. InsertItem checks an item's rules, then gives it an Id one past the
 * largest, a new timestamp and a Sequence after the current highest before adding it. Removed
 * items wait in DeletedList, and Update deletes those before inserting new items and updating the
 * rest.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;
using Csla;
using Csla.Data;

#pragma warning disable 1591

namespace BudgetCompile.Library
{
    /// <summary>
    /// 政府采购预算序列(Budget_ZFCGs type).
    /// </summary>
    [Serializable()]
    public class Budget_ZFCGs : BusinessListBase<Budget_ZFCGs, Budget_ZFCG>
    {
        /// <summary>
        /// Gets a value indicating whether this object is currently in a valid state
        /// (has no broken validation rules).
        /// </summary>
        /// <value>
        /// 	<c>True</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        public override bool IsValid
        {
            get
            {
                // A single invalid item makes the whole list invalid; an empty list passes.
                foreach (Budget_ZFCG item in this)
                    if (!item.IsValid) return false;
                return true;
            }
        }
        /// <summary>
        /// 获取政府采购预算
        /// </summary>
        /// <param name="Id">政府采购预算\Id</param>
        /// <returns>政府采购预算</returns>
        public Budget_ZFCG GetItem(int Id)
        {
            foreach (Budget_ZFCG item in this)
                if (item.Id == Id) return item;
            return null;
        }
        public void Assign(Budget_ZFCG zfcg)
        {
            if (!this.Contains(zfcg))
                this.Add(zfcg);
            else
                throw new InvalidOperationException("已经存在该政府采购费！");
        }
        /// <summary>
        /// 向政府采购预算中插入实体
        /// </summary>
        /// <param name="itemin"></param>
        public void InsertItem(Budget_ZFCG itemin)
        {
            if (itemin == null)
                throw new InvalidOperationException("信息为空！");

            itemin.CheckRules();
            SortedBindingList<Budget_ZFCG> sortedlist = new SortedBindingList<Budget_ZFCG>(this);
            sortedlist.ApplySort("Sequence", ListSortDirection.Ascending);

            itemin.Timestamp = ClassHelper.GetTimestamp();
            // Scans current items only for the largest Id and adds one; an empty list starts at 0,
            // and Ids 2 and 7 give 8.
            int id = 0;
            foreach (var item in this)
            {
                if (id <= item.Id)
                    id = item.Id + 1;
            }
            itemin.SetID(id);
            // The sort above puts the highest Sequence last; with no items the new one gets 10.0,
            // and after a last Sequence of 10.0 it gets 20.1.
            itemin.Sequence = sortedlist.Count == 0 ? 10.0m * 1.0m :
                sortedlist[sortedlist.Count - 1].Sequence + 10.1m;
            this.Add(itemin);
        }
        public Boolean Contains(Budget_ZFCG zfcg)
        {
            return false;
        }
        public Boolean ContainsDeleted(Budget_ZFCG zfcg)
        {
            // A deleted item counts as a match when its NameCode equals the given item's NameCode;
            // no other field is compared.
            foreach (Budget_ZFCG deleted in DeletedList)
                if (deleted.NameCode == zfcg.NameCode)
                    return true;
            return false;
        }

        #region 工厂方法

        internal static Budget_ZFCGs NewBudget_ZFCGs()
        {
            return new Budget_ZFCGs();
        }

        internal static Budget_ZFCGs GetBudget_ZFCGs(SafeDataReader dr)
        {
            return new Budget_ZFCGs(dr);
        }

        private Budget_ZFCGs()
        {
            MarkAsChild();
        }

        private Budget_ZFCGs(SafeDataReader dr)
        {
            MarkAsChild();
            Fetch(dr);
        }

        #endregion
        #region 数据访问

        private void Fetch(SafeDataReader dr)
        {
            // Suppresses list-changed notifications while reader rows are turned into items, then
            // restores them.
            this.RaiseListChangedEvents = false;
            while (dr.Read())
                this.Add(Budget_ZFCG.GetBudget_ZFCG(dr));
            this.RaiseListChangedEvents = true;
        }

        internal void Update(ProjectBudget pbudget)
        {
            RaiseListChangedEvents = false;

            // Deleted items are removed from the database and DeletedList emptied before new items
            // are inserted and existing ones updated.
            foreach (Budget_ZFCG deleted in DeletedList)
                deleted.DeleteSelf(pbudget);
            DeletedList.Clear();

            foreach (Budget_ZFCG item in this)
            {
                if (item.IsNew)
                    item.Insert(pbudget);
                else
                    item.Update(pbudget);
            }
            RaiseListChangedEvents = true;
        }

        #endregion
    }
}
#pragma warning restore 1591
