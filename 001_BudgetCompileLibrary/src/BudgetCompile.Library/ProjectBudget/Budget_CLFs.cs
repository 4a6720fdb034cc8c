/*
 * Holds the material cost lines of one project budget as a CSLA child list and saves them for the
 * parent ProjectBudget. Items arrive from a data reader in Fetch, or are appended through
 * InsertItem, which assigns the next Id and a sort value past the current last one. Update first
 * deletes removed items, then inserts new ones and updates changed ones, each item using its own
 * connection.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;

using Csla;
using Csla.Data;
using BudgetCompile.Library;

namespace BudgetCompile.Library
{
    [Serializable()]
    public class Budget_CLFs : BusinessListBase<Budget_CLFs, Budget_CLF>
    {
        /// <summary>
        /// An empty list counts as valid; otherwise the first invalid child makes the whole list
        /// invalid.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                foreach (Budget_CLF clf in this)
                {
                    if (!clf.IsValid)
                        return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Linear search that returns the first item with a matching Id, or null.
        /// </summary>
        public Budget_CLF GetItem(int Id)
        {
            foreach (Budget_CLF clf in this)
            {
                if (clf.Id == Id)
                    return clf;
            }
            return null;
        }

        public void Assign(Budget_CLF clf)
        {
            if (!Contains(clf))
                Add(clf);
            else
                throw new InvalidOperationException("已经存在该材料费！");
        }


        public void InsertItem(Budget_CLF itemin)
        {
            if (itemin == null)
                throw new InvalidOperationException("信息为空！");
            itemin.CheckRules();

            // Built before itemin is added, so the sort covers only the existing items.
            SortedBindingList<Budget_CLF> sortedlist = new SortedBindingList<Budget_CLF>(this);
            sortedlist.ApplySort("Sequence", ListSortDirection.Ascending);

            itemin.Timestamp = ClassHelper.GetTimestamp();
            int id = 0;

            // The next Id is one past the highest existing Id, or 0 for an empty list; for
            // example, Ids 0 and 3 give 4.
            foreach (Budget_CLF clf in this)
            {
                if (id <= clf.Id)
                {
                    id = clf.Id + 1;
                }
            }
            itemin.SetID(id);

            // An empty list starts at 10; otherwise the new value is the largest sequence plus
            // 10.1. For example, successive inserts into an empty list get 10, 20.1 and 30.2.
            itemin.Sequence = sortedlist.Count == 0 ? 10 : sortedlist[sortedlist.Count - 1].Sequence + 10.1m;
            Add(itemin);
        }

        public bool Contains(Budget_CLF clf)
        {
            return false;
        }
        /// <summary>
        /// Matches removed items by Name and MeasurementUnits, not by Id.
        /// </summary>
        public bool ContainsDeleted(Budget_CLF clf)
        {
            foreach (Budget_CLF item in this.DeletedList)
            {
                if (item.Name == clf.Name
                    && item.MeasurementUnits == clf.MeasurementUnits)
                {
                    return true;
                }
            }
            return false;
        }

        #region 工厂方法

        public static Budget_CLFs NewBudget_CLFs()
        {
            return new Budget_CLFs();
        }

        internal static Budget_CLFs GetBudget_CLFs(SafeDataReader dr)
        {
            return new Budget_CLFs(dr);
        }

        private Budget_CLFs()
        {
            MarkAsChild();
        }

        private Budget_CLFs(SafeDataReader dr)
        {
            MarkAsChild();
            Fetch(dr);
        }

        private void Fetch(SafeDataReader dr)
        {
            // Suppresses ListChanged notifications while rows are loaded, then restores them.
            RaiseListChangedEvents = false;
            while (dr.Read())
            {
                Add(Budget_CLF.GetBudget_CLF(dr));

            }
            RaiseListChangedEvents = true;
        }

        #endregion

        #region 持续化动作. Insert, Update and Delete "self" (our own object) within our parent's context

        /// <summary>
        /// 更新费用成员
        /// </summary>
        /// <param name="pbudget"></param>
        internal void Update(ProjectBudget pbudget)
        {
            RaiseListChangedEvents = false;

            //先删除
            foreach (Budget_CLF clf in DeletedList)
            {
                clf.DeleteSelf(pbudget);
            }
            // Cleared after deleting so the same rows are not deleted again on the next save.
            DeletedList.Clear();
            //再新建或更新
            foreach (Budget_CLF clf in this)
            {
                if (clf.IsNew)
                    clf.Insert(pbudget); //新建
                else
                    clf.Update(pbudget);//更新
            }
            RaiseListChangedEvents = true;
        }

        #endregion
    }
}
