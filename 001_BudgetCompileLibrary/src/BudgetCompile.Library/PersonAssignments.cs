/*
 * Holds a person's assignments as a child list, with at most one assignment per project id in the
 * active items. Lookups, membership tests and removal by project id scan the list one item at a
 * time. Items that are removed wait in DeletedList until Update runs; Update deletes them first
 * and then inserts new items or updates the others, all against the owning person. List-change
 * events are switched off while loading and saving, so the parent person is not notified once per
 * item.
 */
using System;

using Csla;
using Csla.Data;

namespace BudgetCompile.Library
{
    [Serializable()]
    public class PersonAssignments : BusinessListBase<PersonAssignments, PersonAssignment>
    {
        #region 属性
        /// <summary>
        /// 人员分配活动包含的项目的有效性标识。任何一个不正确将返回不正确。
        /// </summary>
        public override bool IsValid
        {
            get
            {
                // Stops at the first invalid item; an empty list counts as valid.
                foreach (PersonAssignment var in this)
                {
                    if (!var.IsValid)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// 分配项目的过滤方法。
        /// </summary>
        /// <param name="pbudgetId"></param>
        /// <returns></returns>
        public PersonAssignment this[Guid pbudgetId]
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                // Returns the first item whose project id matches, or null when none does.
                foreach (PersonAssignment var in this)
                {
                    if (var.PBudgetId.Equals(pbudgetId))
                    {
                        return var;
                    }
                }
                return null;
            }
        }
        #endregion

        #region 增删项目
        /// <summary>
        /// 人员分配项目。
        /// </summary>
        /// <param name="pbudgetId">项目ID。</param>
        public void AssignTo(Guid pbudgetId)
        {
            // Only active items are checked, so a project removed and not yet saved can be
            // assigned again; a second assignment to a project still in the list throws
            // InvalidOperationException.
            if (!Contains(pbudgetId))
            {
                PersonAssignment var = PersonAssignment.NewPersonAssignment(pbudgetId);
                Add(var);
            }
            else
            {
                throw new InvalidOperationException("人员已经添加到本项目中！");
            }
        }

        /// <summary>
        /// 移除人员分配。
        /// </summary>
        /// <param name="pbudgetId">项目ID。</param>
        public void Remove(Guid pbudgetId)
        {
            foreach (PersonAssignment var in this)
            {
                if (var.PBudgetId.Equals(pbudgetId))
                {
                    // The break is required because Remove changes the list, and continuing the
                    // foreach afterwards would throw.
                    Remove(var);
                    break;
                }
            }
        }

        /// <summary>
        /// 是否包含当前项目。
        /// </summary>
        /// <param name="pbudgetId"></param>
        /// <returns></returns>
        public bool Contains(Guid pbudgetId)
        {
            foreach (PersonAssignment var in this)
            {
                if (var.PBudgetId == pbudgetId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 是否删除项目。
        /// </summary>
        /// <param name="pbudgetId"></param>
        /// <returns></returns>
        public bool ContainsDeleted(Guid pbudgetId)
        {
            // Looks only at removed items that are still waiting to be deleted at the next save.
            foreach (PersonAssignment var in DeletedList)
            {
                if (var.PBudgetId == pbudgetId)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region 工厂和构造函数
        /// <summary> /// 工厂方法。创建一个新的当前人员的所有分配活动对象。/// </summary>
        /// <returns></returns>
        internal static PersonAssignments NewPersonAssignments()
        {
            return new PersonAssignments();
        }

        /// <summary> /// 通过DataReader读取数据对象、。 /// </summary> 
        /// <param name="dr">DataReader对象。</param>
        /// <returns></returns>
        internal static PersonAssignments GetPersonAssignments(SafeDataReader dr)
        {
            return new PersonAssignments(dr);
        }

        /// <summary> /// 不允许直接创建对象。 /// </summary>
        private PersonAssignments()
        {
            MarkAsChild();
        }

        /// <summary> /// 不允许直接创建对象。 /// </summary>
        private PersonAssignments(SafeDataReader dr)
        {
            MarkAsChild();
            Fetch(dr);
        }
        #endregion

        #region 数据库操作
        private void Fetch(SafeDataReader dr)
        {
            // With events off, adding each loaded row does not raise ListChanged, which the owning
            // person would turn into a property change.
            this.RaiseListChangedEvents = false;
            while (dr.Read())
            {
                Add(PersonAssignment.GetPersonAssignment(dr));
            }
            this.RaiseListChangedEvents = true;
        }

        internal void Update(Person person)
        {
            this.RaiseListChangedEvents = false;
            // delete Assignment
            foreach (PersonAssignment tmp in DeletedList)
                tmp.DeleteSelf(person);
            // Clearing stops the same rows from being deleted again on the next save.
            DeletedList.Clear();

            // insert or update Assignment
            foreach (PersonAssignment tmp in this)
            {
                // Deletions have already run, so a project that was removed and assigned again
                // before saving has its old row deleted before the new one is inserted.
                if (tmp.IsNew)
                {
                    tmp.Insert(person);
                }
                else
                {
                    tmp.Update(person);
                }
            }
            this.RaiseListChangedEvents = true;
        }
        #endregion
    }
}
