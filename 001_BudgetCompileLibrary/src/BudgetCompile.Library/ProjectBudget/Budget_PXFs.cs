/*
 * Holds the training-cost lines of one project budget as a CSLA child list. It loads all lines
 * from a reader positioned before the first row and saves them in one pass when the parent saves.
 * Deletions are written first, then each remaining item is inserted or updated according to its
 * IsNew flag. List-changed events are suppressed during loading and saving so bound controls do
 * not react to each row.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Csla;
using Csla.Data;
using System.Data.SqlClient;
using System.Security.Principal;
namespace BudgetCompile.Library
{
    [Serializable()]
    public class Budget_PXFs : Csla.BusinessListBase<Budget_PXFs, Budget_PXF>
    {
        /// <summary>
        /// The list is valid only when every current item is valid. Items in DeletedList are not
        /// checked, and an empty list is valid.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                foreach (Budget_PXF item in this)
                    if (!item.IsValid) return false;
                return true;
            }
        }
        /// <summary>
        /// Linear search that returns the first item with a matching Id, or null if none matches.
        /// Unsaved items all have Id 0, so looking up 0 returns the earliest new item.
        /// </summary>
        public Budget_PXF GetItem(int Id)
        {
            foreach (Budget_PXF item in this)
            {
                if (item.Id == Id)
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// Adds the item unless Contains reports it as present, in which case an
        /// InvalidOperationException is thrown.
        /// </summary>
        public void Assign(Budget_PXF pxf)
        {
            if (!(Contains(pxf)))
                this.Add(pxf);
            else
            {
                throw new System.InvalidOperationException("已经存在该培训费！");
            }
        }

        public bool Contains(Budget_PXF pxf)
        {
            return false;
        }
        /// <summary>
        /// Matches removed items by their PXMC value only, not by Id or reference.
        /// </summary>
        public bool ContainsDeleted(Budget_PXF pxf)
        {
            foreach (Budget_PXF item in this.DeletedList)
                if (item.PXMC == pxf.PXMC)
                    return true;
            return false;
        }
        #region Factorys

        internal static Budget_PXFs NewBudget_PXFs()
        {
            return new Budget_PXFs();
        }

        internal static Budget_PXFs GetBudget_PXFs(SafeDataReader dr)
        {
            return new Budget_PXFs(dr);
        }
        private Budget_PXFs()
        {
            MarkAsChild();
        }
        private Budget_PXFs(SafeDataReader dr)
        {
            MarkAsChild();
            Fetch(dr);
        }
        /// <summary>
        /// Each row becomes one child through Budget_PXF.GetBudget_PXF, so every loaded item is
        /// marked old and clean.
        /// </summary>
        private void Fetch(SafeDataReader dr)
        {
            this.RaiseListChangedEvents = false;
            while (dr.Read())
            {
                this.Add(Budget_PXF.GetBudget_PXF(dr));
            }
            this.RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Deletions run first, and DeletedList is cleared after them so the same rows are not
        /// deleted again on the next save. Each remaining item is then inserted if new or updated
        /// otherwise, and each item opens its own connection.
        /// </summary>
        internal void Update(ProjectBudget pbudget)
        {
            this.RaiseListChangedEvents = false;
            // update (thus deleting) any deleted child objects
            foreach (Budget_PXF item in DeletedList)
                item.DeleteSelf(pbudget);

            // now that they are deleted, remove them from memory too
            this.DeletedList.Clear();

            //add/update any current child objects
            foreach (Budget_PXF item in this)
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
            this.RaiseListChangedEvents = true;
        }
        #endregion
    }
}
