/*
 * Keeps the other-fee lines of one project budget as a CSLA child list. InsertItem gives a new
 * item the next free id, a fresh timestamp and a Sequence after the current last, then adds it.
 * Update runs deletions from DeletedList first, clears that list, then inserts new items and
 * updates existing ones using the parent ProjectBudget.
 */
using System;
using System.Data.SqlClient;

using Csla;
using Csla.Data;

namespace BudgetCompile.Library
{
	[Serializable]
	public class Budget_QTFs : BusinessListBase<Budget_QTFs, Budget_QTF>
	{
		#region Business Methods
        public override bool IsValid
        {
            get
            {
                // The list is valid only when every item is valid; an empty list counts as valid.
                foreach (Budget_QTF qtf in this)
                {
                    if (!qtf.IsValid)
                        return false ;
                }
                return true ;
            }
        }
        /// <summary>
        /// Linear search by Id; returns null when no item matches.
        /// </summary>
        public Budget_QTF GetItem(int Id)
        {
            foreach (Budget_QTF q in this)
            {
                if (q.Id == Id)
                    return q;
            }
            return null;
        }
        public void Assign(Budget_QTF qtf)
        {
            // Contains returns false for every argument, so this branch always adds the item.
            if (!Contains(qtf))
            {
                Add(qtf);
            }
            else
            {
                throw new System.InvalidOperationException("已经存在该其他费！");
            }
        }

        /// <summary>
        /// 插入新项
        /// </summary>
        /// <param name="itemin"></param>
        public void InsertItem(Budget_QTF itemin)
        {
            if (itemin == null)
            {
                throw new InvalidOperationException("信息为空！");
            }
            itemin.CheckRules();
            // A sorted view over this list, built before the new item is added, so its last entry
            // is the current highest Sequence.
            SortedBindingList<Budget_QTF> sortby_qtf = new SortedBindingList<Budget_QTF>(this);
            sortby_qtf.ApplySort("Sequence", System.ComponentModel.ListSortDirection.Ascending);
            itemin.Timestamp = ClassHelper.GetTimestamp();
            int maxid = 0;
            // Finds the highest id plus one; for ids 0, 3 and 1, maxid goes 1, then 4, and stays
            // 4; an empty list gives 0.
            foreach (Budget_QTF i in this)
            {
                if (maxid <= i.Id)
                {
                    maxid = i.Id + 1;
                }
            }
            itemin.SetID(maxid);
            // An empty list starts at 10; otherwise the last Sequence plus 0.1, so 10.2 gives
            // 10.3.
            itemin.Sequence = sortby_qtf.Count == 0 ? 10 : sortby_qtf[sortby_qtf.Count - 1].Sequence + (decimal)0.1;
            Add(itemin);
        }


        /// <summary>
        ///判断能否插入新的qtf
        /// </summary>
        /// <param name="qtf"></param>
        /// <returns></returns>
        public bool Contains(Budget_QTF qtf)
        {
            return false;
        }

        /// <summary>
        /// 判断qtf是否存在于删除组中
        /// </summary>
        /// <param name="qtf"></param>
        /// <returns></returns>
        public bool ContainsDeleted(Budget_QTF qtf)
        {
            // Matches deleted items by Name only, not by Id.
            foreach (Budget_QTF deleteItemin in DeletedList)
            {
                if (deleteItemin.Name == qtf.Name)
                    return true;
            }
            return false;
        }
        #endregion

		#region Factory Methods

		public static Budget_QTFs NewBudget_QTFs()
		{
			return new Budget_QTFs();
		}

		internal static Budget_QTFs GetBudget_QTFs(SafeDataReader dr)
		{
			return new Budget_QTFs(dr);
		}

		private Budget_QTFs()
		{
            MarkAsChild();
		}

		private Budget_QTFs(SafeDataReader dr)
		{
			MarkAsChild();
			Fetch(dr);
		}
		#endregion
		#region Data Access

		private void Fetch(SafeDataReader dr)
		{
			// List-changed notifications are paused while rows are loaded and while saving.
			this.RaiseListChangedEvents = false;
			while (dr.Read())
			{
				this.Add(Budget_QTF.GetBudget_QTF(dr));
			}
			this.RaiseListChangedEvents = true;
		}

		internal void Update(ProjectBudget pbudget)
		{
			this.RaiseListChangedEvents = false;

			// Deletions run before inserts and updates, and DeletedList is cleared so they are not
			// sent again on the next save.
			foreach (Budget_QTF deletedItemin in DeletedList)
				deletedItemin.DeleteSelf(pbudget);

			DeletedList.Clear();

            foreach (Budget_QTF itemin in this)
            {
                if (itemin.IsNew)
                {
                    itemin.Insert(pbudget);
                }
                else
                {
                    itemin.Update(pbudget);
                }
            }
			this.RaiseListChangedEvents = true;
        }
		#endregion
	}
}
