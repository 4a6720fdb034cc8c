/*
 * Collects the Budget_SDF child lines of one project budget and saves them as a group. Rows are
 * loaded through Fetch, and InsertItem adds new lines, giving each a local id and a sort sequence.
 * Update saves removed items first and then inserts or updates the rest, passing the parent
 * ProjectBudget to each child.
 */
using System;
using System.ComponentModel;

namespace BudgetCompile.Library
{
    /// <summary>
    /// 水电暖集合
    /// </summary>
    [Serializable]
    public class Budget_SDFs : Csla.BusinessListBase<Budget_SDFs, Budget_SDF>
    {
        /// <summary>
        /// The list is valid only if every item is valid, so an empty list is valid.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                foreach (Budget_SDF item in this)
                {
                    if (!item.IsValid)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Linear search by Id that returns the first match, or null if there is none.
        /// </summary>
        public Budget_SDF GetItem(Int32 Id)
        {
            foreach (Budget_SDF item in this)
            {
                if (item.Id == Id)
                {
                    return item;
                }
            }
            return null;
        }        

        /// <summary>
        /// Adds the item unless Contains reports it as present, in which case it throws.
        /// </summary>
        public void Assign(Budget_SDF sdf)
        {
            if (!Contains(sdf))
            {
                this.Add(sdf);
            }
            else
            {
                throw new InvalidOperationException("已经存在该水电费！");
            }
        }

        public void InsertItem(Budget_SDF itemin)
        {
            if (itemin == null)
            {
                throw new InvalidOperationException("信息为空！");
            }
            itemin.CheckRules();
            //排序的下序号设定
            Csla.SortedBindingList<Budget_SDF> sorteditems = new Csla.SortedBindingList<Budget_SDF>(this);
            sorteditems.ApplySort("Sequence", ListSortDirection.Ascending);
            itemin.Timestamp = ClassHelper.GetTimestamp();

            Int32 maxId = 0;
            // Produces one more than the highest existing Id. For example, Ids 0, 3 and 1 give 1,
            // then 4, then stay at 4. An empty list gives 0.
            foreach (Budget_SDF item in this)
            {
                if (maxId <= item.Id)
                {
                    maxId = item.Id + 1;
                }
            }

            itemin.SetID(maxId);
            // With an empty list the first item gets 10. Otherwise the item gets the largest
            // existing Sequence plus 10.1; for example, 20.2 becomes 30.3.
            itemin.Sequence = sorteditems.Count == 0 ? 10 : sorteditems[sorteditems.Count - 1].Sequence + (decimal)10.1;

            this.Add(itemin);
        }

        public bool Contains(Budget_SDF sdf)
        {
            return false;
        }

        /// <summary>
        /// Matches deleted items by Name and MeasurementUnits, not by Id.
        /// </summary>
        public bool ContainsDeleted(Budget_SDF sdf)
        {
            foreach (Budget_SDF item in DeletedList)
            {
                if (item.Name == sdf.Name && item.MeasurementUnits == sdf.MeasurementUnits)
                {
                    return true;
                }
            }
            return false;
        }

        #region 省略其他函数

        public static Budget_SDFs NewBudget_SDFs()
        {
            return new Budget_SDFs();
        }

        internal static Budget_SDFs GetBudget_SDFs(Csla.Data.SafeDataReader dr)
        {
            return new Budget_SDFs(dr);
        }

        private Budget_SDFs()
        {
            MarkAsChild();
        }

        private Budget_SDFs(Csla.Data.SafeDataReader dr)
        {
            MarkAsChild();
            Fetch(dr);
        }

        private void Fetch(Csla.Data.SafeDataReader dr)
        {
            // Change events are turned off while the rows are added, so bound controls are not
            // notified once per row.
            RaiseListChangedEvents = false;
            while (dr.Read())
            {
                this.Add(Budget_SDF.GetBudget_SDF(dr));
            }
            RaiseListChangedEvents = true;
        }

        internal void Update(ProjectBudget pbudget)
        {
            RaiseListChangedEvents = false;
            // Deletions run before inserts and updates. The deleted list is cleared afterwards, so
            // those items are not deleted again on the next save.
            foreach (Budget_SDF item in DeletedList)
            {
                item.DeleteSelf(pbudget);
            }
            DeletedList.Clear();


            // New items are inserted and existing ones updated; each item skips itself when it is
            // not dirty.
            foreach (Budget_SDF item in this)
            {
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
