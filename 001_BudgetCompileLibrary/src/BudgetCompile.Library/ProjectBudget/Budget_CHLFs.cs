/*
 * A CSLA child list of the trip-cost items above, filled from a data reader and saved through the
 * owning ProjectBudget. InsertItem gives each added item the next free Id, a fresh timestamp and a
 * Sequence placed after the current highest. Update first deletes the removed items, then inserts
 * the new ones and updates the rest.
 */
using System;
using Csla;
using Csla.Data;
using System.ComponentModel;

namespace BudgetCompile.Library
{
    /// <summary>
    /// 差旅费 集合
    /// </summary>
    [Serializable()]
    public class Budget_CHLFs : BusinessListBase<Budget_CHLFs, Budget_CHLF>
    {
        #region 属性

        /// <summary>
        /// Valid only when every item is valid. An empty list counts as valid.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                foreach (Budget_CHLF chlf in this)
                {
                    if (!chlf.IsValid)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        #endregion

        #region 指定键值的条目

        /// <summary>
        /// Linear search that returns the first item with this Id, or null when there is none.
        /// </summary>
        public Budget_CHLF GetItem(int Id)
        {
            foreach (Budget_CHLF chlf in this)
            {
                if (chlf.Id == Id)
                {
                    return chlf;
                }
            }
            return null;
        }

        #endregion

        #region 增删修改

        /// <summary>
        /// 加入差旅费
        /// </summary>
        /// <param name="chlf"></param>
        public void Assign(Budget_CHLF chlf)
        {
            // Adds the item unless Contains reports it already present, in which case it throws.
            if (!Contains(chlf))
                Add(chlf);
            else
                throw new InvalidOperationException("已经存在该差旅费！");
        }

        /// <summary>
        /// 添加新条目
        /// </summary>
        /// <param name="itemin"></param>
        public void InsertItem(Budget_CHLF itemin)
        {
            if (itemin == null)
            {
                throw new InvalidOperationException("信息为空！");
            }
            // Re-runs all rules on the incoming item before it joins the list.
            itemin.CheckRules();
            // The sorted view orders items by Sequence, so its last entry holds the highest
            // Sequence.
            SortedBindingList<Budget_CHLF> SortedList = new SortedBindingList<Budget_CHLF>(this);
            SortedList.ApplySort("Sequence", ListSortDirection.Ascending);

            itemin.Timestamp = ClassHelper.GetTimestamp();
            // Ends as one more than the largest existing Id, or 0 for an empty list. Example: ids
            // 0, 3 and 1 give 4.
            int nMaxID = 0;
            foreach (Budget_CHLF chlf in this)
            {
                if (nMaxID <= chlf.Id)
                    nMaxID = chlf.Id + 1;
            }
            itemin.SetID(nMaxID);
            // An empty list gives 10. After that each new item gets the highest Sequence plus
            // 10.1, so 10, 20.1, 30.2 and so on.
            itemin.Sequence = SortedList.Count == 0 ? 10M : SortedList[SortedList.Count - 1].Sequence + 10.1M;
            Add(itemin);
        }

        #endregion

        #region 其他函数

        /// <summary>
        /// 判断此项目是否在集合中存在
        /// </summary>
        /// <param name="chlf"></param>
        /// <returns></returns>
        public bool Contains(Budget_CHLF chlf)
        {
            return false;
        }
        /// <summary>
        /// 判断此差旅费是否在待删除的集合中被删除
        /// </summary>
        /// <param name="chlf"></param>
        /// <returns></returns>
        public bool ContainsDeleted(Budget_CHLF chlf)
        {
            // Matches on CCLC text, not on Id or reference.
            foreach (Budget_CHLF item in DeletedList)
            {
                if (item.CCLC == chlf.CCLC)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion


        #region Factory Methods

        internal static Budget_CHLFs NewBudget_CHLFs()
        {
            return new Budget_CHLFs();
        }

        internal static Budget_CHLFs GetBudget_CHLFs(SafeDataReader dr)
        {
            return new Budget_CHLFs(dr);
        }

        #endregion

        #region 内部构造

        private Budget_CHLFs()
        {
            /* Require use of factory method */
            MarkAsChild();
        }

        private Budget_CHLFs(SafeDataReader dr)
        {
            /* Require use of factory method */
            MarkAsChild();
            Fetch(dr);
        }

        #endregion

        #region 数据操作函数

        private void Fetch(SafeDataReader dr)
        {
            // Turns off change notifications while rows are added in bulk. Each row becomes an
            // item through the reader-based factory.
            RaiseListChangedEvents = false;
            while (dr.Read())
            {
                this.Add(Budget_CHLF.GetBudget_CHLF(dr));
            }
            RaiseListChangedEvents = true;
        }
        internal void Update(ProjectBudget pbudget)
        {
            RaiseListChangedEvents = false;
            // Deletions run first, then the deleted list is emptied so they are not sent again.
            foreach (Budget_CHLF chlf in DeletedList)
            {
                chlf.DeleteSelf(pbudget);
            }
            DeletedList.Clear();
            {
                {
                    // Each item chooses insert or update by its IsNew flag, and both calls skip
                    // items that are not dirty.
                    foreach (Budget_CHLF chlf in this)
                    {
                        if (chlf.IsNew)
                            chlf.Insert(pbudget);
                        else
                            chlf.Update(pbudget);
                    }
                }
                // Notifications come back on only if no save threw an exception.
                RaiseListChangedEvents = true;
            }
        }
        #endregion
    }
}
