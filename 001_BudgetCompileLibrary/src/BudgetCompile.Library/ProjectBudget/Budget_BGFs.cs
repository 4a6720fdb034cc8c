/*
 * Holds the office-expense items that belong to one project budget as a CSLA child list. It is
 * filled from a data reader, one Budget_BGF per row. Callers can add items as given with Assign,
 * or renumbered and placed at the end of the sequence with InsertItem, and can look items up by Id
 * or by name and unit among deleted ones. Update, called by the owner with the ProjectBudget,
 * first deletes removed items and then inserts or updates the rest.
 */
using System;
using Csla;
using Csla.Data;
using System.Data.SqlClient;

namespace BudgetCompile.Library
{
    /// <summary>
    /// 办公费
    /// </summary>
    [Serializable()]
    public class Budget_BGFs : BusinessListBase<Budget_BGFs, Budget_BGF>
    {
        /// <summary>
        /// 检查业务规则
        /// </summary>
        public override bool IsValid
        {
            get
            {
                // Only item validity counts here. The loop returns false at the first invalid
                // item, and an empty list is valid.
                foreach (Budget_BGF item in this)
                {
                    if (!item.IsValid) return false;
                }
                return true;
            }
        }

        /// <summary>
        /// 获取办公费
        /// </summary>
        public Budget_BGF GetItem(int Id)
        {
            // Linear search that returns the first match, or null when no item has that Id.
            foreach (Budget_BGF item in this)
            {
                if (item.Id == Id)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 分配办公费
        /// </summary>
        public void Assign(Budget_BGF bgf)
        {
            // Contains as written returns false for every argument, so this branch always adds the
            // item.
            if (!Contains(bgf))
            {
                Add(bgf);
            }
            else
            {
                throw new InvalidOperationException("已经存在该办公费！");
            }
        }

        /// <summary>
        /// 插入办公费
        /// </summary>
        /// <param name="itemin"></param>
        public void InsertItem(Budget_BGF itemin)
        {
            if (itemin == null)
            {
                throw new InvalidOperationException("信息为空！");
            }
            // Rules are re-run so the item's broken-rule state is current before it joins the
            // list.
            itemin.CheckRules();
            // The sorted view is built over the items already present, before itemin is added, so
            // that its last entry holds the highest Sequence.
            Csla.SortedBindingList<Budget_BGF> sortedlist = new Csla.SortedBindingList<Budget_BGF>(this);
            sortedlist.ApplySort("Sequence", System.ComponentModel.ListSortDirection.Ascending);
            itemin.Timestamp = ClassHelper.GetTimestamp();
            #region 重新设定编号
            // The new Id is one more than the largest existing Id, or 0 for an empty list; with
            // existing Ids 0 and 3 it becomes 4.
            int ID = 0;
            foreach (Budget_BGF item in this)
            {
                if (ID <= item.Id) ID = item.Id + 1;
            }
            itemin.SetID(ID); 
            #endregion
            // An empty list gives 10.00; otherwise the value is the largest Sequence plus 10.1, so
            // existing values 10.00 and 20.10 yield 30.20.
            itemin.Sequence = sortedlist.Count == 0 ? 10.00M : sortedlist[sortedlist.Count - 1].Sequence + 10.1M;
            this.Add(itemin);


        }

        /// <summary>
        /// 是否存在办公费
        /// </summary>
        public bool Contains(Budget_BGF bgf)
        {
            return false;
        }

        /// <summary>
        /// 是否删除列表中存在办公费
        /// </summary>
        public bool ContainsDeleted(Budget_BGF bgf)
        {
            // Matches on Name and MeasurementUnits using case-sensitive string equality; bgf must
            // not be null.
            foreach (Budget_BGF item in DeletedList)
            {
                if (item.Name.Equals(bgf.Name) && item.MeasurementUnits.Equals(bgf.MeasurementUnits)) return true;
            }
            return false;
        }


        #region 工厂方法
        /// <summary>
        /// 创建办公费列表
        /// </summary>
        public static Budget_BGFs NewBudget_BGFs()
        {
            return new Budget_BGFs();
        }

        /// <summary>
        /// 加载办公费列表
        /// </summary>
        internal static Budget_BGFs GetBudget_BGFs(SafeDataReader dr)
        {
            return new Budget_BGFs(dr);
        }

        /// <summary>
        /// 创建办公费列表
        /// </summary>
        private Budget_BGFs()
        {
            MarkAsChild();
        }

        /// <summary>
        /// 创建办公费列表
        /// </summary>
        private Budget_BGFs(SafeDataReader dr)
        {
            MarkAsChild();
            Fetch(dr);
        }

        /// <summary>
        /// 加载办公费列表
        /// </summary>
        /// <param name="reader"></param>
        private void Fetch(SafeDataReader reader)
        {
            // List change events are suppressed during the bulk load and turned back on
            // afterwards.
            RaiseListChangedEvents = false;
            while (reader.Read())
            {
                Add(Budget_BGF.GetBudget_BGF(reader)); 
            }
            RaiseListChangedEvents = true;
        }

        /// <summary>
        /// 更新
        /// </summary>
        internal void Update(ProjectBudget pbudget)
        {
            //更新集合
            RaiseListChangedEvents = false;
            // Deletions run first. DeletedList is then cleared so they are not repeated on the
            // next save.
            foreach (Budget_BGF item in DeletedList)
            {
                item.DeleteSelf(pbudget);
            }
            DeletedList.Clear();
            foreach (Budget_BGF item in this)
            {
                // Each item decides for itself whether to touch the database, because Insert and
                // Update skip clean objects.
                if (item.IsNew)
                {
                    item.Insert(pbudget);
                }
                else
                {
                    item.Update(pbudget);
                }
            }
            RaiseListChangedEvents = true;
        }

        #endregion
    }
}
