/*
 * Holds the child list of Budget_YSF rows that belongs to a ProjectBudget, loading them from a
 * data reader and saving them back through each item's own Insert, Update and DeleteSelf. Both
 * factories mark the list as a child, so the parent drives saving by calling Update with itself.
 * New entries go through InsertItem, which gives them an Id one past the largest in the list, a
 * fresh timestamp and a Sequence after the current highest. Removed entries wait in DeletedList
 * until Update deletes them, before the remaining items are inserted or updated.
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
    /// 印刷费序列(Budget_YSFs type).
    /// </summary>
    [Serializable()]
    public class Budget_YSFs : BusinessListBase<Budget_YSFs, Budget_YSF>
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
                // The list counts as valid only when every item is; an empty list is valid.
                foreach (Budget_YSF item in this)
                    if (!item.IsValid) return false;
                return true;
            }
        }
        /// <summary>
        /// 获取印刷费
        /// </summary>
        /// <param name="Id">印刷费\Id</param>
        /// <returns>印刷费</returns>
        public Budget_YSF GetItem(int Id)
        {
            foreach (Budget_YSF item in this)
                if (item.Id == Id) return item;
            return null;
        }
        public void Assign(Budget_YSF ysf)
        {
            if (!this.Contains(ysf))
                this.Add(ysf);
            else
                throw new InvalidOperationException("已经存在该印刷费！");
        }
        /// <summary>
        /// 向印刷费中插入实体
        /// </summary>
        /// <param name="itemin"></param>
        public void InsertItem(Budget_YSF itemin)
        {
            if (itemin == null)
                throw new InvalidOperationException("信息为空！");

            itemin.CheckRules();
            SortedBindingList<Budget_YSF> sortedlist = new SortedBindingList<Budget_YSF>(this);
            sortedlist.ApplySort("Sequence", ListSortDirection.Ascending);

            itemin.Timestamp = ClassHelper.GetTimestamp();
            // The next Id is one past the largest Id in the list, or 0 when the list is empty;
            // with Ids 0 and 3 it yields 4. Items in DeletedList are not counted.
            int id = 0;
            foreach (var item in this)
            {
                if (id <= item.Id)
                    id = item.Id + 1;
            }
            itemin.SetID(id);
            // The first item gets Sequence 10.0; otherwise 10.1 is added to the highest Sequence,
            // so a last Sequence of 20.2 gives 30.3.
            itemin.Sequence = sortedlist.Count == 0 ? 10.0m * 1.0m :
                sortedlist[sortedlist.Count - 1].Sequence + 10.1m;
            this.Add(itemin);
        }
        public Boolean Contains(Budget_YSF ysf)
        {
            return false;
        }
        public Boolean ContainsDeleted(Budget_YSF ysf)
        {
            // Matches on Name plus MeasurementUnits together, not on Id.
            foreach (Budget_YSF deleted in DeletedList)
                if (deleted.Name == ysf.Name && deleted.MeasurementUnits == ysf.MeasurementUnits)
                    return true;
            return false;
        }

        #region 工厂方法

        public static Budget_YSFs NewBudget_YSFs()
        {
            return new Budget_YSFs();
        }

        internal static Budget_YSFs GetBudget_YSFs(SafeDataReader dr)
        {
            return new Budget_YSFs(dr);
        }

        private Budget_YSFs()
        {
            MarkAsChild();
        }

        private Budget_YSFs(SafeDataReader dr)
        {
            MarkAsChild();
            Fetch(dr);
        }

        #endregion
        #region 数据访问

        private void Fetch(SafeDataReader dr)
        {
            // List-changed events are off while rows are added and back on afterwards, so bound
            // views do not refresh once per row.
            this.RaiseListChangedEvents = false;
            while (dr.Read())
                this.Add(Budget_YSF.GetBudget_YSF(dr));
            this.RaiseListChangedEvents = true;
        }

        internal void Update(ProjectBudget pbudget)
        {
            RaiseListChangedEvents = false;

            // Deletions run first and DeletedList is then cleared; after that each remaining item
            // is inserted if new or updated otherwise, each child opening its own connection.
            foreach (Budget_YSF deleted in DeletedList)
                deleted.DeleteSelf(pbudget);
            DeletedList.Clear();

            foreach (Budget_YSF item in this)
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
