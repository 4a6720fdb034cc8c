/*
 * Child object linking a user to one project budget; it is held in UserProjects under SysUser. New
 * links are built from a loaded ProjectBudget, and fetched links are read from a data reader. When
 * UserProjects.Update runs, it calls Insert, Update or DeleteSelf with the owning SysUser, whose
 * UserName keys the row together with the project Id. Every property is read-only, so a link is
 * only added or removed, never edited.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Csla;
using Csla.Data;
namespace BudgetCompile.Library.Authorization
{
    /// <summary>
    /// 用户子项目授权
    /// </summary>
    [Serializable]
    public class UserProject : BusinessBase<UserProject>
    {
        #region 业务属性和方法
        private Guid _projectId = Guid.Empty;
        private string _projectName = string.Empty;
        private string _unitname = string.Empty;
        private int _theyear = 0;

        public Guid PBudgetId
        {
            get
            {
                CanReadProperty(true);
                return _projectId;
            }
        }

        public string PBudgetName
        {
            get
            {
                CanReadProperty(true);
                return _projectName;
            }
        }

        public string UnitName
        {
            get
            {
                CanReadProperty(true);
                return _unitname;
            }
        }
        public int TheYear
        {
            get
            {
                CanReadProperty(true);
                return _theyear;
            }
        }

        /// <summary>
        /// Loads the full ProjectBudget again from the stored Id on every call.
        /// </summary>
        public ProjectBudget GetPBudget()
        {
            return ProjectBudget.GetProjectBudget(_projectId);
        }

        protected override object GetIdValue()
        {
            return _projectId;
        }

        protected override void AddBusinessRules()
        { }

        protected override void AddAuthorizationRules()
        { }

        #endregion

        #region 工厂方法

        /// <summary>
        /// Fetches the ProjectBudget to copy its Id, name, unit long name and year. The link stays
        /// new, so UserProjects.Update will insert it.
        /// </summary>
        internal static UserProject NewUserProject(Guid projectId)
        {
            return new UserProject(ProjectBudget.GetProjectBudget(projectId));
        }

        internal static UserProject GetUserProject(SafeDataReader dr)
        {
            return new UserProject(dr);
        }

        #endregion

        #region 构造函数
        private UserProject()
        {  /* require use of factory method */
            MarkAsChild();
        }

        private UserProject(ProjectBudget pbudget)
        {
            MarkAsChild();
            _projectId = pbudget.Id;
            _projectName = pbudget.ProjectName;
            _unitname = pbudget.UnitLongName;
            _theyear = pbudget.TheYear;
        }

        /// <summary>
        /// Reads the Id, Name, UnitLongName and TheYear columns, then calls MarkOld so the fetched
        /// link counts as already saved and is not inserted again.
        /// </summary>
        private UserProject(SafeDataReader dr)
        {
            MarkAsChild();
            _projectId = dr.GetGuid("Id");
            _projectName = dr.GetString("Name");
            _unitname = dr.GetString("UnitLongName");
            _theyear = dr.GetInt32("TheYear");
            MarkOld();
        }
        #endregion

        #region 数据访问
        /// <summary>
        /// Writes the user-project row on the budget connection, then calls MarkOld so a second
        /// save does nothing.
        /// </summary>
        internal void Insert(SysUser user)
        {
            if (!IsDirty) return;
            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_UserProject_Insert";
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.AddWithValue("@PBudgetId", _projectId);
                    cm.Parameters.AddWithValue("@UserName", user.UserName);
                    cm.ExecuteNonQuery();
                }
                MarkOld();
            }
        }

        /// <summary>
        /// With no editable fields, an existing link has nothing to write, so a dirty item is
        /// simply marked old.
        /// </summary>
        internal void Update(SysUser user)
        {
            if (!IsDirty) return;
            MarkOld();
        }

        internal void DeleteSelf(SysUser user)
        {
            // A new item was never stored, so there is nothing to delete; taking it out of the
            // list is enough.
            if (!IsDirty) return;
            if (IsNew) return;
            using (SqlConnection cn = new SqlConnection(Database.BudgetCompileConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "prApp_UserProject_Delete";
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.AddWithValue("@PBudgetId", _projectId);
                    cm.Parameters.AddWithValue("@UserName", user.UserName);
                    cm.ExecuteNonQuery();
                }
                // Once the row is deleted the item is marked new, since it no longer exists in the
                // database.
                MarkNew();
            }
        }
        #endregion
    }
   
}
