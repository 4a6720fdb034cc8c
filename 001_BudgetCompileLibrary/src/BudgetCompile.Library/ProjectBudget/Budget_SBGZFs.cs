using System;
using Csla;
using System.Data.SqlClient;
using Csla.Data;

namespace BudgetCompile.Library
{
    /// <summary>
    /// 工具、器具及机器设备购置费
    /// </summary>
    [Serializable()]
    public class Budget_SBGZFs : BusinessListBase<Budget_SBGZFs, Budget_SBGZF>
    {
        /// <summary>
        /// 是否是完整的对象
        /// </summary>
        public override bool IsValid
        {
            // The list is valid only when every item is valid. An empty list counts as valid.
            get
            {
                foreach (Budget_SBGZF qs in this)
                {
                    if (!qs.IsValid)
                        return false;
                }
                return true;
            }
        }


        /// <summary>
        /// 获得具有给定Id的物体
        /// </summary>
        /// <param name="Id">id</param>
        /// <returns>the bms or null</returns>
        public Budget_SBGZF GetItem(int Id)
        {
            // This is a linear search by Id. It returns null when no item has the given Id.
            foreach (Budget_SBGZF item in this)
            {
                if (item.Id == Id)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds the item as given. Unlike InsertItem, it does not assign an Id, a Sequence or a
        /// Timestamp.
        /// </summary>
        public void Assign(Budget_SBGZF sbgz)
        {
            if (!(this.Contains(sbgz)))
            {
 
                    this.Add(sbgz);
             
            }
            else
            {
               throw new System.InvalidOperationException("已经存在该设备购置费！");
            }
        }
       

        /// <summary>
        /// 向列表里插入单个设备购置费
        /// </summary>
        /// <param name="itemin"></param>
        public void InsertItem(Budget_SBGZF itemin)
        {
                if (itemin == null)
                {
                    throw new System.InvalidOperationException("信息为空！");
                }
                else
                {
                    // Rules are checked on the item before it joins the list, so its broken rules
                    // are current when the list's IsValid is read.
                    itemin.CheckRules();
                    // The sorted view is only used to find the largest Sequence. The list itself
                    // keeps its existing order.
                    SortedBindingList<Budget_SBGZF> sortedlist = new Csla.SortedBindingList<Budget_SBGZF>(this);
                    sortedlist.ApplySort("Sequence", System.ComponentModel.ListSortDirection.Ascending);

                    itemin.Timestamp = ClassHelper.GetTimestamp();
                    int Id = 0;
                    // The new Id is one more than the largest existing Id, or 0 for an empty list.
                    // For example, Ids 2, 5 and 3 give 6.
                    foreach (Budget_SBGZF sbgz in this)
                    {
                        if (Id <= sbgz.Id)
                            Id = sbgz.Id + 1;
                    }
                    itemin.SetID(Id);
                    // The first item gets 10. Later items get the largest Sequence plus 10.1, so
                    // 10 and 20.1 give 30.2.
                    itemin.Sequence = sortedlist.Count == 0 ?10:sortedlist[sortedlist.Count - 1].Sequence + 10.1M;
                    this.Add(itemin); 
                }
            
            
        }

        public bool Contains(Budget_SBGZF sbgz)
        {
            return false;
        }

        public bool ContainsDeleted(Budget_SBGZF sbgz)
        {
            foreach (Budget_SBGZF sb in base.DeletedList)
            {
                // A deleted item matches only when NameCode, SBXH and ZYJSXNZB are all equal to
                // the given item's values.
                if ((sb.NameCode == sbgz.NameCode) && (sb.SBXH == sbgz.SBXH) && (sb.ZYJSXNZB == sbgz.ZYJSXNZB))
                    return true;
            }
            return false;
        }

        #region Factory Methods


        /// <summary>
        /// 在指定范围里创建新的设备购置费
        /// </summary>
        /// <returns>设备购置费</returns>

        public static Budget_SBGZFs NewBudget_SBGZFs()
        {
            return new Budget_SBGZFs();
        }

        /// <summary>
        /// Factory method. Loads a <see cref="Budget_SBGZFs"/> object from the given <see cref="SafeDataReader"/>.
        /// </summary>
        /// <param name="dr">The SafeDataReader to use.</param>
        /// <returns>A reference to the fetched <see cref="Budget_SBGZFs"/> object.</returns>
        internal static Budget_SBGZFs GetBudget_SBGZFs(SafeDataReader dr)
        {
            return new Budget_SBGZFs(dr);
        }  

        #endregion

        #region Private Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="Budget_SBGZFs"/>, for new
        /// and deserialization scenarios.
        /// </summary>
        ///
        private Budget_SBGZFs()
        {
            // Must have a parent in these circumstances as can't be inserted/updated directly
            MarkAsChild();
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Budget_SBGZFs"/>, for
        /// loading from the database scenarios.
        /// </summary>
        ///

        private Budget_SBGZFs(SafeDataReader dr)
        {
            // The list is marked as a child because it is saved only through ProjectBudget, which
            // calls Update with itself as parent.
            MarkAsChild();
            Fetch(dr);
        }

        /// <summary>
        /// 从数据库引入设备购置费
        /// </summary>
        /// <param name="dr">The dataReader to use.</param>
        /// 

        private void Fetch(SafeDataReader dr)
        {
            // Events are off while loading so that filling the list raises no ListChanged per row
            // into the parent budget.
            this.RaiseListChangedEvents = false;
            while (dr.Read())
            {
                this.Add(Budget_SBGZF.GetBudget_SBGZF(dr));
            }

            this.RaiseListChangedEvents = true;
        }


        #endregion

        #region Update from database


        /// <summary>
        /// 从数据库中更新设备购置费
        /// </summary>
        /// <param name="pbudget">该对象的对应对象</param>
        /// 

        internal void Update(ProjectBudget pbudget)
        {
            // Events stay off while children are written so that their state changes do not raise
            // ListChanged into the parent during the save.
            RaiseListChangedEvents = false;

            // Removed rows are deleted in the database before any new or changed row is written.
            foreach (Budget_SBGZF deletedItem in base.DeletedList)
            {
                deletedItem.DeleteSelf(pbudget);
            }


            // The list is cleared once the rows are deleted, so a later save does not try to
            // delete the same rows again.
            this.DeletedList.Clear();

            foreach (Budget_SBGZF item in this)
            {
                // New items are inserted and existing ones updated, each with the parent budget
                // passed in.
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
