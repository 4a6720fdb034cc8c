/*
 * Child collection of a user's project links, owned and saved by SysUser. AssignTo and
 * Remove(Guid) change the list by project Id, and Fetch fills it with already-saved links from a
 * reader. Update writes removals first and then new or existing links, passing the parent user
 * each time.
 */
using System;
using System.Data.SqlClient;
using Csla;
using Csla.Data;
using Csla.Validation;
using BudgetCompile.Library.Authorization;
namespace BudgetCompile.Library.Authorization
{
    /// <summary>
    /// 授权子项目集
    /// </summary>
    [Serializable]
    public class UserProjects : BusinessListBase<UserProjects, UserProject>
    {
        public override bool IsValid
        {
            get
            {
                // Validity depends only on the child items, so an empty list is valid.
                foreach (var item in this)
                {
                    if (!item.IsValid) return false;
                }
                return true;
            }
        }
        #region 属性、方法

        public UserProject this[Guid pbudgetId]
        {
            get
            {
                foreach (UserProject item in this)
                {
                    if (item.PBudgetId.Equals(pbudgetId)) return item;
                }
                // Returns null when no item has that Id.
                return null;
            }
        }

        /// <summary>
        /// 授权给某个子项目
        /// </summary>
        /// <param name="pbudgetId"></param>
        public void AssignTo(Guid pbudgetId)
        {
            // Each project can be assigned only once; a second AssignTo with the same Id throws
            // InvalidOperationException.
            if (!Contains(pbudgetId))
            {
                UserProject p = UserProject.NewUserProject(pbudgetId);
                Add(p);
            }
            else throw new InvalidOperationException("该子项目已经添加中！");
        }
        /// <summary>
        /// 移除某个子项目
        /// </summary>
        /// <param name="pbudgetId"></param>
        public new void Remove(Guid pbudgetId)
        {
            // Hides the base Remove so callers can remove by project Id; an unknown Id does
            // nothing.
            foreach (UserProject item in this)
            {
                if (item.PBudgetId.Equals(pbudgetId))
                {
                    // The base Remove takes the item out of the list and puts a stored item on
                    // DeletedList for Update to delete. The loop stops at once because the list
                    // has just changed and enumeration cannot continue.
                    Remove(item);
                    break;
                }
            }
        }
        /// <summary>
        /// 判断是否拥有某个子项目的管理权限
        /// </summary>
        /// <param name="pbudgetId"></param>
        /// <returns></returns>
        public bool Contains(Guid pbudgetId)
        {
            foreach (UserProject item in this)
            {
                if (item.PBudgetId == pbudgetId) return true;
            }
            return false;
        }

        /// <summary>
        /// Looks only at items removed since the last save.
        /// </summary>
        public bool ContainsDeleted(Guid pbudgetId)
        {
            foreach (UserProject item in DeletedList)
            {
                if (item.PBudgetId == pbudgetId) return true;
            }
            return false;
        }

        #endregion

        #region 工厂方法
        internal static UserProjects NewUserProjects()
        {
            return new UserProjects();
        }

        internal static UserProjects GetUserProjects(SafeDataReader dr)
        {
            return new UserProjects(dr);
        }
        #endregion

        #region 构造函数
        private UserProjects()
        { /* require use of factory method */
            MarkAsChild();
        }

        private UserProjects(SafeDataReader dr)
        {
            MarkAsChild();
            Fetch(dr);
        }
        #endregion

        #region 数据访问
        private void Fetch(SafeDataReader dr)
        {
            // Change events are off while adding, so the parent's ListChanged handler does not
            // fire for each loaded row.
            RaiseListChangedEvents = false;
            while (dr.Read())
                Add(UserProject.GetUserProject(dr));
            RaiseListChangedEvents = true;
        }

        internal void Update(SysUser user)
        {
            // Deletes run before inserts, so a project that is removed and then assigned again in
            // one edit has its old row deleted before the new one is inserted.
            RaiseListChangedEvents = false;
            //先提交删除
            foreach (UserProject p in DeletedList)
                p.DeleteSelf(user);
            // Clearing DeletedList after the deletes keeps them from running again on the next
            // save.
            DeletedList.Clear();
            //再提交修改
            //最后提交新增
            foreach (UserProject p in this)
            {
                // New items are inserted; existing items go through Update, which writes nothing
                // to the database.
                if (p.IsNew)
                    p.Insert(user);
                else p.Update(user);
            }
            RaiseListChangedEvents = true;
        }
        #endregion
    }

}
