/*
 * Holds the maintenance-expense items of one project budget as a CSLA child list. Rows come from a
 * reader with one item per row, and new items get the next free id and a sequence past the current
 * largest. When the parent saves, Update passes the owning ProjectBudget on. It first deletes the
 * removed items, then inserts or updates each remaining one depending on whether it is new.
 */
using System;
using Csla;
using Csla.Data;
using System.ComponentModel;
using System.Data.SqlClient;

namespace BudgetCompile.Library
{
    /// <summary>
    /// Budget_WXFs (editable child list).<br/>
    /// This is a generated base class of <see cref="Budget_WXFs"/> business object.
    /// </summary>
    [Serializable]
    public class Budget_WXFs : BusinessListBase<Budget_WXFs, Budget_WXF>
    {

        #region 公共函数
        /// <summary>
        /// Checks only the items currently in the list, not those in DeletedList. An empty list
        /// counts as valid.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                foreach (var item in this)
                {
                    if (!item.IsValid)
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// 通过主键获取子节点Budget_WXF对象
        /// </summary>
        /// <param name="Id">主键</param>
        /// <returns>Budget_WXF对象</returns>
        public Budget_WXF GetItem(int Id)
        {
            // A linear search by Id that skips deleted items and returns null when nothing
            // matches.
            foreach (Budget_WXF ht in this)
            {
                if (ht.Id == Id)
                    return ht;
            }

            return null;
        }

          /// <summary>
        /// 分配维修费项目
        /// </summary>
        /// <param name="wxf">维修费</param>
        public void Assign(Budget_WXF wxf)
        {
            // Adds the item unless Contains reports it as present, in which case it throws.
            if (Contains(wxf) == false)
            {
              
                this.Add(wxf);
            }
            else
            {
                throw new InvalidOperationException("已经存在该维修费！");
            }
        
              
        }


        public void InsertItem(Budget_WXF itemin)
        {
            // A null item is rejected. Otherwise the item's rules are re-run before it is given an
            // id, a timestamp and a sequence.
            if (itemin == null) throw new InvalidOperationException("信息为空！");
            itemin.CheckRules();
            // A sorted view over this list, ordered by ascending Sequence, so its last element has
            // the largest sequence.
            SortedBindingList<Budget_WXF> wxfs = new SortedBindingList<Budget_WXF>(this);
            wxfs.ApplySort("Sequence", ListSortDirection.Ascending);
            // The timestamp is assigned before the item is added to the list.
            itemin.Timestamp = ClassHelper.GetTimestamp();
            var maxId = 0;
          
            // maxId ends up one more than the largest existing Id, or 0 for an empty list.
            // Example: ids 0, 3 and 1 give 4.
            foreach (var item in this)
            {
                if (maxId <= item.Id)
                {
                    maxId = item.Id + 1;
                }
            }
            itemin.SetID(maxId);

            // An empty list gives 10. Otherwise the new sequence is the largest one plus 10.1.
            // Example: a largest sequence of 20.1 gives 30.2.
            itemin.Sequence = wxfs.Count == 0 ? 10 : wxfs[wxfs.Count - 1].Sequence + 10.1M;

            this.Add(itemin);

        }

    
        /// <summary>
        /// 确定是否包含某维修费
        /// </summary>
        /// <param name="wxf">维修费</param>
        public bool Contains(Budget_WXF wxf)
        {
            return false;
        }

        /// <summary>
        /// 检查维修费是否已被删除
        /// </summary>
        /// <param name="wxf">维修费</param>
        public bool ContainsDeleted(Budget_WXF wxf)
        {
            // Matches by WXXM text, not by Id, and searches only items waiting to be deleted.
            foreach (Budget_WXF s in DeletedList)
            {
                if (s.WXXM == wxf.WXXM)
                {
                    return true;
                }
            }
            return false;
        }

       

        #endregion

        #region 工厂方法

        public static Budget_WXFs NewBudget_WXFs()
        {
                return new Budget_WXFs();
        }

        /// <summary>
        /// The reader must be positioned before its first row, since Fetch calls Read until the
        /// rows run out.
        /// </summary>
        internal static Budget_WXFs GetBudget_WXFs(SafeDataReader dr)
        {
            return new Budget_WXFs(dr);
        }

        #endregion

        #region 构造函数

        private Budget_WXFs()
        {
            // Prevent direct creation
            MarkAsChild();
        }

        private Budget_WXFs(SafeDataReader dr)
        {
            // Marking the list as a child leaves its saving to the parent, which calls Update.
            MarkAsChild();
            Fetch(dr);
        }
        #endregion

        #region 数据访问
        private void Fetch(SafeDataReader dr)
        {
            // Switches off ListChanged events during the bulk load and switches them back on after
            // the last row.
            RaiseListChangedEvents = false;
            // Each row becomes one child through Budget_WXF.GetBudget_WXF, which marks the child
            // as already saved.
            while (dr.Read())
            {
                Add(Budget_WXF.GetBudget_WXF(dr));
            }
            RaiseListChangedEvents = true;

        }

        /// <summary>
        /// Deletes every removed item and then clears DeletedList before inserting or updating the
        /// current items. ListChanged events stay off until the loop ends.
        /// </summary>
        internal void Update(ProjectBudget pbudget)
        {
            RaiseListChangedEvents = false;
            foreach (Budget_WXF child in DeletedList)
            {
                child.DeleteSelf(pbudget);
            }

            // now that they are deleted, remove them from memory too
            DeletedList.Clear();
            {
                //update(insert) child objects
                foreach (Budget_WXF child in this)
                {
                    // New items are inserted and all others updated. Items with no changes return
                    // early inside Budget_WXF.Insert and Budget_WXF.Update.
                    if (child.IsNew)
                    {
                        child.Insert(pbudget);
                    }
                    else
                    {
                        child.Update(pbudget);
                    }
                }
                RaiseListChangedEvents = true;
            }
        }
 
        #endregion
    }
}
