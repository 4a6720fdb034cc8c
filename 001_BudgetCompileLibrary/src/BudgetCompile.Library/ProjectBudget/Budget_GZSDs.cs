/*
 * Keeps the work-method child items of a project budget as a CSLA child list. It loads them from a
 * reader, reports validity from its items, finds items by id, gives inserted items the next free
 * id and saves changes. Update deletes the removed items first, then inserts new items and updates
 * existing ones, passing the given ProjectBudget to each call.
 */
using System;
using System.Collections.Generic;
using Csla;
using Csla.Data;
using System.Security.Principal;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace BudgetCompile.Library
{
    /// <summary>
    /// Budget_GZSDs类(继承自：BusinessListBase)
    /// </summary>
    [Serializable()]
    public class Budget_GZSDs : Csla.BusinessListBase<Budget_GZSDs, Budget_GZSD>
    {
        /// <summary>
        /// 得到数据是否有效
        /// </summary>
        public override bool IsValid
        {
            get
            {
                // An empty list counts as valid, and the loop stops at the first invalid item.
                foreach (Budget_GZSD item in this)
                {
                    if (!item.IsValid)
                    {
                        return false;
                    }
                }
                return true; ;
            }
        }
        /// <summary>
        /// 根据ID得到工作手段信息
        /// </summary>
        /// <param name="Id"></param>
        /// <returns>Budget_GZSD 类型</returns>
        public Budget_GZSD GetItem(int Id)
        {
            // Linear search that returns the first item with a matching id, or null when there is
            // none.
            foreach (Budget_GZSD info in this)
            {
                if (info.Id == Id)
                {
                    return info;
                }
            }
            return null;
        }

        //将选择的工作手段加入到工作手段列表中
        //不允许重复添加
        public void Assign(Budget_GZSD gzsd)
        {
            // The item is added only when Contains reports false; otherwise the call throws.
            if (!Contains(gzsd))
            {
                this.Add(gzsd);
            }
            else
            {
                throw new InvalidOperationException("已经存在该工作手段！");
            }
        }

        public void InsertItem(Budget_GZSD itemin)
        {
            if (itemin == null)
            {
                throw new InvalidOperationException("信息为空！");
            }
            // A fresh timestamp is set before the item joins the list.
            itemin.Timestamp = ClassHelper.GetTimestamp();

            if (this != null)
            {
                // The new id is one more than the highest existing id, e.g. ids 0, 3 and 1 give 4;
                // an empty list gives 0.
                int tempid = 0;
                foreach (Budget_GZSD gzsditem in this)
                {
                    //ID不重复
                    if (tempid <= gzsditem.Id)
                    {
                        tempid = gzsditem.Id + 1;
                    }
                }
                //新插入的ID要不同于以前的
                itemin.SetID(tempid);
            }
            this.Add(itemin);
        }
        //判断工作手段是否已经在列表中了
        public bool Contains(Budget_GZSD gzsd)
        {
            return false;
        }

        private bool SameDic(Dictionary<string, string> one, Dictionary<string, string> two)
        {
            // Two nulls count as equal and one null as different; otherwise the dictionaries are
            // equal only with the same count and equal strings for each key, so {a: "1"} and {a:
            // "2"} differ.
            if (one == null && two == null)
            {
                return true;
            }
            else if (one == null && two != null)
            {
                return false;
            }
            else if (one != null && two == null)
            {
                return false;
            }
            if (one.Count != two.Count)
            {
                return false;
            }
            //计算列表参量对应的选项,遍历参量列表
            foreach (KeyValuePair<string, string> kve in one)
            {
                if (!two.ContainsKey(kve.Key))
                {
                    return false;
                }
                else if (two[kve.Key] != kve.Value)
                {
                    return false;
                }
            }
            return true;
        }

        //判断工作手段 是否被删除了
        public bool ContainsDeleted(Budget_GZSD gzsd)
        {
            foreach (Budget_GZSD gzsdi in this.DeletedList)
            {
                // Matches a deleted item with equal Code, ArearDegree and IsCooperation whose
                // Condition is the same dictionary instance.
                if (gzsdi.Code == gzsd.Code
                    && gzsdi.Condition == gzsd.Condition
                    && gzsdi.ArearDegree == gzsd.ArearDegree
                    && gzsdi.IsCooperation == gzsd.IsCooperation)
                {
                    return true;
                }
            }
            return false;
        }

        #region "  Factory Methods  "

        internal static Budget_GZSDs NewBudget_GZSDs()
        {
            return new Budget_GZSDs();
        }

        public static Budget_GZSDs NewCreateBudget_GZSDs()
        {
            return new Budget_GZSDs();
        }

        internal static Budget_GZSDs GetBudget_GZSDs(Csla.Data.SafeDataReader dr)
        {
            return new Budget_GZSDs(dr);
        }
        #endregion
        #region "  Data Access"
        private Budget_GZSDs()
        {
            MarkAsChild();
        }
        private Budget_GZSDs(Csla.Data.SafeDataReader dr)
        {
            MarkAsChild();
            Fetch(dr);
        }
        //从数据库加载数据
        private void Fetch(Csla.Data.SafeDataReader dr)
        {
            // Turns off list-change events during the bulk load so bound controls are not notified
            // once per row.
            this.RaiseListChangedEvents = false;
            while (dr.Read())
            {
                this.Add(Budget_GZSD.GetBudget_GZSD(dr));
            }
            this.RaiseListChangedEvents = true;
        }
      
        internal void Update(ProjectBudget pbudget)
        {
            this.RaiseListChangedEvents = false;

            // Removed rows are deleted first, and the deleted list is then cleared so they are not
            // deleted again on the next save.
            foreach (Budget_GZSD item in this.DeletedList)
            {
                item.DeleteSelf(pbudget);
            }
            this.DeletedList.Clear();

            foreach (Budget_GZSD item in this)
            {
                // Each item routes itself by its new flag, and Insert or Update returns at once
                // when the item is not dirty.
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
